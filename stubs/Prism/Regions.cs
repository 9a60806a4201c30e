// Stand-in for Prism (Prism.Regions): named regions in the shell that views are added to and navigated in.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonServiceLocator;

namespace Prism.Regions
{
    /// <summary>Adds views to named regions and navigates between them.</summary>
    public interface IRegionManager
    {
        /// <summary>Creates a view of <paramref name="viewType"/> and adds it to the region.</summary>
        void RegisterViewWithRegion(string regionName, Type viewType);

        /// <summary>Shows the view named by <paramref name="source"/> in the region, creating it if needed.</summary>
        void RequestNavigate(string regionName, string source);
    }

    /// <summary>Orders views in an items region by ordinal comparison of the hint.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewSortHintAttribute : Attribute
    {
        /// <summary>Creates the attribute.</summary>
        public ViewSortHintAttribute(string hint)
        {
            Hint = hint;
        }

        /// <summary>The sort key.</summary>
        public string Hint { get; }
    }

    /// <summary>
    /// Region manager over a process-wide registry of region hosts (a ContentControl or an ItemsControl).
    /// Requests for a region that is not registered yet run, in order, when it registers. UI thread only.
    /// </summary>
    [Export(typeof(IRegionManager))]
    public class RegionManager : IRegionManager
    {
        /// <summary>Marks an element as the host of the named region.</summary>
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        private static readonly Dictionary<string, DependencyObject> Hosts = new Dictionary<string, DependencyObject>();
        private static readonly Dictionary<string, List<Action<DependencyObject>>> Pending =
            new Dictionary<string, List<Action<DependencyObject>>>();

        /// <summary>Gets the region name of <paramref name="element"/>.</summary>
        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        /// <summary>Sets the region name of <paramref name="element"/>.</summary>
        public static void SetRegionName(DependencyObject element, string value)
        {
            element.SetValue(RegionNameProperty, value);
        }

        /// <inheritdoc/>
        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            Run(regionName, host => AddView(host, ServiceLocator.Current.GetInstance(viewType)));
        }

        /// <inheritdoc/>
        public void RequestNavigate(string regionName, string source)
        {
            string name = source.TrimStart('/');
            Run(regionName, host => Navigate(host, name));
        }

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (!(e.NewValue is string name) || name.Length == 0)
            {
                return;
            }

            Hosts[name] = element;
            if (Pending.TryGetValue(name, out List<Action<DependencyObject>> actions))
            {
                Pending.Remove(name);
                foreach (Action<DependencyObject> action in actions)
                {
                    action(element);
                }
            }
        }

        private static void Run(string regionName, Action<DependencyObject> action)
        {
            if (Hosts.TryGetValue(regionName, out DependencyObject host))
            {
                action(host);
                return;
            }

            if (!Pending.TryGetValue(regionName, out List<Action<DependencyObject>> actions))
            {
                actions = new List<Action<DependencyObject>>();
                Pending.Add(regionName, actions);
            }

            actions.Add(action);
        }

        private static void Navigate(DependencyObject host, string name)
        {
            foreach (object view in GetViews(host))
            {
                if (view != null && view.GetType().Name == name)
                {
                    Activate(host, view);
                    return;
                }
            }

            object created = ServiceLocator.Current.GetInstance(typeof(object), name);
            AddView(host, created);
            Activate(host, created);
        }

        private static IEnumerable<object> GetViews(DependencyObject host)
        {
            if (host is ContentControl content)
            {
                return new[] { content.Content };
            }

            if (host is ItemsControl items)
            {
                var views = new List<object>();
                foreach (object item in items.Items)
                {
                    views.Add(item);
                }

                return views;
            }

            return new object[0];
        }

        private static void AddView(DependencyObject host, object view)
        {
            if (host is ContentControl content)
            {
                content.Content = view;
            }
            else if (host is ItemsControl items)
            {
                string hint = GetHint(view);
                int index = 0;
                while (index < items.Items.Count && CompareHints(GetHint(items.Items[index]), hint) <= 0)
                {
                    index++;
                }

                items.Items.Insert(index, view);
            }
        }

        private static void Activate(DependencyObject host, object view)
        {
            if (host is ContentControl content)
            {
                content.Content = view;
            }
            else if (host is Selector selector)
            {
                selector.SelectedItem = view;
            }
        }

        private static string GetHint(object view)
        {
            return view?.GetType().GetCustomAttribute<ViewSortHintAttribute>()?.Hint;
        }

        // Ordinal order; views without a hint go last.
        private static int CompareHints(string a, string b)
        {
            if (a == null)
            {
                return b == null ? 0 : 1;
            }

            return b == null ? -1 : string.CompareOrdinal(a, b);
        }
    }
}
