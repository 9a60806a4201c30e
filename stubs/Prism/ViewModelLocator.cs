// Stand-in for Prism (Prism.Mvvm.ViewModelLocator): sets a view's DataContext to its view model by naming convention.
using System;
using System.ComponentModel;
using System.Windows;
using CommonServiceLocator;

namespace Prism.Mvvm
{
    /// <summary>Wires A.B.Views.Name to A.B.ViewModels.NameViewModel from the view's assembly.</summary>
    public static class ViewModelLocator
    {
        /// <summary>When true, the element's DataContext is set to its view model.</summary>
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

        /// <summary>Gets whether auto-wiring is on.</summary>
        public static bool GetAutoWireViewModel(DependencyObject element)
        {
            return (bool)element.GetValue(AutoWireViewModelProperty);
        }

        /// <summary>Turns auto-wiring on or off.</summary>
        public static void SetAutoWireViewModel(DependencyObject element, bool value)
        {
            element.SetValue(AutoWireViewModelProperty, value);
        }

        private static void OnAutoWireViewModelChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue || !(element is FrameworkElement view) || DesignerProperties.GetIsInDesignMode(view))
            {
                return;
            }

            Type viewType = view.GetType();
            string viewName = viewType.FullName;
            int index = viewName.LastIndexOf(".Views.", StringComparison.Ordinal);
            if (index < 0)
            {
                return;
            }

            string viewModelName = viewName.Substring(0, index) + ".ViewModels." + viewName.Substring(index + ".Views.".Length) + "ViewModel";
            Type viewModelType = viewType.Assembly.GetType(viewModelName);
            if (viewModelType != null)
            {
                view.DataContext = ServiceLocator.Current.GetInstance(viewModelType);
            }
        }
    }
}
