namespace DordaVik.Forms
{
    partial class SettlementChecklist
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uiPanel1 = new Sunny.UI.UIPanel();
            this.gbExactLocate = new Sunny.UI.UIGroupBox();
            this.tbName = new Sunny.UI.UITextBox();
            this.tbPatSettlID = new Sunny.UI.UITextBox();
            this.tbHisNO = new Sunny.UI.UITextBox();
            this.gbInterface = new Sunny.UI.UIGroupBox();
            this.cbxInterface = new Sunny.UI.UIComboBox();
            this.gbDateTime = new Sunny.UI.UIGroupBox();
            this.dpST = new Sunny.UI.UIDatetimePicker();
            this.dpED = new Sunny.UI.UIDatetimePicker();
            this.rbgAdmType = new Sunny.UI.UIRadioButtonGroup();
            this.rbgBillType = new Sunny.UI.UIRadioButtonGroup();
            this.btnQuery = new Sunny.UI.UIButton();
            this.btnPrint = new Sunny.UI.UIButton();
            this.btnDesign = new Sunny.UI.UIButton();
            this.btnClose = new Sunny.UI.UIButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pgSettlRecod = new Sunny.UI.UIPagination();
            this.dgvSettlRecord = new Sunny.UI.UIDataGridView();
            this.report1 = new FastReport.Report();
            this.JXCMenuStrip = new Sunny.UI.UIContextMenuStrip();
            this.市医保进销存992001结算信息上传ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SYBJXCTFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FYMXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cityDesignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uiPanel1.SuspendLayout();
            this.gbExactLocate.SuspendLayout();
            this.gbInterface.SuspendLayout();
            this.gbDateTime.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlRecord)).BeginInit();
            this.JXCMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // uiPanel1
            this.uiPanel1.Controls.Add(this.gbExactLocate);
            this.uiPanel1.Controls.Add(this.gbInterface);
            this.uiPanel1.Controls.Add(this.gbDateTime);
            this.uiPanel1.Controls.Add(this.rbgAdmType);
            this.uiPanel1.Controls.Add(this.rbgBillType);
            this.uiPanel1.Controls.Add(this.btnQuery);
            this.uiPanel1.Controls.Add(this.btnPrint);
            this.uiPanel1.Controls.Add(this.btnDesign);
            this.uiPanel1.Controls.Add(this.btnClose);
            this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(966, 117);
            this.uiPanel1.Click += new System.EventHandler(this.uiPanel1_Click);
            // gbExactLocate
            this.gbExactLocate.Controls.Add(this.tbName);
            this.gbExactLocate.Controls.Add(this.tbPatSettlID);
            this.gbExactLocate.Controls.Add(this.tbHisNO);
            this.gbExactLocate.Location = new System.Drawing.Point(6, 6);
            this.gbExactLocate.Name = "gbExactLocate";
            this.gbExactLocate.Size = new System.Drawing.Size(386, 49);
            this.gbExactLocate.Text = "姓名 / 结算ID / HIS就诊号";
            // tbName
            this.tbName.Location = new System.Drawing.Point(6, 20);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(120, 23);
            // tbPatSettlID
            this.tbPatSettlID.Location = new System.Drawing.Point(132, 20);
            this.tbPatSettlID.Name = "tbPatSettlID";
            this.tbPatSettlID.Size = new System.Drawing.Size(120, 23);
            // tbHisNO
            this.tbHisNO.Location = new System.Drawing.Point(258, 20);
            this.tbHisNO.Name = "tbHisNO";
            this.tbHisNO.Size = new System.Drawing.Size(120, 23);
            // gbInterface
            this.gbInterface.Controls.Add(this.cbxInterface);
            this.gbInterface.Location = new System.Drawing.Point(398, 6);
            this.gbInterface.Name = "gbInterface";
            this.gbInterface.Size = new System.Drawing.Size(194, 49);
            this.gbInterface.Text = "接口";
            // cbxInterface
            this.cbxInterface.Location = new System.Drawing.Point(6, 20);
            this.cbxInterface.Name = "cbxInterface";
            this.cbxInterface.Size = new System.Drawing.Size(180, 23);
            // gbDateTime
            this.gbDateTime.Controls.Add(this.dpST);
            this.gbDateTime.Controls.Add(this.dpED);
            this.gbDateTime.Location = new System.Drawing.Point(598, 6);
            this.gbDateTime.Name = "gbDateTime";
            this.gbDateTime.Size = new System.Drawing.Size(360, 49);
            this.gbDateTime.Text = "结算时间";
            // dpST
            this.dpST.Location = new System.Drawing.Point(6, 20);
            this.dpST.Name = "dpST";
            this.dpST.Size = new System.Drawing.Size(170, 23);
            this.dpST.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // dpED
            this.dpED.Location = new System.Drawing.Point(182, 20);
            this.dpED.Name = "dpED";
            this.dpED.Size = new System.Drawing.Size(170, 23);
            this.dpED.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // rbgAdmType
            this.rbgAdmType.Location = new System.Drawing.Point(6, 61);
            this.rbgAdmType.Name = "rbgAdmType";
            this.rbgAdmType.Size = new System.Drawing.Size(236, 50);
            this.rbgAdmType.Text = "就诊类型";
            this.rbgAdmType.Items.AddRange(new object[] {
                        "全部",
                        "住院",
                        "门诊"});
            // rbgBillType
            this.rbgBillType.Location = new System.Drawing.Point(248, 61);
            this.rbgBillType.Name = "rbgBillType";
            this.rbgBillType.Size = new System.Drawing.Size(236, 50);
            this.rbgBillType.Text = "单据类型";
            this.rbgBillType.Items.AddRange(new object[] {
                        "全部",
                        "结算",
                        "退费"});
            // btnQuery
            this.btnQuery.Location = new System.Drawing.Point(490, 61);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(80, 28);
            this.btnQuery.Text = "查询";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click_1);
            // btnPrint
            this.btnPrint.Location = new System.Drawing.Point(576, 61);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(80, 28);
            this.btnPrint.Text = "打印";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // btnDesign
            this.btnDesign.Location = new System.Drawing.Point(662, 61);
            this.btnDesign.Name = "btnDesign";
            this.btnDesign.Size = new System.Drawing.Size(80, 28);
            this.btnDesign.Text = "设计";
            this.btnDesign.Click += new System.EventHandler(this.btnDesign_Click);
            // btnClose
            this.btnClose.Location = new System.Drawing.Point(748, 61);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 28);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.uiButton2_Click);
            // panel1
            this.panel1.Controls.Add(this.dgvSettlRecord);
            this.panel1.Controls.Add(this.pgSettlRecod);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // pgSettlRecod
            this.pgSettlRecod.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pgSettlRecod.Name = "pgSettlRecod";
            this.pgSettlRecod.Size = new System.Drawing.Size(1000, 36);
            // dgvSettlRecord
            this.dgvSettlRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSettlRecord.Name = "dgvSettlRecord";
            this.dgvSettlRecord.AllowUserToAddRows = false;
            this.dgvSettlRecord.AllowUserToDeleteRows = false;
            this.dgvSettlRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSettlRecord.ReadOnly = true;
            this.dgvSettlRecord.ContextMenuStrip = this.JXCMenuStrip;
            // JXCMenuStrip
            this.JXCMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.市医保进销存992001结算信息上传ToolStripMenuItem,
            this.SYBJXCTFToolStripMenuItem,
            this.FYMXToolStripMenuItem,
            this.cityToolStripMenuItem,
            this.cityDesignToolStripMenuItem});
            this.JXCMenuStrip.Name = "JXCMenuStrip";
            // 市医保进销存992001结算信息上传ToolStripMenuItem
            this.市医保进销存992001结算信息上传ToolStripMenuItem.Name = "市医保进销存992001结算信息上传ToolStripMenuItem";
            this.市医保进销存992001结算信息上传ToolStripMenuItem.Text = "市医保进销存992001结算信息上传";
            this.市医保进销存992001结算信息上传ToolStripMenuItem.Click += new System.EventHandler(this.JXCJSToolStripMenuItem_Click);
            // SYBJXCTFToolStripMenuItem
            this.SYBJXCTFToolStripMenuItem.Name = "SYBJXCTFToolStripMenuItem";
            this.SYBJXCTFToolStripMenuItem.Text = "市医保进销存992002退费信息上传";
            this.SYBJXCTFToolStripMenuItem.Click += new System.EventHandler(this.SYBJXCTFToolStripMenuItem_Click);
            // FYMXToolStripMenuItem
            this.FYMXToolStripMenuItem.Name = "FYMXToolStripMenuItem";
            this.FYMXToolStripMenuItem.Text = "市医保进销存992004费用明细上传";
            this.FYMXToolStripMenuItem.Click += new System.EventHandler(this.FYMXToolStripMenuItem_Click);
            // cityToolStripMenuItem
            this.cityToolStripMenuItem.Name = "cityToolStripMenuItem";
            this.cityToolStripMenuItem.Text = "市医保结算清单打印";
            this.cityToolStripMenuItem.Click += new System.EventHandler(this.cityToolStripMenuItem_Click);
            // cityDesignToolStripMenuItem
            this.cityDesignToolStripMenuItem.Name = "cityDesignToolStripMenuItem";
            this.cityDesignToolStripMenuItem.Text = "市医保结算清单设计";
            this.cityDesignToolStripMenuItem.Click += new System.EventHandler(this.cityDesignToolStripMenuItem_Click);
            // SettlementChecklist
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uiPanel1);
            this.Name = "SettlementChecklist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "结算清单打印";
            this.Load += new System.EventHandler(this.SettlementChecklist_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SettlementChecklist_FormClosed);
            this.JXCMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlRecord)).EndInit();
            this.panel1.ResumeLayout(false);
            this.gbDateTime.ResumeLayout(false);
            this.gbDateTime.PerformLayout();
            this.gbInterface.ResumeLayout(false);
            this.gbInterface.PerformLayout();
            this.gbExactLocate.ResumeLayout(false);
            this.gbExactLocate.PerformLayout();
            this.uiPanel1.ResumeLayout(false);
            this.uiPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
