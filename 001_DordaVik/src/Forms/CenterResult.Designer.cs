namespace DordaVik.Forms
{
    partial class CenterResult
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTradeNo = new System.Windows.Forms.Label();
            this.tbReturnData = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTradeNo
            // 
            this.lblTradeNo.AutoSize = true;
            this.lblTradeNo.Location = new System.Drawing.Point(12, 12);
            this.lblTradeNo.Name = "lblTradeNo";
            this.lblTradeNo.Text = "交易编号：";
            // 
            // tbReturnData
            // 
            this.tbReturnData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbReturnData.Location = new System.Drawing.Point(12, 36);
            this.tbReturnData.AcceptsReturn = true;
            this.tbReturnData.Multiline = true;
            this.tbReturnData.Name = "tbReturnData";
            this.tbReturnData.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbReturnData.Size = new System.Drawing.Size(560, 300);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(416, 346);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(497, 346);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.Text = "取消";
            // 
            // CenterResult
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 386);
            this.Controls.Add(this.lblTradeNo);
            this.Controls.Add(this.tbReturnData);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "CenterResult";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "中心返回结果";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTradeNo;
        private System.Windows.Forms.TextBox tbReturnData;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
