using System;
using System.ComponentModel;
using System.Windows;
using MTControls;

namespace LORRIRIA.Controls
{
    /// <summary>
    /// Shows a message and a progress bar while a piece of work runs on a worker thread.
    /// </summary>
    public partial class ProgressDialog : IconlessWindow
    {
        private readonly bool _reportsProgress;
        private bool _done;

        /// <param name="message">What is being done.</param>
        /// <param name="reportsProgress">Whether the work reports its progress in percent; otherwise the bar only shows that it runs.</param>
        public ProgressDialog(string message, bool reportsProgress)
        {
            InitializeComponent();
            txtMessage.Text = message;
            Title = message;
            _reportsProgress = reportsProgress;
            barProgress.IsIndeterminate = !reportsProgress;
        }

        /// <summary>The error the work ended with, or null.</summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// Runs the work on a worker thread with the argument and shows this dialog until it ends.
        /// </summary>
        public void RunWorkerThreadShowDialog(DoWorkEventHandler work, object argument)
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = _reportsProgress };
            worker.DoWork += work;
            worker.ProgressChanged += (s, e) => barProgress.Value = e.ProgressPercentage;
            worker.RunWorkerCompleted += (s, e) =>
            {
                Error = e.Error;
                _done = true;
                Close();
            };
            worker.RunWorkerAsync(argument);
            ShowDialog();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The user can't close the dialog while the work runs.
            e.Cancel = !_done;
            base.OnClosing(e);
        }
    }
}
