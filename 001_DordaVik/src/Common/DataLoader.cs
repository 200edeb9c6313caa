/*
 * Runs a caller-supplied job on a BackgroundWorker while a ProgressDialog is shown, and then
 * reports how it ended. The job's progress reports go through ReportProgress to the dialog. When
 * the job finishes, the completed handler closes the dialog and shows a message for an error or a
 * cancellation. Otherwise it passes the job's code and error text to the onCompleted callback.
 * Callers construct the loader, give it a job if the form-only constructor was used, may style the
 * bar, then call StartQueryExportData once, since the loader disposes itself after the run.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace DordaVik.Common
{
    public class DataLoader : IDisposable
    {
        /// <summary>
        /// Contract for the job: it returns an int code, sets err, and receives a callback for
        /// reporting how many items are done; those counts become ProgressBar values against total,
        /// so they must stay between 0 and total.
        /// </summary>
        public delegate int MyFunc<T1>(out T1 err, ProgressCallback progressCallback);

        private MyFunc<string> _delegateFunc;
        private BackgroundWorker _backgroundWorker = new BackgroundWorker();
        private ProgressDialog progressDialog;
        private Form mainForm;
        private Action<int, string> _onCompleted;
        public DataLoader(MyFunc<string> delegateFunc, Form frm)
        {
            mainForm = frm;
            _delegateFunc = delegateFunc ?? throw new ArgumentNullException(nameof(delegateFunc));
            _backgroundWorker.WorkerReportsProgress = true; // 设置支持进度报告
            _backgroundWorker.WorkerSupportsCancellation = true; // 设置支持取消
            _backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
            _backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);

            // The dialog gets the worker so its cancel button can call CancelAsync on it.
            progressDialog = new ProgressDialog(_backgroundWorker);
        }
        /// <summary>
        /// This constructor leaves the job null, so SetDelagate must be called before starting;
        /// otherwise DoWork throws and the run ends in the error message box.
        /// </summary>
        public DataLoader(Form frm)
        {
            mainForm = frm;
            _backgroundWorker.WorkerReportsProgress = true; // 设置支持进度报告
            _backgroundWorker.WorkerSupportsCancellation = true; // 设置支持取消
            _backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
            _backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);

            progressDialog = new ProgressDialog(_backgroundWorker);
        }

        public void SetDelagate(MyFunc<string> delegateFunc)
        {
            _delegateFunc = delegateFunc ?? throw new ArgumentNullException(nameof(delegateFunc));
        }

        public void SetProgressBar(ProgressBarStyle pbStyle, string headerText, int mqSpeed)
        {
            progressDialog.PBStyle = pbStyle;
            progressDialog.HeaderText = headerText;
            progressDialog.MQSpeed = mqSpeed;
        }

        /// <summary>
        /// The dialog is shown before the busy check, so a second call during a run only re-shows
        /// it and keeps the first onCompleted.
        /// </summary>
        public void StartQueryExportData(int total, Action<int, string> onCompleted)
        {
            if (mainForm == null)
            {
                progressDialog.Show();
            }
            else
            {
                progressDialog.Show(mainForm);
            }                

            if (_backgroundWorker.IsBusy) return;
          
            _onCompleted = onCompleted;

            // total travels as the worker argument; for example, total 0 runs the job with a
            // callback that ignores reports.
            _backgroundWorker.RunWorkerAsync(total);
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string err = "";
            int code = -1;
            int total = (int)e.Argument;
            // Only a positive total sets the bar maximum and forwards reports; with total 0 or
            // below, cancellation is never observed through the callback.
            if (total > 0)
            {
                progressDialog.SetProgress(total);

                try
                {
                    code = _delegateFunc.Invoke(out err, progress =>
                    {
                        if (!_backgroundWorker.CancellationPending)
                        {
                            // 报告进度
                            _backgroundWorker.ReportProgress(progress);
                        }
                        else
                        {
                            // Throwing ends the job; it is caught below and marks the run
                            // cancelled, so onCompleted is not called.
                            throw new OperationCanceledException();
                        }
                    });
                }
                catch (OperationCanceledException)
                {
                    // Setting Cancel makes e.Cancelled true in the completed handler; other
                    // exceptions from the job are left to surface as e.Error.
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                code = _delegateFunc.Invoke(out err, progress =>
                {
                    
                });
            }

            // Code and error text travel as one tuple because DoWork can hand back only a single
            // Result.
            e.Result = Tuple.Create(code, err);
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // CancellationPending stays true after CancelAsync, so cancelled runs skip this
            // one-second pause of the UI thread.
            if (!_backgroundWorker.CancellationPending)
            {
                // 模拟设置进度条进度 为最大值
                Thread.Sleep(1000);
            }

            // 所有操作完成后关闭进度对话框
            progressDialog.Close();

            // Result throws when read after an error or cancellation, which is why it is read only
            // in the last branch.
            if (e.Error != null)
            {
                MessageBox.Show("An error occurred: " + e.Error.Message);
            }
            else if (e.Cancelled)
            {
                MessageBox.Show("Operation was cancelled.");
            }
            else
            {
                var result = (Tuple<int, string>)e.Result;

                _onCompleted?.Invoke(result.Item1, result.Item2);
            }

            // The worker and dialog are disposed here, so the loader cannot start another run.
            this.Dispose();
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // 更新 UI 或其他操作
            progressDialog.UpdateProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Receives a count of completed items, not a percentage.
        /// </summary>
        public delegate void ProgressCallback(int progress);

        public void Dispose()
        {
            _backgroundWorker.Dispose();
            progressDialog.Dispose();
        }

      
    }
}
