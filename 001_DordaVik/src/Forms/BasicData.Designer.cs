namespace DordaVik.Forms
{
    partial class BasicData
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tcBasicData = new System.Windows.Forms.TabControl();
            this.tpMapping = new System.Windows.Forms.TabPage();
            this.pnlMappingCond = new System.Windows.Forms.Panel();
            this.rbgDirecType_C = new Sunny.UI.UIRadioButtonGroup();
            this.gbMapState = new System.Windows.Forms.GroupBox();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbMaped = new System.Windows.Forms.RadioButton();
            this.rbNoMaped = new System.Windows.Forms.RadioButton();
            this.lblHISDirectoryFilter = new System.Windows.Forms.Label();
            this.tbHISDirectoryFilter = new System.Windows.Forms.TextBox();
            this.lblTextBox1 = new System.Windows.Forms.Label();
            this.uiTextBox1 = new System.Windows.Forms.TextBox();
            this.btnQueryHISDirectory = new System.Windows.Forms.Button();
            this.btnUpShip = new System.Windows.Forms.Button();
            this.btnCancelUpShip = new System.Windows.Forms.Button();
            this.chek_UporCancel = new System.Windows.Forms.CheckBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.scMapping = new System.Windows.Forms.SplitContainer();
            this.pnlHISDirectory = new System.Windows.Forms.Panel();
            this.pgHISDirect = new Sunny.UI.UIPagination();
            this.dgvHISDirectory = new System.Windows.Forms.DataGridView();
            this.pnlCenterDirectory = new System.Windows.Forms.Panel();
            this.pnlCenterDirectoryCond = new System.Windows.Forms.Panel();
            this.lblCenterDirectoryFilter = new System.Windows.Forms.Label();
            this.tbCenterDirectoryFilter = new System.Windows.Forms.TextBox();
            this.lblInsuCode = new System.Windows.Forms.Label();
            this.tbInsuCode = new System.Windows.Forms.TextBox();
            this.lblApprovalNO = new System.Windows.Forms.Label();
            this.tbApprovalNO = new System.Windows.Forms.TextBox();
            this.dgvCenterDirectory = new System.Windows.Forms.DataGridView();
            this.tpDirectory = new System.Windows.Forms.TabPage();
            this.pnlDirectoryCond = new System.Windows.Forms.Panel();
            this.lblTexDate = new System.Windows.Forms.Label();
            this.TexDate = new System.Windows.Forms.TextBox();
            this.dgvDirectoy = new System.Windows.Forms.DataGridView();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.uiButton1 = new System.Windows.Forms.Button();
            this.cmsHISDirectory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_Upload = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_CancelUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.SFDLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsDirectory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tcBasicData.SuspendLayout();
            this.tpMapping.SuspendLayout();
            this.pnlMappingCond.SuspendLayout();
            this.gbMapState.SuspendLayout();
            this.scMapping.Panel1.SuspendLayout();
            this.scMapping.Panel2.SuspendLayout();
            this.scMapping.SuspendLayout();
            this.pnlHISDirectory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHISDirectory)).BeginInit();
            this.pnlCenterDirectory.SuspendLayout();
            this.pnlCenterDirectoryCond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCenterDirectory)).BeginInit();
            this.tpDirectory.SuspendLayout();
            this.pnlDirectoryCond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDirectoy)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.cmsHISDirectory.SuspendLayout();
            this.cmsDirectory.SuspendLayout();
            this.SuspendLayout();
            // tcBasicData
            this.tcBasicData.Controls.Add(this.tpMapping);
            this.tcBasicData.Controls.Add(this.tpDirectory);
            this.tcBasicData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcBasicData.Name = "tcBasicData";
            this.tcBasicData.SelectedIndexChanged += new System.EventHandler(this.tcBasicData_SelectedIndexChanged);
            // tpMapping
            this.tpMapping.Controls.Add(this.scMapping);
            this.tpMapping.Controls.Add(this.pnlMappingCond);
            this.tpMapping.Name = "tpMapping";
            this.tpMapping.Text = "目录对照";
            // pnlMappingCond
            this.pnlMappingCond.Controls.Add(this.rbgDirecType_C);
            this.pnlMappingCond.Controls.Add(this.gbMapState);
            this.pnlMappingCond.Controls.Add(this.lblHISDirectoryFilter);
            this.pnlMappingCond.Controls.Add(this.tbHISDirectoryFilter);
            this.pnlMappingCond.Controls.Add(this.lblTextBox1);
            this.pnlMappingCond.Controls.Add(this.uiTextBox1);
            this.pnlMappingCond.Controls.Add(this.btnQueryHISDirectory);
            this.pnlMappingCond.Controls.Add(this.btnUpShip);
            this.pnlMappingCond.Controls.Add(this.btnCancelUpShip);
            this.pnlMappingCond.Controls.Add(this.chek_UporCancel);
            this.pnlMappingCond.Controls.Add(this.btnExport);
            this.pnlMappingCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMappingCond.Name = "pnlMappingCond";
            this.pnlMappingCond.Size = new System.Drawing.Size(1135, 96);
            // rbgDirecType_C
            this.rbgDirecType_C.Location = new System.Drawing.Point(6, 6);
            this.rbgDirecType_C.Name = "rbgDirecType_C";
            this.rbgDirecType_C.Size = new System.Drawing.Size(236, 50);
            this.rbgDirecType_C.Text = "目录类别";
            this.rbgDirecType_C.Items.AddRange(new object[] {
                        "药品",
                        "诊疗",
                        "材料"});
            this.rbgDirecType_C.SelectedIndex = 0;
            this.rbgDirecType_C.ValueChanged += new Sunny.UI.RadioButtonGroupValueChangedEventHandler(this.rbgDirecType_C_ValueChanged);
            // gbMapState
            this.gbMapState.Controls.Add(this.rbAll);
            this.gbMapState.Controls.Add(this.rbMaped);
            this.gbMapState.Controls.Add(this.rbNoMaped);
            this.gbMapState.Location = new System.Drawing.Point(248, 6);
            this.gbMapState.Name = "gbMapState";
            this.gbMapState.Size = new System.Drawing.Size(220, 50);
            this.gbMapState.Text = "对照状态";
            // rbAll
            this.rbAll.Location = new System.Drawing.Point(6, 20);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(56, 24);
            this.rbAll.Text = "全部";
            this.rbAll.Checked = true;
            // rbMaped
            this.rbMaped.Location = new System.Drawing.Point(68, 20);
            this.rbMaped.Name = "rbMaped";
            this.rbMaped.Size = new System.Drawing.Size(69, 24);
            this.rbMaped.Text = "已对照";
            // rbNoMaped
            this.rbNoMaped.Location = new System.Drawing.Point(143, 20);
            this.rbNoMaped.Name = "rbNoMaped";
            this.rbNoMaped.Size = new System.Drawing.Size(69, 24);
            this.rbNoMaped.Text = "未对照";
            this.rbNoMaped.CheckedChanged += new System.EventHandler(this.rbNoMaped_CheckedChanged);
            // lblHISDirectoryFilter
            this.lblHISDirectoryFilter.Location = new System.Drawing.Point(474, 6);
            this.lblHISDirectoryFilter.Name = "lblHISDirectoryFilter";
            this.lblHISDirectoryFilter.Size = new System.Drawing.Size(79, 23);
            this.lblHISDirectoryFilter.Text = "HIS目录检索";
            this.lblHISDirectoryFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbHISDirectoryFilter
            this.tbHISDirectoryFilter.Location = new System.Drawing.Point(559, 6);
            this.tbHISDirectoryFilter.Name = "tbHISDirectoryFilter";
            this.tbHISDirectoryFilter.Size = new System.Drawing.Size(120, 23);
            // lblTextBox1
            this.lblTextBox1.Location = new System.Drawing.Point(685, 6);
            this.lblTextBox1.Name = "lblTextBox1";
            this.lblTextBox1.Size = new System.Drawing.Size(58, 23);
            this.lblTextBox1.Text = "其他条件";
            this.lblTextBox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // uiTextBox1
            this.uiTextBox1.Location = new System.Drawing.Point(749, 6);
            this.uiTextBox1.Name = "uiTextBox1";
            this.uiTextBox1.Size = new System.Drawing.Size(120, 23);
            // btnQueryHISDirectory
            this.btnQueryHISDirectory.Location = new System.Drawing.Point(875, 6);
            this.btnQueryHISDirectory.Name = "btnQueryHISDirectory";
            this.btnQueryHISDirectory.Size = new System.Drawing.Size(80, 28);
            this.btnQueryHISDirectory.Text = "查询";
            this.btnQueryHISDirectory.Click += new System.EventHandler(this.btnQueryHISDirectory_Click);
            // btnUpShip
            this.btnUpShip.Location = new System.Drawing.Point(961, 6);
            this.btnUpShip.Name = "btnUpShip";
            this.btnUpShip.Size = new System.Drawing.Size(80, 28);
            this.btnUpShip.Text = "全部上传";
            this.btnUpShip.Click += new System.EventHandler(this.btnUpShip_Click);
            // btnCancelUpShip
            this.btnCancelUpShip.Location = new System.Drawing.Point(1047, 6);
            this.btnCancelUpShip.Name = "btnCancelUpShip";
            this.btnCancelUpShip.Size = new System.Drawing.Size(80, 28);
            this.btnCancelUpShip.Text = "全部撤销";
            this.btnCancelUpShip.Click += new System.EventHandler(this.btnCancelUpShip_Click);
            // chek_UporCancel
            this.chek_UporCancel.Location = new System.Drawing.Point(6, 62);
            this.chek_UporCancel.Name = "chek_UporCancel";
            this.chek_UporCancel.Size = new System.Drawing.Size(89, 24);
            this.chek_UporCancel.Text = "上传/撤销";
            this.chek_UporCancel.CheckedChanged += new System.EventHandler(this.chek_UporCancel_CheckedChanged);
            // btnExport
            this.btnExport.Location = new System.Drawing.Point(101, 62);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(80, 28);
            this.btnExport.Text = "导出";
            this.btnExport.Visible = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // scMapping
            // scMapping.Panel1
            this.scMapping.Panel1.Controls.Add(this.pnlHISDirectory);
            // scMapping.Panel2
            this.scMapping.Panel2.Controls.Add(this.pnlCenterDirectory);
            this.scMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMapping.Name = "scMapping";
            this.scMapping.Size = new System.Drawing.Size(1200, 500);
            this.scMapping.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.scMapping.SplitterDistance = 600;
            // pnlHISDirectory
            this.pnlHISDirectory.Controls.Add(this.dgvHISDirectory);
            this.pnlHISDirectory.Controls.Add(this.pgHISDirect);
            this.pnlHISDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHISDirectory.Name = "pnlHISDirectory";
            // pgHISDirect
            this.pgHISDirect.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pgHISDirect.Name = "pgHISDirect";
            this.pgHISDirect.Size = new System.Drawing.Size(600, 36);
            this.pgHISDirect.PageSize = 50;
            // dgvHISDirectory
            this.dgvHISDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHISDirectory.Name = "dgvHISDirectory";
            this.dgvHISDirectory.AllowUserToAddRows = false;
            this.dgvHISDirectory.AllowUserToDeleteRows = false;
            this.dgvHISDirectory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHISDirectory.ContextMenuStrip = this.cmsHISDirectory;
            // pnlCenterDirectory
            this.pnlCenterDirectory.Controls.Add(this.dgvCenterDirectory);
            this.pnlCenterDirectory.Controls.Add(this.pnlCenterDirectoryCond);
            this.pnlCenterDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenterDirectory.Name = "pnlCenterDirectory";
            // pnlCenterDirectoryCond
            this.pnlCenterDirectoryCond.Controls.Add(this.lblCenterDirectoryFilter);
            this.pnlCenterDirectoryCond.Controls.Add(this.tbCenterDirectoryFilter);
            this.pnlCenterDirectoryCond.Controls.Add(this.lblInsuCode);
            this.pnlCenterDirectoryCond.Controls.Add(this.tbInsuCode);
            this.pnlCenterDirectoryCond.Controls.Add(this.lblApprovalNO);
            this.pnlCenterDirectoryCond.Controls.Add(this.tbApprovalNO);
            this.pnlCenterDirectoryCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCenterDirectoryCond.Name = "pnlCenterDirectoryCond";
            this.pnlCenterDirectoryCond.Size = new System.Drawing.Size(414, 64);
            // lblCenterDirectoryFilter
            this.lblCenterDirectoryFilter.Location = new System.Drawing.Point(6, 6);
            this.lblCenterDirectoryFilter.Name = "lblCenterDirectoryFilter";
            this.lblCenterDirectoryFilter.Size = new System.Drawing.Size(84, 23);
            this.lblCenterDirectoryFilter.Text = "医保目录检索";
            this.lblCenterDirectoryFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbCenterDirectoryFilter
            this.tbCenterDirectoryFilter.Location = new System.Drawing.Point(96, 6);
            this.tbCenterDirectoryFilter.Name = "tbCenterDirectoryFilter";
            this.tbCenterDirectoryFilter.Size = new System.Drawing.Size(120, 23);
            // lblInsuCode
            this.lblInsuCode.Location = new System.Drawing.Point(222, 6);
            this.lblInsuCode.Name = "lblInsuCode";
            this.lblInsuCode.Size = new System.Drawing.Size(58, 23);
            this.lblInsuCode.Text = "医保编码";
            this.lblInsuCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbInsuCode
            this.tbInsuCode.Location = new System.Drawing.Point(286, 6);
            this.tbInsuCode.Name = "tbInsuCode";
            this.tbInsuCode.Size = new System.Drawing.Size(120, 23);
            // lblApprovalNO
            this.lblApprovalNO.Location = new System.Drawing.Point(6, 35);
            this.lblApprovalNO.Name = "lblApprovalNO";
            this.lblApprovalNO.Size = new System.Drawing.Size(58, 23);
            this.lblApprovalNO.Text = "批准文号";
            this.lblApprovalNO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbApprovalNO
            this.tbApprovalNO.Location = new System.Drawing.Point(70, 35);
            this.tbApprovalNO.Name = "tbApprovalNO";
            this.tbApprovalNO.Size = new System.Drawing.Size(120, 23);
            // dgvCenterDirectory
            this.dgvCenterDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCenterDirectory.Name = "dgvCenterDirectory";
            this.dgvCenterDirectory.AllowUserToAddRows = false;
            this.dgvCenterDirectory.AllowUserToDeleteRows = false;
            this.dgvCenterDirectory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCenterDirectory.ReadOnly = true;
            this.dgvCenterDirectory.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvCenterDirectory_RowPostPaint);
            // tpDirectory
            this.tpDirectory.Controls.Add(this.dgvDirectoy);
            this.tpDirectory.Controls.Add(this.pnlDirectoryCond);
            this.tpDirectory.Name = "tpDirectory";
            this.tpDirectory.Text = "目录修改";
            // pnlDirectoryCond
            this.pnlDirectoryCond.Controls.Add(this.lblTexDate);
            this.pnlDirectoryCond.Controls.Add(this.TexDate);
            this.pnlDirectoryCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDirectoryCond.Name = "pnlDirectoryCond";
            this.pnlDirectoryCond.Size = new System.Drawing.Size(238, 35);
            // lblTexDate
            this.lblTexDate.Location = new System.Drawing.Point(6, 6);
            this.lblTexDate.Name = "lblTexDate";
            this.lblTexDate.Size = new System.Drawing.Size(58, 23);
            this.lblTexDate.Text = "更新时间";
            this.lblTexDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // TexDate
            this.TexDate.Location = new System.Drawing.Point(70, 6);
            this.TexDate.Name = "TexDate";
            this.TexDate.Size = new System.Drawing.Size(160, 23);
            // dgvDirectoy
            this.dgvDirectoy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDirectoy.Name = "dgvDirectoy";
            this.dgvDirectoy.AllowUserToAddRows = false;
            this.dgvDirectoy.AllowUserToDeleteRows = false;
            this.dgvDirectoy.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDirectoy.ReadOnly = true;
            this.dgvDirectoy.ContextMenuStrip = this.cmsDirectory;
            // pnlBottom
            this.pnlBottom.Controls.Add(this.uiButton1);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(94, 40);
            // uiButton1
            this.uiButton1.Location = new System.Drawing.Point(6, 6);
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.Size = new System.Drawing.Size(80, 28);
            this.uiButton1.Text = "关闭";
            this.uiButton1.Click += new System.EventHandler(this.uiButton1_Click);
            // cmsHISDirectory
            this.cmsHISDirectory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_Upload,
            this.ToolStripMenuItem_CancelUpload,
            this.SFDLToolStripMenuItem});
            this.cmsHISDirectory.Name = "cmsHISDirectory";
            // ToolStripMenuItem_Upload
            this.ToolStripMenuItem_Upload.Name = "ToolStripMenuItem_Upload";
            this.ToolStripMenuItem_Upload.Text = "上传当前对照关系【3301】";
            this.ToolStripMenuItem_Upload.Click += new System.EventHandler(this.ToolStripMenuItem_Upload_Click);
            // ToolStripMenuItem_CancelUpload
            this.ToolStripMenuItem_CancelUpload.Name = "ToolStripMenuItem_CancelUpload";
            this.ToolStripMenuItem_CancelUpload.Text = "撤销当前对照关系【3302】";
            this.ToolStripMenuItem_CancelUpload.Click += new System.EventHandler(this.ToolStripMenuItem_CancelUpload_Click);
            // SFDLToolStripMenuItem
            this.SFDLToolStripMenuItem.Name = "SFDLToolStripMenuItem";
            this.SFDLToolStripMenuItem.Text = "按医保目录更新收费等级【1312】";
            this.SFDLToolStripMenuItem.Click += new System.EventHandler(this.SFDLToolStripMenuItem_Click);
            // cmsDirectory
            this.cmsDirectory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.cmsDirectory.Name = "cmsDirectory";
            // toolStripMenuItem1
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "查询医保目录并修改【1312】";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // BasicData
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.tcBasicData);
            this.Controls.Add(this.pnlBottom);
            this.Name = "BasicData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "基础数据维护";
            this.cmsDirectory.ResumeLayout(false);
            this.cmsHISDirectory.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDirectoy)).EndInit();
            this.pnlDirectoryCond.ResumeLayout(false);
            this.pnlDirectoryCond.PerformLayout();
            this.tpDirectory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCenterDirectory)).EndInit();
            this.pnlCenterDirectoryCond.ResumeLayout(false);
            this.pnlCenterDirectoryCond.PerformLayout();
            this.pnlCenterDirectory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHISDirectory)).EndInit();
            this.pnlHISDirectory.ResumeLayout(false);
            this.scMapping.Panel1.ResumeLayout(false);
            this.scMapping.Panel2.ResumeLayout(false);
            this.scMapping.ResumeLayout(false);
            this.gbMapState.ResumeLayout(false);
            this.gbMapState.PerformLayout();
            this.pnlMappingCond.ResumeLayout(false);
            this.pnlMappingCond.PerformLayout();
            this.tpMapping.ResumeLayout(false);
            this.tcBasicData.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tcBasicData;
        private System.Windows.Forms.TabPage tpMapping;
        private System.Windows.Forms.Panel pnlMappingCond;
        private Sunny.UI.UIRadioButtonGroup rbgDirecType_C;
        private System.Windows.Forms.GroupBox gbMapState;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.RadioButton rbMaped;
        private System.Windows.Forms.RadioButton rbNoMaped;
        private System.Windows.Forms.Label lblHISDirectoryFilter;
        private System.Windows.Forms.TextBox tbHISDirectoryFilter;
        private System.Windows.Forms.Label lblTextBox1;
        private System.Windows.Forms.TextBox uiTextBox1;
        private System.Windows.Forms.Button btnQueryHISDirectory;
        private System.Windows.Forms.Button btnUpShip;
        private System.Windows.Forms.Button btnCancelUpShip;
        private System.Windows.Forms.CheckBox chek_UporCancel;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.SplitContainer scMapping;
        private System.Windows.Forms.Panel pnlHISDirectory;
        private Sunny.UI.UIPagination pgHISDirect;
        private System.Windows.Forms.DataGridView dgvHISDirectory;
        private System.Windows.Forms.Panel pnlCenterDirectory;
        private System.Windows.Forms.Panel pnlCenterDirectoryCond;
        private System.Windows.Forms.Label lblCenterDirectoryFilter;
        private System.Windows.Forms.TextBox tbCenterDirectoryFilter;
        private System.Windows.Forms.Label lblInsuCode;
        private System.Windows.Forms.TextBox tbInsuCode;
        private System.Windows.Forms.Label lblApprovalNO;
        private System.Windows.Forms.TextBox tbApprovalNO;
        private System.Windows.Forms.DataGridView dgvCenterDirectory;
        private System.Windows.Forms.TabPage tpDirectory;
        private System.Windows.Forms.Panel pnlDirectoryCond;
        private System.Windows.Forms.Label lblTexDate;
        private System.Windows.Forms.TextBox TexDate;
        private System.Windows.Forms.DataGridView dgvDirectoy;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button uiButton1;
        private System.Windows.Forms.ContextMenuStrip cmsHISDirectory;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Upload;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_CancelUpload;
        private System.Windows.Forms.ToolStripMenuItem SFDLToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsDirectory;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
    }
}
