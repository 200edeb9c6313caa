/*
 * Provides a small, fixed, topmost dialog built in code with a progress bar, a status label and a
 * cancel button. The HeaderText, PBStyle and MQSpeed setters change both the stored value and the
 * live control. SetProgress stores the maximum, and UpdateProgress marshals to the form's thread
 * to set the bar and the "done/maximum" label. The cancel button asks the attached
 * BackgroundWorker to cancel and then closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DordaVik.Common
{
    public class ProgressDialog : Form
    {
        private ProgressBar progressBar1;
        private Label labelStatus;
        private Button cancelButton;
        private BackgroundWorker _backgroundWorker;

        // 进度条的样式 可以是连续的块状 也可以是流畅的条带
        private ProgressBarStyle _pbStyle = ProgressBarStyle.Marquee;

        // 进度条头部标题类容
        private string _header = "正在查询...";
        private int _marqueeAnimationSpeed = 50;

        /// <summary>
        /// Used by the status label and the final-refresh check; it stays 0 until SetProgress is
        /// called.
        /// </summary>
        private int maximum;
        public string HeaderText
        {
            get { return _header; }
            set { this.Text = _header = value; }
        }
        public ProgressBarStyle PBStyle
        {
            get { return _pbStyle; }
            // With Marquee, the default, the bar animates and does not show Value, so counts are
            // visible only with Blocks or Continuous.
            set { progressBar1.Style = _pbStyle = value; }
        }

        public int MQSpeed
        {
            get { return _marqueeAnimationSpeed; }
            set { progressBar1.MarqueeAnimationSpeed = _marqueeAnimationSpeed = value; }
        }


        public ProgressDialog()
        {
            Init();
        }
        /// <summary>
        /// The worker is kept only for the cancel button; with the parameterless constructor,
        /// cancel just closes the form.
        /// </summary>
        public ProgressDialog(BackgroundWorker backgroundWorker)
        {
            Init();
            _backgroundWorker = backgroundWorker;
        }

        private void Init()
        {
            // Marquee bars animate only when visual styles are enabled, and this runs on every
            // construction.
            Application.EnableVisualStyles();

            this.Text = _header;
            
            // 确保窗体显示在父窗体中间
            StartPosition = FormStartPosition.CenterParent;

            // 固定窗体边框 避免拖动修改
            FormBorderStyle = FormBorderStyle.FixedDialog;

            // 禁用窗体最大化最小化及其在任务栏显示
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            // 将窗体置为最前端
            TopMost = true;

            // 将窗体移动到屏幕中心
            CenterToScreen();

            // 创建进度条
            progressBar1 = new ProgressBar
            {
                Location = new Point(12, 12),
                Size = new Size(260, 23)
            };
            // Applies the field defaults; the property setters can replace them later.
            progressBar1.Style = _pbStyle;
            progressBar1.MarqueeAnimationSpeed = _marqueeAnimationSpeed;
            this.Controls.Add(progressBar1);

            // 状态栏
            labelStatus = new Label { Location = new Point(12, 41), Size = new Size(260, 23) };            
            this.Controls.Add(labelStatus);

            // 创建取消按钮
            cancelButton = new Button
            {
                Text = "取消",
                Location = new Point(197, 60),
                Size = new Size(75, 23)
            };
            cancelButton.Click += CancelButton_Click;
            this.Controls.Add(cancelButton);

            this.SetStyle(ControlStyles.ResizeRedraw, true);

            ClientSize = new Size(284, 100);
        }

        /// <summary>
        /// Marshals onto the UI thread when needed; values outside 0..Maximum make ProgressBar
        /// throw.
        /// </summary>
        public int ProgressValue
        {
            set
            {
                if (this.InvokeRequired)
                    this.Invoke(new Action(() => progressBar1.Value = value));
                else
                    progressBar1.Value = value;
            }
        }
        public void UpdateProgress(int progress)
        {
            // Invoke needs the window handle, so the form must already be shown; it also blocks
            // the calling worker thread until the UI update has run.
            this.Invoke(new MethodInvoker(delegate
            {
                progressBar1.Value = progress;
                labelStatus.Text = string.Format("已完成 {0}/{1}", progress, maximum);

                // 处理进度条为非連続時、Refresh關聯才正常
                if (progress == maximum) 
                {
                    progressBar1.Refresh();
                    labelStatus.Refresh();
                }
                
            }
            ));
        }

        /// <summary>
        /// Value is not reset here, so any earlier position carries over.
        /// </summary>
        public void SetProgress(int max)
        {
            maximum = max;
            progressBar1.Maximum = maximum;
        }

        public string StatusText
        {
            set
            {
                // The next UpdateProgress overwrites this text with the count.
                if (this.InvokeRequired)
                    this.Invoke(new Action(() => labelStatus.Text = value));
                else
                    labelStatus.Text = value;
            }
        }

        /// <summary>
        /// 在创建窗体的界面线程上非模态显示，不等待窗体关闭
        /// </summary>
        public void ShowAsync()
        {
            this.Show();
        }
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending; the job stops at its next progress
            // report.
            if (_backgroundWorker != null && _backgroundWorker.WorkerSupportsCancellation)
            {
                _backgroundWorker.CancelAsync();
            }

            // The dialog closes right away, before the worker has actually stopped.
            Close();
        }
    }
}
