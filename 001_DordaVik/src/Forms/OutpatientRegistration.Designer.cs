namespace DordaVik.Forms
{
    partial class OutpatientRegistration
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
            this.tlpChoice = new System.Windows.Forms.TableLayoutPanel();
            this.lblInsuranceType = new System.Windows.Forms.Label();
            this.dblkcbxInsuranceType = new System.Windows.Forms.ComboBox();
            this.lblMedicalType = new System.Windows.Forms.Label();
            this.dblkcbxMedicalType = new System.Windows.Forms.ComboBox();
            this.lblSettelmentWay = new System.Windows.Forms.Label();
            this.dblkcbxSettelmentWay = new System.Windows.Forms.ComboBox();
            this.lblDisease = new System.Windows.Forms.Label();
            this.dblkcbxDisease = new System.Windows.Forms.ComboBox();
            this.lblOprnCode = new System.Windows.Forms.Label();
            this.txtOprnCode = new System.Windows.Forms.TextBox();
            this.lblOprnName = new System.Windows.Forms.Label();
            this.txtOprnName = new System.Windows.Forms.TextBox();
            this.lblDiseTypeCode = new System.Windows.Forms.Label();
            this.txtDiseTypeCode = new System.Windows.Forms.TextBox();
            this.chkAcctUsed = new System.Windows.Forms.CheckBox();
            this.grpDiagnose = new System.Windows.Forms.GroupBox();
            this.dgvDiagnose = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tlpChoice.SuspendLayout();
            this.grpDiagnose.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiagnose)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpChoice
            // 
            this.tlpChoice.ColumnCount = 4;
            this.tlpChoice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpChoice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpChoice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpChoice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpChoice.Controls.Add(this.lblInsuranceType, 0, 0);
            this.tlpChoice.Controls.Add(this.dblkcbxInsuranceType, 1, 0);
            this.tlpChoice.Controls.Add(this.lblMedicalType, 2, 0);
            this.tlpChoice.Controls.Add(this.dblkcbxMedicalType, 3, 0);
            this.tlpChoice.Controls.Add(this.lblSettelmentWay, 0, 1);
            this.tlpChoice.Controls.Add(this.dblkcbxSettelmentWay, 1, 1);
            this.tlpChoice.Controls.Add(this.lblDisease, 2, 1);
            this.tlpChoice.Controls.Add(this.dblkcbxDisease, 3, 1);
            this.tlpChoice.Controls.Add(this.lblOprnCode, 0, 2);
            this.tlpChoice.Controls.Add(this.txtOprnCode, 1, 2);
            this.tlpChoice.Controls.Add(this.lblOprnName, 2, 2);
            this.tlpChoice.Controls.Add(this.txtOprnName, 3, 2);
            this.tlpChoice.Controls.Add(this.lblDiseTypeCode, 0, 3);
            this.tlpChoice.Controls.Add(this.txtDiseTypeCode, 1, 3);
            this.tlpChoice.Controls.Add(this.chkAcctUsed, 3, 3);
            this.tlpChoice.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpChoice.Name = "tlpChoice";
            this.tlpChoice.Padding = new System.Windows.Forms.Padding(8);
            this.tlpChoice.RowCount = 4;
            this.tlpChoice.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpChoice.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpChoice.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpChoice.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpChoice.Size = new System.Drawing.Size(760, 136);
            // 
            // lblInsuranceType
            // 
            this.lblInsuranceType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInsuranceType.AutoSize = true;
            this.lblInsuranceType.Name = "lblInsuranceType";
            this.lblInsuranceType.Text = "险种类型";
            // 
            // dblkcbxInsuranceType
            // 
            this.dblkcbxInsuranceType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dblkcbxInsuranceType.Name = "dblkcbxInsuranceType";
            // 
            // lblMedicalType
            // 
            this.lblMedicalType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblMedicalType.AutoSize = true;
            this.lblMedicalType.Name = "lblMedicalType";
            this.lblMedicalType.Text = "医疗类别";
            // 
            // dblkcbxMedicalType
            // 
            this.dblkcbxMedicalType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dblkcbxMedicalType.Name = "dblkcbxMedicalType";
            // 
            // lblSettelmentWay
            // 
            this.lblSettelmentWay.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSettelmentWay.AutoSize = true;
            this.lblSettelmentWay.Name = "lblSettelmentWay";
            this.lblSettelmentWay.Text = "结算方式";
            // 
            // dblkcbxSettelmentWay
            // 
            this.dblkcbxSettelmentWay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dblkcbxSettelmentWay.Name = "dblkcbxSettelmentWay";
            // 
            // lblDisease
            // 
            this.lblDisease.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDisease.AutoSize = true;
            this.lblDisease.Name = "lblDisease";
            this.lblDisease.Text = "病种";
            // 
            // dblkcbxDisease
            // 
            this.dblkcbxDisease.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dblkcbxDisease.Name = "dblkcbxDisease";
            // 
            // lblOprnCode
            // 
            this.lblOprnCode.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOprnCode.AutoSize = true;
            this.lblOprnCode.Name = "lblOprnCode";
            this.lblOprnCode.Text = "手术操作代码";
            // 
            // txtOprnCode
            // 
            this.txtOprnCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOprnCode.Name = "txtOprnCode";
            // 
            // lblOprnName
            // 
            this.lblOprnName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOprnName.AutoSize = true;
            this.lblOprnName.Name = "lblOprnName";
            this.lblOprnName.Text = "手术操作名称";
            // 
            // txtOprnName
            // 
            this.txtOprnName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOprnName.Name = "txtOprnName";
            // 
            // lblDiseTypeCode
            // 
            this.lblDiseTypeCode.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDiseTypeCode.AutoSize = true;
            this.lblDiseTypeCode.Name = "lblDiseTypeCode";
            this.lblDiseTypeCode.Text = "病种类型代码";
            // 
            // txtDiseTypeCode
            // 
            this.txtDiseTypeCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDiseTypeCode.Name = "txtDiseTypeCode";
            // 
            // chkAcctUsed
            // 
            this.chkAcctUsed.AutoSize = true;
            this.chkAcctUsed.Checked = true;
            this.chkAcctUsed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAcctUsed.Name = "chkAcctUsed";
            this.chkAcctUsed.Text = "使用个人账户";
            // 
            // grpDiagnose
            // 
            this.grpDiagnose.Controls.Add(this.dgvDiagnose);
            this.grpDiagnose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpDiagnose.Name = "grpDiagnose";
            this.grpDiagnose.Text = "诊断信息";
            // 
            // dgvDiagnose
            // 
            this.dgvDiagnose.AllowUserToAddRows = false;
            this.dgvDiagnose.AllowUserToDeleteRows = false;
            this.dgvDiagnose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDiagnose.Name = "dgvDiagnose";
            this.dgvDiagnose.ReadOnly = true;
            this.dgvDiagnose.RowHeadersVisible = false;
            this.dgvDiagnose.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(760, 40);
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
            // OutpatientRegistration
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(760, 420);
            this.Controls.Add(this.grpDiagnose);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.tlpChoice);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutpatientRegistration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "医保登记";
            this.tlpChoice.ResumeLayout(false);
            this.tlpChoice.PerformLayout();
            this.grpDiagnose.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiagnose)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpChoice;
        private System.Windows.Forms.Label lblInsuranceType;
        public System.Windows.Forms.ComboBox dblkcbxInsuranceType;
        private System.Windows.Forms.Label lblMedicalType;
        public System.Windows.Forms.ComboBox dblkcbxMedicalType;
        private System.Windows.Forms.Label lblSettelmentWay;
        public System.Windows.Forms.ComboBox dblkcbxSettelmentWay;
        private System.Windows.Forms.Label lblDisease;
        public System.Windows.Forms.ComboBox dblkcbxDisease;
        private System.Windows.Forms.Label lblOprnCode;
        private System.Windows.Forms.TextBox txtOprnCode;
        private System.Windows.Forms.Label lblOprnName;
        private System.Windows.Forms.TextBox txtOprnName;
        private System.Windows.Forms.Label lblDiseTypeCode;
        private System.Windows.Forms.TextBox txtDiseTypeCode;
        private System.Windows.Forms.CheckBox chkAcctUsed;
        private System.Windows.Forms.GroupBox grpDiagnose;
        private System.Windows.Forms.DataGridView dgvDiagnose;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
