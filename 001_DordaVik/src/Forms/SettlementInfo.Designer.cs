namespace DordaVik.Business
{
    partial class SettlementInfo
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.grpSetlInfo = new System.Windows.Forms.GroupBox();
            this.dgvSetlInfo = new System.Windows.Forms.DataGridView();
            this.grpFund = new System.Windows.Forms.GroupBox();
            this.dgvFund = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpSetlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSetlInfo)).BeginInit();
            this.grpFund.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFund)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSetlInfo
            // 
            this.grpSetlInfo.Controls.Add(this.dgvSetlInfo);
            this.grpSetlInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpSetlInfo.Name = "grpSetlInfo";
            this.grpSetlInfo.Size = new System.Drawing.Size(360, 460);
            this.grpSetlInfo.Text = "结算信息";
            // 
            // dgvSetlInfo
            // 
            this.dgvSetlInfo.AllowUserToAddRows = false;
            this.dgvSetlInfo.AllowUserToDeleteRows = false;
            this.dgvSetlInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSetlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSetlInfo.Name = "dgvSetlInfo";
            this.dgvSetlInfo.ReadOnly = true;
            this.dgvSetlInfo.RowHeadersVisible = false;
            // 
            // grpFund
            // 
            this.grpFund.Controls.Add(this.dgvFund);
            this.grpFund.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpFund.Name = "grpFund";
            this.grpFund.Text = "基金支付";
            // 
            // dgvFund
            // 
            this.dgvFund.AllowUserToAddRows = false;
            this.dgvFund.AllowUserToDeleteRows = false;
            this.dgvFund.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFund.Name = "dgvFund";
            this.dgvFund.ReadOnly = true;
            this.dgvFund.RowHeadersVisible = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(900, 40);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 30);
            this.btnOK.Text = "确认结算";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SettlementInfo
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.grpFund);
            this.Controls.Add(this.grpSetlInfo);
            this.Controls.Add(this.pnlButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettlementInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "医保结算信息";
            this.grpSetlInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSetlInfo)).EndInit();
            this.grpFund.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFund)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpSetlInfo;
        private System.Windows.Forms.DataGridView dgvSetlInfo;
        private System.Windows.Forms.GroupBox grpFund;
        private System.Windows.Forms.DataGridView dgvFund;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
