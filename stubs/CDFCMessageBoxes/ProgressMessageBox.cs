// Stand-in for CDFCMessageBoxes (ProgressMessageBox): a dialog that runs work in the background and shows its progress.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CDFCMessageBoxes.MessageBoxes
{
    /// <summary>
    /// Runs <see cref="DoWork"/> on a worker thread once shown, shows progress, offers Cancel and closes itself
    /// when the work ends.
    /// </summary>
    public class ProgressMessageBox : Window
    {
        private readonly BackgroundWorker _worker = new BackgroundWorker { WorkerSupportsCancellation = true };
        private readonly TextBlock _title = new TextBlock { FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap };
        private readonly TextBlock _text = new TextBlock { Margin = new Thickness(0, 4, 0, 8), TextWrapping = TextWrapping.Wrap };
        private readonly ProgressBar _bar = new ProgressBar { Minimum = 0, Maximum = 100, Height = 18 };
        private readonly Button _cancel = new Button
        {
            Content = "Cancel",
            MinWidth = 80,
            Margin = new Thickness(0, 12, 0, 0),
            HorizontalAlignment = HorizontalAlignment.Right,
        };
        private bool _started;
        private bool _finished;

        /// <summary>Creates the dialog.</summary>
        public ProgressMessageBox()
        {
            Width = 420;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(_title);
            panel.Children.Add(_text);
            panel.Children.Add(_bar);
            panel.Children.Add(_cancel);
            Content = panel;

            _cancel.Click += (sender, e) => RequestCancel();
            _worker.DoWork += (sender, e) => DoWork?.Invoke(this, e);
            _worker.RunWorkerCompleted += (sender, e) =>
            {
                _finished = true;
                Close();
            };
        }

        /// <summary>The work to run; it is called on a worker thread.</summary>
        public event DoWorkEventHandler DoWork;

        /// <summary>True once the user pressed Cancel or tried to close the window.</summary>
        public bool CancellationPending => _worker.CancellationPending;

        /// <summary>Shows progress; may be called from any thread.</summary>
        public void ReportProgress(int percent, string title, string text)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _bar.Value = Math.Max(0, Math.Min(100, percent));
                _title.Text = title;
                _text.Text = text;
            }));
        }

        /// <summary>Starts the work the first time the window is shown.</summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            if (!_started)
            {
                _started = true;
                _worker.RunWorkerAsync();
            }
        }

        /// <summary>While the work runs, closing only asks it to stop; the window closes when it ends.</summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (_started && !_finished)
            {
                RequestCancel();
                e.Cancel = true;
            }
        }

        private void RequestCancel()
        {
            _cancel.IsEnabled = false;
            _worker.CancelAsync();
        }
    }
}
