namespace DordaVik.Forms
{
    partial class PatientInsuInfo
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
            this.lblBaseInfo = new System.Windows.Forms.Label();
            this.splitInfo = new System.Windows.Forms.SplitContainer();
            this.grpInsuInfo = new System.Windows.Forms.GroupBox();
            this.dgvInsuInfo = new System.Windows.Forms.DataGridView();
            this.grpIdInfo = new System.Windows.Forms.GroupBox();
            this.dgvIdInfo = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.splitInfo.Panel1.SuspendLayout();
            this.splitInfo.Panel2.SuspendLayout();
            this.splitInfo.SuspendLayout();
            this.grpInsuInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInsuInfo)).BeginInit();
            this.grpIdInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIdInfo)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBaseInfo
            // 
            this.lblBaseInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblBaseInfo.Name = "lblBaseInfo";
            this.lblBaseInfo.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.lblBaseInfo.Size = new System.Drawing.Size(800, 30);
            this.lblBaseInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitInfo
            // 
            this.splitInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitInfo.Name = "splitInfo";
            this.splitInfo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitInfo.Panel1.Controls.Add(this.grpInsuInfo);
            this.splitInfo.Panel2.Controls.Add(this.grpIdInfo);
            this.splitInfo.Size = new System.Drawing.Size(800, 380);
            this.splitInfo.SplitterDistance = 200;
            // 
            // grpInsuInfo
            // 
            this.grpInsuInfo.Controls.Add(this.dgvInsuInfo);
            this.grpInsuInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpInsuInfo.Name = "grpInsuInfo";
            this.grpInsuInfo.Text = "参保信息";
            // 
            // dgvInsuInfo
            // 
            this.dgvInsuInfo.AllowUserToAddRows = false;
            this.dgvInsuInfo.AllowUserToDeleteRows = false;
            this.dgvInsuInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvInsuInfo.MultiSelect = false;
            this.dgvInsuInfo.Name = "dgvInsuInfo";
            this.dgvInsuInfo.ReadOnly = true;
            this.dgvInsuInfo.RowHeadersVisible = false;
            this.dgvInsuInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // grpIdInfo
            // 
            this.grpIdInfo.Controls.Add(this.dgvIdInfo);
            this.grpIdInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpIdInfo.Name = "grpIdInfo";
            this.grpIdInfo.Text = "身份信息";
            // 
            // dgvIdInfo
            // 
            this.dgvIdInfo.AllowUserToAddRows = false;
            this.dgvIdInfo.AllowUserToDeleteRows = false;
            this.dgvIdInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvIdInfo.MultiSelect = false;
            this.dgvIdInfo.Name = "dgvIdInfo";
            this.dgvIdInfo.ReadOnly = true;
            this.dgvIdInfo.RowHeadersVisible = false;
            this.dgvIdInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(800, 40);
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
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // PatientInsuInfo
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.splitInfo);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lblBaseInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatientInsuInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "患者参保信息";
            this.splitInfo.Panel1.ResumeLayout(false);
            this.splitInfo.Panel2.ResumeLayout(false);
            this.splitInfo.ResumeLayout(false);
            this.grpInsuInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInsuInfo)).EndInit();
            this.grpIdInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvIdInfo)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblBaseInfo;
        private System.Windows.Forms.SplitContainer splitInfo;
        private System.Windows.Forms.GroupBox grpInsuInfo;
        private System.Windows.Forms.DataGridView dgvInsuInfo;
        private System.Windows.Forms.GroupBox grpIdInfo;
        private System.Windows.Forms.DataGridView dgvIdInfo;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
