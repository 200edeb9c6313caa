namespace DordaVik.Forms
{
    partial class Clearing
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tcClearing = new System.Windows.Forms.TabControl();
            this.tpCheck = new System.Windows.Forms.TabPage();
            this.gbConditionSet = new System.Windows.Forms.GroupBox();
            this.lblInterface = new System.Windows.Forms.Label();
            this.cbxInterface = new Sunny.UI.UIComboBox();
            this.lblST = new System.Windows.Forms.Label();
            this.dpST = new Sunny.UI.UIDatetimePicker();
            this.lblED = new System.Windows.Forms.Label();
            this.dpED = new Sunny.UI.UIDatetimePicker();
            this.btnReduceOndDay = new System.Windows.Forms.Button();
            this.btnAddOneDay = new System.Windows.Forms.Button();
            this.lblInsuType = new System.Windows.Forms.Label();
            this.cbxInsuType = new System.Windows.Forms.ComboBox();
            this.lblClrType = new System.Windows.Forms.Label();
            this.cbxClrType = new System.Windows.Forms.ComboBox();
            this.lblSettlOption = new System.Windows.Forms.Label();
            this.tbSettlOption = new System.Windows.Forms.TextBox();
            this.lblValid = new System.Windows.Forms.Label();
            this.cbxValid = new System.Windows.Forms.ComboBox();
            this.cbgGroupSet = new Sunny.UI.UICheckBoxGroup();
            this.lblTmp = new System.Windows.Forms.Label();
            this.tbTmp = new System.Windows.Forms.TextBox();
            this.Btn_Query = new System.Windows.Forms.Button();
            this.btnBatchCheck = new System.Windows.Forms.Button();
            this.rtbCheckDetailLog = new System.Windows.Forms.RichTextBox();
            this.scCheck = new System.Windows.Forms.SplitContainer();
            this.dgvSettlSummary = new System.Windows.Forms.DataGridView();
            this.scCheckDetail = new System.Windows.Forms.SplitContainer();
            this.dgvHisSettlRec = new Sunny.UI.UIDataGridView();
            this.dgvCenterSettlRec = new Sunny.UI.UIDataGridView();
            this.tpClearing = new System.Windows.Forms.TabPage();
            this.pnlClearingCond = new System.Windows.Forms.Panel();
            this.rg_ClearType = new Sunny.UI.UIRadioButtonGroup();
            this.lblInterface_2 = new System.Windows.Forms.Label();
            this.cbInterface_2 = new Sunny.UI.UIComboBox();
            this.lblST_2 = new System.Windows.Forms.Label();
            this.dpST_2 = new Sunny.UI.UIDatetimePicker();
            this.lblED_2 = new System.Windows.Forms.Label();
            this.dpED_2 = new Sunny.UI.UIDatetimePicker();
            this.btnReduceMonth = new System.Windows.Forms.Button();
            this.btnAddMonth = new System.Windows.Forms.Button();
            this.lblInsutype_2 = new System.Windows.Forms.Label();
            this.cbInsutype_2 = new System.Windows.Forms.ComboBox();
            this.lblClrType_2 = new System.Windows.Forms.Label();
            this.cbClrType_2 = new System.Windows.Forms.ComboBox();
            this.lblClrWay_2 = new System.Windows.Forms.Label();
            this.cbClrWay_2 = new System.Windows.Forms.ComboBox();
            this.lblSettlOption_2 = new System.Windows.Forms.Label();
            this.tbSettlOption_2 = new System.Windows.Forms.TextBox();
            this.lblValid_2 = new System.Windows.Forms.Label();
            this.cbValid_2 = new System.Windows.Forms.ComboBox();
            this.lblInsuPlc = new System.Windows.Forms.Label();
            this.tbInsuPlc = new System.Windows.Forms.TextBox();
            this.btnQueryClrSum = new System.Windows.Forms.Button();
            this.btnPatchClr = new System.Windows.Forms.Button();
            this.dgvClearingSum = new System.Windows.Forms.DataGridView();
            this.tpClearingRec = new System.Windows.Forms.TabPage();
            this.pnlClearingRecCond = new System.Windows.Forms.Panel();
            this.rg_querType = new Sunny.UI.UIRadioButtonGroup();
            this.lblInterface_3 = new System.Windows.Forms.Label();
            this.cbInterface_3 = new Sunny.UI.UIComboBox();
            this.rbgTimeWay = new Sunny.UI.UIRadioButtonGroup();
            this.lblST_3 = new System.Windows.Forms.Label();
            this.dpST_3 = new Sunny.UI.UIDatetimePicker();
            this.lblED_3 = new System.Windows.Forms.Label();
            this.dpED_3 = new Sunny.UI.UIDatetimePicker();
            this.lblValid_3 = new System.Windows.Forms.Label();
            this.cbValid_3 = new System.Windows.Forms.ComboBox();
            this.btnQueryClearing = new System.Windows.Forms.Button();
            this.btnCancleClearing = new System.Windows.Forms.Button();
            this.dgvClearingData = new System.Windows.Forms.DataGridView();
            this.tpOthCheck = new System.Windows.Forms.TabPage();
            this.pnlOthCheckCond = new System.Windows.Forms.Panel();
            this.lblST_O = new System.Windows.Forms.Label();
            this.dpST_O = new Sunny.UI.UIDatetimePicker();
            this.lblED_O = new System.Windows.Forms.Label();
            this.dpED_O = new Sunny.UI.UIDatetimePicker();
            this.uiSymbolButton2 = new System.Windows.Forms.Button();
            this.lblClrType_O = new System.Windows.Forms.Label();
            this.cbxClrType_O = new System.Windows.Forms.ComboBox();
            this.lblValid_O = new System.Windows.Forms.Label();
            this.cbxValid_O = new System.Windows.Forms.ComboBox();
            this.uiButton3 = new System.Windows.Forms.Button();
            this.uiButton2 = new System.Windows.Forms.Button();
            this.rtbOthCheckResultRecord = new System.Windows.Forms.RichTextBox();
            this.dgvOthCheck = new System.Windows.Forms.DataGridView();
            this.tpSetlQuery = new System.Windows.Forms.TabPage();
            this.pnlSetlQueryCond = new System.Windows.Forms.Panel();
            this.chbg_BusinessType = new Sunny.UI.UICheckBoxGroup();
            this.Chk_RefdSetlFlag = new System.Windows.Forms.CheckBox();
            this.lblST_Q = new System.Windows.Forms.Label();
            this.dt_ST = new Sunny.UI.UIDatetimePicker();
            this.lblED_Q = new System.Windows.Forms.Label();
            this.dt_ET = new Sunny.UI.UIDatetimePicker();
            this.lblYllb = new System.Windows.Forms.Label();
            this.cbxYllb = new System.Windows.Forms.ComboBox();
            this.lblPageNum = new System.Windows.Forms.Label();
            this.tb_PageNum = new System.Windows.Forms.TextBox();
            this.lblPageSize = new System.Windows.Forms.Label();
            this.tb_PageSize = new System.Windows.Forms.TextBox();
            this.lblPsnNo = new System.Windows.Forms.Label();
            this.tb_PsnNo = new System.Windows.Forms.TextBox();
            this.lblCertno = new System.Windows.Forms.Label();
            this.tb_Certno = new System.Windows.Forms.TextBox();
            this.uiButton6 = new System.Windows.Forms.Button();
            this.uiButton8 = new System.Windows.Forms.Button();
            this.Bdhisyb = new System.Windows.Forms.Button();
            this.uiButton10 = new System.Windows.Forms.Button();
            this.uiButton9 = new System.Windows.Forms.Button();
            this.uiButton5 = new System.Windows.Forms.Button();
            this.scSetlQuery = new System.Windows.Forms.SplitContainer();
            this.dgv_Query = new Sunny.UI.UIDataGridView();
            this.dgv_Query_Page = new Sunny.UI.UIDataGridView();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.cmsClearing = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmHisRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCheckDetail_Single = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCheckDetail_Batch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAICheck = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHandCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCompress = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmZIPToSDec = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUploadZIP = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm3202 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUnCompress = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmImport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsHisSettlRec = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsClearingSum = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmsClearing_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tmsClearingBack2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsOthCheck = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmOthPlcCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.tcClearing.SuspendLayout();
            this.tpCheck.SuspendLayout();
            this.gbConditionSet.SuspendLayout();
            this.scCheck.Panel1.SuspendLayout();
            this.scCheck.Panel2.SuspendLayout();
            this.scCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlSummary)).BeginInit();
            this.scCheckDetail.Panel1.SuspendLayout();
            this.scCheckDetail.Panel2.SuspendLayout();
            this.scCheckDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHisSettlRec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCenterSettlRec)).BeginInit();
            this.tpClearing.SuspendLayout();
            this.pnlClearingCond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClearingSum)).BeginInit();
            this.tpClearingRec.SuspendLayout();
            this.pnlClearingRecCond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClearingData)).BeginInit();
            this.tpOthCheck.SuspendLayout();
            this.pnlOthCheckCond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOthCheck)).BeginInit();
            this.tpSetlQuery.SuspendLayout();
            this.pnlSetlQueryCond.SuspendLayout();
            this.scSetlQuery.Panel1.SuspendLayout();
            this.scSetlQuery.Panel2.SuspendLayout();
            this.scSetlQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Query)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Query_Page)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.cmsClearing.SuspendLayout();
            this.cmsHisSettlRec.SuspendLayout();
            this.cmsClearingSum.SuspendLayout();
            this.cmsOthCheck.SuspendLayout();
            this.SuspendLayout();
            // tcClearing
            this.tcClearing.Controls.Add(this.tpCheck);
            this.tcClearing.Controls.Add(this.tpClearing);
            this.tcClearing.Controls.Add(this.tpClearingRec);
            this.tcClearing.Controls.Add(this.tpOthCheck);
            this.tcClearing.Controls.Add(this.tpSetlQuery);
            this.tcClearing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcClearing.Name = "tcClearing";
            // tpCheck
            this.tpCheck.Controls.Add(this.scCheck);
            this.tpCheck.Controls.Add(this.rtbCheckDetailLog);
            this.tpCheck.Controls.Add(this.gbConditionSet);
            this.tpCheck.Name = "tpCheck";
            this.tpCheck.Text = "对账";
            // gbConditionSet
            this.gbConditionSet.Controls.Add(this.lblInterface);
            this.gbConditionSet.Controls.Add(this.cbxInterface);
            this.gbConditionSet.Controls.Add(this.lblST);
            this.gbConditionSet.Controls.Add(this.dpST);
            this.gbConditionSet.Controls.Add(this.lblED);
            this.gbConditionSet.Controls.Add(this.dpED);
            this.gbConditionSet.Controls.Add(this.btnReduceOndDay);
            this.gbConditionSet.Controls.Add(this.btnAddOneDay);
            this.gbConditionSet.Controls.Add(this.lblInsuType);
            this.gbConditionSet.Controls.Add(this.cbxInsuType);
            this.gbConditionSet.Controls.Add(this.lblClrType);
            this.gbConditionSet.Controls.Add(this.cbxClrType);
            this.gbConditionSet.Controls.Add(this.lblSettlOption);
            this.gbConditionSet.Controls.Add(this.tbSettlOption);
            this.gbConditionSet.Controls.Add(this.lblValid);
            this.gbConditionSet.Controls.Add(this.cbxValid);
            this.gbConditionSet.Controls.Add(this.cbgGroupSet);
            this.gbConditionSet.Controls.Add(this.lblTmp);
            this.gbConditionSet.Controls.Add(this.tbTmp);
            this.gbConditionSet.Controls.Add(this.Btn_Query);
            this.gbConditionSet.Controls.Add(this.btnBatchCheck);
            this.gbConditionSet.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbConditionSet.Name = "gbConditionSet";
            this.gbConditionSet.Size = new System.Drawing.Size(1184, 144);
            this.gbConditionSet.Text = "对账条件";
            this.gbConditionSet.Click += new System.EventHandler(this.gbConditionSet_Click);
            // lblInterface
            this.lblInterface.Location = new System.Drawing.Point(6, 20);
            this.lblInterface.Name = "lblInterface";
            this.lblInterface.Size = new System.Drawing.Size(32, 23);
            this.lblInterface.Text = "接口";
            this.lblInterface.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxInterface
            this.cbxInterface.Location = new System.Drawing.Point(44, 20);
            this.cbxInterface.Name = "cbxInterface";
            this.cbxInterface.Size = new System.Drawing.Size(140, 23);
            // lblST
            this.lblST.Location = new System.Drawing.Point(190, 20);
            this.lblST.Name = "lblST";
            this.lblST.Size = new System.Drawing.Size(58, 23);
            this.lblST.Text = "开始时间";
            this.lblST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dpST
            this.dpST.Location = new System.Drawing.Point(254, 20);
            this.dpST.Name = "dpST";
            this.dpST.Size = new System.Drawing.Size(170, 23);
            this.dpST.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblED
            this.lblED.Location = new System.Drawing.Point(430, 20);
            this.lblED.Name = "lblED";
            this.lblED.Size = new System.Drawing.Size(58, 23);
            this.lblED.Text = "结束时间";
            this.lblED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dpED
            this.dpED.Location = new System.Drawing.Point(494, 20);
            this.dpED.Name = "dpED";
            this.dpED.Size = new System.Drawing.Size(170, 23);
            this.dpED.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // btnReduceOndDay
            this.btnReduceOndDay.Location = new System.Drawing.Point(670, 20);
            this.btnReduceOndDay.Name = "btnReduceOndDay";
            this.btnReduceOndDay.Size = new System.Drawing.Size(80, 28);
            this.btnReduceOndDay.Text = "前一天";
            this.btnReduceOndDay.Click += new System.EventHandler(this.btnReduceOndDay_Click);
            // btnAddOneDay
            this.btnAddOneDay.Location = new System.Drawing.Point(756, 20);
            this.btnAddOneDay.Name = "btnAddOneDay";
            this.btnAddOneDay.Size = new System.Drawing.Size(80, 28);
            this.btnAddOneDay.Text = "后一天";
            this.btnAddOneDay.Click += new System.EventHandler(this.btnAddOneDay_Click);
            // lblInsuType
            this.lblInsuType.Location = new System.Drawing.Point(842, 20);
            this.lblInsuType.Name = "lblInsuType";
            this.lblInsuType.Size = new System.Drawing.Size(32, 23);
            this.lblInsuType.Text = "险种";
            this.lblInsuType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxInsuType
            this.cbxInsuType.Location = new System.Drawing.Point(880, 20);
            this.cbxInsuType.Name = "cbxInsuType";
            this.cbxInsuType.Size = new System.Drawing.Size(140, 23);
            this.cbxInsuType.SelectedIndexChanged += new System.EventHandler(this.cbxInsuType_SelectedIndexChanged);
            // lblClrType
            this.lblClrType.Location = new System.Drawing.Point(6, 54);
            this.lblClrType.Name = "lblClrType";
            this.lblClrType.Size = new System.Drawing.Size(58, 23);
            this.lblClrType.Text = "清算类别";
            this.lblClrType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxClrType
            this.cbxClrType.Location = new System.Drawing.Point(70, 54);
            this.cbxClrType.Name = "cbxClrType";
            this.cbxClrType.Size = new System.Drawing.Size(140, 23);
            // lblSettlOption
            this.lblSettlOption.Location = new System.Drawing.Point(216, 54);
            this.lblSettlOption.Name = "lblSettlOption";
            this.lblSettlOption.Size = new System.Drawing.Size(58, 23);
            this.lblSettlOption.Text = "清算机构";
            this.lblSettlOption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbSettlOption
            this.tbSettlOption.Location = new System.Drawing.Point(280, 54);
            this.tbSettlOption.Name = "tbSettlOption";
            this.tbSettlOption.Size = new System.Drawing.Size(120, 23);
            // lblValid
            this.lblValid.Location = new System.Drawing.Point(406, 54);
            this.lblValid.Name = "lblValid";
            this.lblValid.Size = new System.Drawing.Size(58, 23);
            this.lblValid.Text = "有效标志";
            this.lblValid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxValid
            this.cbxValid.Location = new System.Drawing.Point(470, 54);
            this.cbxValid.Name = "cbxValid";
            this.cbxValid.Size = new System.Drawing.Size(140, 23);
            this.cbxValid.Items.AddRange(new object[] {
                        "全部",
                        "有效",
                        "无效"});
            this.cbxValid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxValid.SelectedIndex = 0;
            // cbgGroupSet
            this.cbgGroupSet.Location = new System.Drawing.Point(616, 54);
            this.cbgGroupSet.Name = "cbgGroupSet";
            this.cbgGroupSet.Size = new System.Drawing.Size(560, 50);
            this.cbgGroupSet.Text = "汇总分组";
            this.cbgGroupSet.Items.AddRange(new object[] {
                        "接口",
                        "险种",
                        "清算类别",
                        "清算机构",
                        "单据类型"});
            // lblTmp
            this.lblTmp.Location = new System.Drawing.Point(6, 110);
            this.lblTmp.Name = "lblTmp";
            this.lblTmp.Size = new System.Drawing.Size(104, 23);
            this.lblTmp.Text = "文件查询号/路径";
            this.lblTmp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbTmp
            this.tbTmp.Location = new System.Drawing.Point(116, 110);
            this.tbTmp.Name = "tbTmp";
            this.tbTmp.Size = new System.Drawing.Size(260, 23);
            // Btn_Query
            this.Btn_Query.Location = new System.Drawing.Point(382, 110);
            this.Btn_Query.Name = "Btn_Query";
            this.Btn_Query.Size = new System.Drawing.Size(80, 28);
            this.Btn_Query.Text = "查询汇总";
            this.Btn_Query.Click += new System.EventHandler(this.Btn_Query_Click);
            // btnBatchCheck
            this.btnBatchCheck.Location = new System.Drawing.Point(468, 110);
            this.btnBatchCheck.Name = "btnBatchCheck";
            this.btnBatchCheck.Size = new System.Drawing.Size(80, 28);
            this.btnBatchCheck.Text = "批量对账";
            this.btnBatchCheck.Click += new System.EventHandler(this.btnBatchCheck_Click);
            // rtbCheckDetailLog
            this.rtbCheckDetailLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rtbCheckDetailLog.Name = "rtbCheckDetailLog";
            this.rtbCheckDetailLog.Size = new System.Drawing.Size(1000, 90);
            // scCheck
            // scCheck.Panel1
            this.scCheck.Panel1.Controls.Add(this.dgvSettlSummary);
            // scCheck.Panel2
            this.scCheck.Panel2.Controls.Add(this.scCheckDetail);
            this.scCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scCheck.Name = "scCheck";
            this.scCheck.Size = new System.Drawing.Size(1000, 500);
            this.scCheck.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scCheck.SplitterDistance = 250;
            // dgvSettlSummary
            this.dgvSettlSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSettlSummary.Name = "dgvSettlSummary";
            this.dgvSettlSummary.AllowUserToAddRows = false;
            this.dgvSettlSummary.AllowUserToDeleteRows = false;
            this.dgvSettlSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSettlSummary.ReadOnly = true;
            this.dgvSettlSummary.ContextMenuStrip = this.cmsClearing;
            this.dgvSettlSummary.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSettlSummary_CellDoubleClick);
            this.dgvSettlSummary.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvSettlSummary_RowStateChanged);
            // scCheckDetail
            // scCheckDetail.Panel1
            this.scCheckDetail.Panel1.Controls.Add(this.dgvHisSettlRec);
            // scCheckDetail.Panel2
            this.scCheckDetail.Panel2.Controls.Add(this.dgvCenterSettlRec);
            this.scCheckDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scCheckDetail.Name = "scCheckDetail";
            this.scCheckDetail.Size = new System.Drawing.Size(1000, 250);
            this.scCheckDetail.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.scCheckDetail.SplitterDistance = 500;
            // dgvHisSettlRec
            this.dgvHisSettlRec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHisSettlRec.Name = "dgvHisSettlRec";
            this.dgvHisSettlRec.AllowUserToAddRows = false;
            this.dgvHisSettlRec.AllowUserToDeleteRows = false;
            this.dgvHisSettlRec.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHisSettlRec.ReadOnly = true;
            this.dgvHisSettlRec.ContextMenuStrip = this.cmsHisSettlRec;
            this.dgvHisSettlRec.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvHisSettlRec_RowStateChanged);
            // dgvCenterSettlRec
            this.dgvCenterSettlRec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCenterSettlRec.Name = "dgvCenterSettlRec";
            this.dgvCenterSettlRec.AllowUserToAddRows = false;
            this.dgvCenterSettlRec.AllowUserToDeleteRows = false;
            this.dgvCenterSettlRec.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCenterSettlRec.ReadOnly = true;
            this.dgvCenterSettlRec.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // tpClearing
            this.tpClearing.Controls.Add(this.dgvClearingSum);
            this.tpClearing.Controls.Add(this.pnlClearingCond);
            this.tpClearing.Name = "tpClearing";
            this.tpClearing.Text = "清算";
            // pnlClearingCond
            this.pnlClearingCond.Controls.Add(this.rg_ClearType);
            this.pnlClearingCond.Controls.Add(this.lblInterface_2);
            this.pnlClearingCond.Controls.Add(this.cbInterface_2);
            this.pnlClearingCond.Controls.Add(this.lblST_2);
            this.pnlClearingCond.Controls.Add(this.dpST_2);
            this.pnlClearingCond.Controls.Add(this.lblED_2);
            this.pnlClearingCond.Controls.Add(this.dpED_2);
            this.pnlClearingCond.Controls.Add(this.btnReduceMonth);
            this.pnlClearingCond.Controls.Add(this.btnAddMonth);
            this.pnlClearingCond.Controls.Add(this.lblInsutype_2);
            this.pnlClearingCond.Controls.Add(this.cbInsutype_2);
            this.pnlClearingCond.Controls.Add(this.lblClrType_2);
            this.pnlClearingCond.Controls.Add(this.cbClrType_2);
            this.pnlClearingCond.Controls.Add(this.lblClrWay_2);
            this.pnlClearingCond.Controls.Add(this.cbClrWay_2);
            this.pnlClearingCond.Controls.Add(this.lblSettlOption_2);
            this.pnlClearingCond.Controls.Add(this.tbSettlOption_2);
            this.pnlClearingCond.Controls.Add(this.lblValid_2);
            this.pnlClearingCond.Controls.Add(this.cbValid_2);
            this.pnlClearingCond.Controls.Add(this.lblInsuPlc);
            this.pnlClearingCond.Controls.Add(this.tbInsuPlc);
            this.pnlClearingCond.Controls.Add(this.btnQueryClrSum);
            this.pnlClearingCond.Controls.Add(this.btnPatchClr);
            this.pnlClearingCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlClearingCond.Name = "pnlClearingCond";
            this.pnlClearingCond.Size = new System.Drawing.Size(1078, 125);
            // rg_ClearType
            this.rg_ClearType.Location = new System.Drawing.Point(6, 6);
            this.rg_ClearType.Name = "rg_ClearType";
            this.rg_ClearType.Size = new System.Drawing.Size(228, 50);
            this.rg_ClearType.Text = "清算方式";
            this.rg_ClearType.Items.AddRange(new object[] {
                        "本地清算",
                        "异地清算"});
            this.rg_ClearType.SelectedIndex = 0;
            // lblInterface_2
            this.lblInterface_2.Location = new System.Drawing.Point(240, 6);
            this.lblInterface_2.Name = "lblInterface_2";
            this.lblInterface_2.Size = new System.Drawing.Size(32, 23);
            this.lblInterface_2.Text = "接口";
            this.lblInterface_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbInterface_2
            this.cbInterface_2.Location = new System.Drawing.Point(278, 6);
            this.cbInterface_2.Name = "cbInterface_2";
            this.cbInterface_2.Size = new System.Drawing.Size(140, 23);
            // lblST_2
            this.lblST_2.Location = new System.Drawing.Point(424, 6);
            this.lblST_2.Name = "lblST_2";
            this.lblST_2.Size = new System.Drawing.Size(58, 23);
            this.lblST_2.Text = "开始时间";
            this.lblST_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dpST_2
            this.dpST_2.Location = new System.Drawing.Point(488, 6);
            this.dpST_2.Name = "dpST_2";
            this.dpST_2.Size = new System.Drawing.Size(170, 23);
            this.dpST_2.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblED_2
            this.lblED_2.Location = new System.Drawing.Point(664, 6);
            this.lblED_2.Name = "lblED_2";
            this.lblED_2.Size = new System.Drawing.Size(58, 23);
            this.lblED_2.Text = "结束时间";
            this.lblED_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dpED_2
            this.dpED_2.Location = new System.Drawing.Point(728, 6);
            this.dpED_2.Name = "dpED_2";
            this.dpED_2.Size = new System.Drawing.Size(170, 23);
            this.dpED_2.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // btnReduceMonth
            this.btnReduceMonth.Location = new System.Drawing.Point(904, 6);
            this.btnReduceMonth.Name = "btnReduceMonth";
            this.btnReduceMonth.Size = new System.Drawing.Size(80, 28);
            this.btnReduceMonth.Text = "上一月";
            this.btnReduceMonth.Click += new System.EventHandler(this.btnReduceMonth_Click);
            // btnAddMonth
            this.btnAddMonth.Location = new System.Drawing.Point(990, 6);
            this.btnAddMonth.Name = "btnAddMonth";
            this.btnAddMonth.Size = new System.Drawing.Size(80, 28);
            this.btnAddMonth.Text = "下一月";
            this.btnAddMonth.Click += new System.EventHandler(this.btnAddMonth_Click);
            // lblInsutype_2
            this.lblInsutype_2.Location = new System.Drawing.Point(6, 62);
            this.lblInsutype_2.Name = "lblInsutype_2";
            this.lblInsutype_2.Size = new System.Drawing.Size(32, 23);
            this.lblInsutype_2.Text = "险种";
            this.lblInsutype_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbInsutype_2
            this.cbInsutype_2.Location = new System.Drawing.Point(44, 62);
            this.cbInsutype_2.Name = "cbInsutype_2";
            this.cbInsutype_2.Size = new System.Drawing.Size(140, 23);
            // lblClrType_2
            this.lblClrType_2.Location = new System.Drawing.Point(190, 62);
            this.lblClrType_2.Name = "lblClrType_2";
            this.lblClrType_2.Size = new System.Drawing.Size(58, 23);
            this.lblClrType_2.Text = "清算类别";
            this.lblClrType_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbClrType_2
            this.cbClrType_2.Location = new System.Drawing.Point(254, 62);
            this.cbClrType_2.Name = "cbClrType_2";
            this.cbClrType_2.Size = new System.Drawing.Size(140, 23);
            // lblClrWay_2
            this.lblClrWay_2.Location = new System.Drawing.Point(400, 62);
            this.lblClrWay_2.Name = "lblClrWay_2";
            this.lblClrWay_2.Size = new System.Drawing.Size(58, 23);
            this.lblClrWay_2.Text = "清算方式";
            this.lblClrWay_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbClrWay_2
            this.cbClrWay_2.Location = new System.Drawing.Point(464, 62);
            this.cbClrWay_2.Name = "cbClrWay_2";
            this.cbClrWay_2.Size = new System.Drawing.Size(140, 23);
            // lblSettlOption_2
            this.lblSettlOption_2.Location = new System.Drawing.Point(610, 62);
            this.lblSettlOption_2.Name = "lblSettlOption_2";
            this.lblSettlOption_2.Size = new System.Drawing.Size(58, 23);
            this.lblSettlOption_2.Text = "清算机构";
            this.lblSettlOption_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbSettlOption_2
            this.tbSettlOption_2.Location = new System.Drawing.Point(674, 62);
            this.tbSettlOption_2.Name = "tbSettlOption_2";
            this.tbSettlOption_2.Size = new System.Drawing.Size(120, 23);
            // lblValid_2
            this.lblValid_2.Location = new System.Drawing.Point(800, 62);
            this.lblValid_2.Name = "lblValid_2";
            this.lblValid_2.Size = new System.Drawing.Size(58, 23);
            this.lblValid_2.Text = "有效标志";
            this.lblValid_2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbValid_2
            this.cbValid_2.Location = new System.Drawing.Point(864, 62);
            this.cbValid_2.Name = "cbValid_2";
            this.cbValid_2.Size = new System.Drawing.Size(140, 23);
            this.cbValid_2.Items.AddRange(new object[] {
                        "全部",
                        "有效",
                        "无效"});
            this.cbValid_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValid_2.SelectedIndex = 0;
            // lblInsuPlc
            this.lblInsuPlc.Location = new System.Drawing.Point(6, 91);
            this.lblInsuPlc.Name = "lblInsuPlc";
            this.lblInsuPlc.Size = new System.Drawing.Size(45, 23);
            this.lblInsuPlc.Text = "参保地";
            this.lblInsuPlc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbInsuPlc
            this.tbInsuPlc.Location = new System.Drawing.Point(57, 91);
            this.tbInsuPlc.Name = "tbInsuPlc";
            this.tbInsuPlc.Size = new System.Drawing.Size(120, 23);
            // btnQueryClrSum
            this.btnQueryClrSum.Location = new System.Drawing.Point(183, 91);
            this.btnQueryClrSum.Name = "btnQueryClrSum";
            this.btnQueryClrSum.Size = new System.Drawing.Size(80, 28);
            this.btnQueryClrSum.Text = "查询";
            this.btnQueryClrSum.Click += new System.EventHandler(this.btnQueryClrSum_Click);
            // btnPatchClr
            this.btnPatchClr.Location = new System.Drawing.Point(269, 91);
            this.btnPatchClr.Name = "btnPatchClr";
            this.btnPatchClr.Size = new System.Drawing.Size(80, 28);
            this.btnPatchClr.Text = "批量清算";
            this.btnPatchClr.Click += new System.EventHandler(this.btnPatchClr_Click);
            // dgvClearingSum
            this.dgvClearingSum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvClearingSum.Name = "dgvClearingSum";
            this.dgvClearingSum.AllowUserToAddRows = false;
            this.dgvClearingSum.AllowUserToDeleteRows = false;
            this.dgvClearingSum.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvClearingSum.ReadOnly = true;
            this.dgvClearingSum.ContextMenuStrip = this.cmsClearingSum;
            this.dgvClearingSum.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // tpClearingRec
            this.tpClearingRec.Controls.Add(this.dgvClearingData);
            this.tpClearingRec.Controls.Add(this.pnlClearingRecCond);
            this.tpClearingRec.Name = "tpClearingRec";
            this.tpClearingRec.Text = "清算记录";
            // pnlClearingRecCond
            this.pnlClearingRecCond.Controls.Add(this.rg_querType);
            this.pnlClearingRecCond.Controls.Add(this.lblInterface_3);
            this.pnlClearingRecCond.Controls.Add(this.cbInterface_3);
            this.pnlClearingRecCond.Controls.Add(this.rbgTimeWay);
            this.pnlClearingRecCond.Controls.Add(this.lblST_3);
            this.pnlClearingRecCond.Controls.Add(this.dpST_3);
            this.pnlClearingRecCond.Controls.Add(this.lblED_3);
            this.pnlClearingRecCond.Controls.Add(this.dpED_3);
            this.pnlClearingRecCond.Controls.Add(this.lblValid_3);
            this.pnlClearingRecCond.Controls.Add(this.cbValid_3);
            this.pnlClearingRecCond.Controls.Add(this.btnQueryClearing);
            this.pnlClearingRecCond.Controls.Add(this.btnCancleClearing);
            this.pnlClearingRecCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlClearingRecCond.Name = "pnlClearingRecCond";
            this.pnlClearingRecCond.Size = new System.Drawing.Size(964, 96);
            // rg_querType
            this.rg_querType.Location = new System.Drawing.Point(6, 6);
            this.rg_querType.Name = "rg_querType";
            this.rg_querType.Size = new System.Drawing.Size(228, 50);
            this.rg_querType.Text = "清算方式";
            this.rg_querType.Items.AddRange(new object[] {
                        "本地清算",
                        "异地清算"});
            this.rg_querType.SelectedIndex = 0;
            // lblInterface_3
            this.lblInterface_3.Location = new System.Drawing.Point(240, 6);
            this.lblInterface_3.Name = "lblInterface_3";
            this.lblInterface_3.Size = new System.Drawing.Size(32, 23);
            this.lblInterface_3.Text = "接口";
            this.lblInterface_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbInterface_3
            this.cbInterface_3.Location = new System.Drawing.Point(278, 6);
            this.cbInterface_3.Name = "cbInterface_3";
            this.cbInterface_3.Size = new System.Drawing.Size(140, 23);
            // rbgTimeWay
            this.rbgTimeWay.Location = new System.Drawing.Point(424, 6);
            this.rbgTimeWay.Name = "rbgTimeWay";
            this.rbgTimeWay.Size = new System.Drawing.Size(292, 50);
            this.rbgTimeWay.Text = "时间方式";
            this.rbgTimeWay.Items.AddRange(new object[] {
                        "按发生时间",
                        "按清算起止日期"});
            this.rbgTimeWay.SelectedIndex = 0;
            // lblST_3
            this.lblST_3.Location = new System.Drawing.Point(722, 6);
            this.lblST_3.Name = "lblST_3";
            this.lblST_3.Size = new System.Drawing.Size(58, 23);
            this.lblST_3.Text = "开始时间";
            this.lblST_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dpST_3
            this.dpST_3.Location = new System.Drawing.Point(786, 6);
            this.dpST_3.Name = "dpST_3";
            this.dpST_3.Size = new System.Drawing.Size(170, 23);
            this.dpST_3.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblED_3
            this.lblED_3.Location = new System.Drawing.Point(6, 62);
            this.lblED_3.Name = "lblED_3";
            this.lblED_3.Size = new System.Drawing.Size(58, 23);
            this.lblED_3.Text = "结束时间";
            this.lblED_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dpED_3
            this.dpED_3.Location = new System.Drawing.Point(70, 62);
            this.dpED_3.Name = "dpED_3";
            this.dpED_3.Size = new System.Drawing.Size(170, 23);
            this.dpED_3.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblValid_3
            this.lblValid_3.Location = new System.Drawing.Point(246, 62);
            this.lblValid_3.Name = "lblValid_3";
            this.lblValid_3.Size = new System.Drawing.Size(58, 23);
            this.lblValid_3.Text = "有效标志";
            this.lblValid_3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbValid_3
            this.cbValid_3.Location = new System.Drawing.Point(310, 62);
            this.cbValid_3.Name = "cbValid_3";
            this.cbValid_3.Size = new System.Drawing.Size(140, 23);
            this.cbValid_3.Items.AddRange(new object[] {
                        "全部",
                        "有效",
                        "无效"});
            this.cbValid_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValid_3.SelectedIndex = 0;
            // btnQueryClearing
            this.btnQueryClearing.Location = new System.Drawing.Point(456, 62);
            this.btnQueryClearing.Name = "btnQueryClearing";
            this.btnQueryClearing.Size = new System.Drawing.Size(80, 28);
            this.btnQueryClearing.Text = "查询";
            this.btnQueryClearing.Click += new System.EventHandler(this.btnQueryClearing_Click);
            // btnCancleClearing
            this.btnCancleClearing.Location = new System.Drawing.Point(542, 62);
            this.btnCancleClearing.Name = "btnCancleClearing";
            this.btnCancleClearing.Size = new System.Drawing.Size(80, 28);
            this.btnCancleClearing.Text = "撤销清算";
            this.btnCancleClearing.Click += new System.EventHandler(this.btnCancleClearing_Click);
            // dgvClearingData
            this.dgvClearingData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvClearingData.Name = "dgvClearingData";
            this.dgvClearingData.AllowUserToAddRows = false;
            this.dgvClearingData.AllowUserToDeleteRows = false;
            this.dgvClearingData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvClearingData.ReadOnly = true;
            this.dgvClearingData.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // tpOthCheck
            this.tpOthCheck.Controls.Add(this.dgvOthCheck);
            this.tpOthCheck.Controls.Add(this.rtbOthCheckResultRecord);
            this.tpOthCheck.Controls.Add(this.pnlOthCheckCond);
            this.tpOthCheck.Name = "tpOthCheck";
            this.tpOthCheck.Text = "异地对账";
            // pnlOthCheckCond
            this.pnlOthCheckCond.Controls.Add(this.lblST_O);
            this.pnlOthCheckCond.Controls.Add(this.dpST_O);
            this.pnlOthCheckCond.Controls.Add(this.lblED_O);
            this.pnlOthCheckCond.Controls.Add(this.dpED_O);
            this.pnlOthCheckCond.Controls.Add(this.uiSymbolButton2);
            this.pnlOthCheckCond.Controls.Add(this.lblClrType_O);
            this.pnlOthCheckCond.Controls.Add(this.cbxClrType_O);
            this.pnlOthCheckCond.Controls.Add(this.lblValid_O);
            this.pnlOthCheckCond.Controls.Add(this.cbxValid_O);
            this.pnlOthCheckCond.Controls.Add(this.uiButton3);
            this.pnlOthCheckCond.Controls.Add(this.uiButton2);
            this.pnlOthCheckCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOthCheckCond.Name = "pnlOthCheckCond";
            this.pnlOthCheckCond.Size = new System.Drawing.Size(1166, 40);
            // lblST_O
            this.lblST_O.Location = new System.Drawing.Point(6, 6);
            this.lblST_O.Name = "lblST_O";
            this.lblST_O.Size = new System.Drawing.Size(58, 23);
            this.lblST_O.Text = "开始时间";
            this.lblST_O.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dpST_O
            this.dpST_O.Location = new System.Drawing.Point(70, 6);
            this.dpST_O.Name = "dpST_O";
            this.dpST_O.Size = new System.Drawing.Size(170, 23);
            this.dpST_O.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblED_O
            this.lblED_O.Location = new System.Drawing.Point(246, 6);
            this.lblED_O.Name = "lblED_O";
            this.lblED_O.Size = new System.Drawing.Size(58, 23);
            this.lblED_O.Text = "结束时间";
            this.lblED_O.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dpED_O
            this.dpED_O.Location = new System.Drawing.Point(310, 6);
            this.dpED_O.Name = "dpED_O";
            this.dpED_O.Size = new System.Drawing.Size(170, 23);
            this.dpED_O.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // uiSymbolButton2
            this.uiSymbolButton2.Location = new System.Drawing.Point(486, 6);
            this.uiSymbolButton2.Name = "uiSymbolButton2";
            this.uiSymbolButton2.Size = new System.Drawing.Size(80, 28);
            this.uiSymbolButton2.Text = "后一天";
            this.uiSymbolButton2.Click += new System.EventHandler(this.uiSymbolButton2_Click);
            // lblClrType_O
            this.lblClrType_O.Location = new System.Drawing.Point(572, 6);
            this.lblClrType_O.Name = "lblClrType_O";
            this.lblClrType_O.Size = new System.Drawing.Size(58, 23);
            this.lblClrType_O.Text = "清算类别";
            this.lblClrType_O.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxClrType_O
            this.cbxClrType_O.Location = new System.Drawing.Point(636, 6);
            this.cbxClrType_O.Name = "cbxClrType_O";
            this.cbxClrType_O.Size = new System.Drawing.Size(140, 23);
            // lblValid_O
            this.lblValid_O.Location = new System.Drawing.Point(782, 6);
            this.lblValid_O.Name = "lblValid_O";
            this.lblValid_O.Size = new System.Drawing.Size(58, 23);
            this.lblValid_O.Text = "有效标志";
            this.lblValid_O.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxValid_O
            this.cbxValid_O.Location = new System.Drawing.Point(846, 6);
            this.cbxValid_O.Name = "cbxValid_O";
            this.cbxValid_O.Size = new System.Drawing.Size(140, 23);
            this.cbxValid_O.Items.AddRange(new object[] {
                        "全部",
                        "有效",
                        "无效"});
            this.cbxValid_O.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxValid_O.SelectedIndex = 0;
            // uiButton3
            this.uiButton3.Location = new System.Drawing.Point(992, 6);
            this.uiButton3.Name = "uiButton3";
            this.uiButton3.Size = new System.Drawing.Size(80, 28);
            this.uiButton3.Text = "查询";
            this.uiButton3.Click += new System.EventHandler(this.uiButton3_Click);
            // uiButton2
            this.uiButton2.Location = new System.Drawing.Point(1078, 6);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.Size = new System.Drawing.Size(80, 28);
            this.uiButton2.Text = "全部对账";
            this.uiButton2.Click += new System.EventHandler(this.uiButton2_Click);
            // rtbOthCheckResultRecord
            this.rtbOthCheckResultRecord.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rtbOthCheckResultRecord.Name = "rtbOthCheckResultRecord";
            this.rtbOthCheckResultRecord.Size = new System.Drawing.Size(1000, 100);
            // dgvOthCheck
            this.dgvOthCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOthCheck.Name = "dgvOthCheck";
            this.dgvOthCheck.AllowUserToAddRows = false;
            this.dgvOthCheck.AllowUserToDeleteRows = false;
            this.dgvOthCheck.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOthCheck.ReadOnly = true;
            this.dgvOthCheck.ContextMenuStrip = this.cmsOthCheck;
            this.dgvOthCheck.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // tpSetlQuery
            this.tpSetlQuery.Controls.Add(this.scSetlQuery);
            this.tpSetlQuery.Controls.Add(this.pnlSetlQueryCond);
            this.tpSetlQuery.Name = "tpSetlQuery";
            this.tpSetlQuery.Text = "结算信息查询";
            // pnlSetlQueryCond
            this.pnlSetlQueryCond.Controls.Add(this.chbg_BusinessType);
            this.pnlSetlQueryCond.Controls.Add(this.Chk_RefdSetlFlag);
            this.pnlSetlQueryCond.Controls.Add(this.lblST_Q);
            this.pnlSetlQueryCond.Controls.Add(this.dt_ST);
            this.pnlSetlQueryCond.Controls.Add(this.lblED_Q);
            this.pnlSetlQueryCond.Controls.Add(this.dt_ET);
            this.pnlSetlQueryCond.Controls.Add(this.lblYllb);
            this.pnlSetlQueryCond.Controls.Add(this.cbxYllb);
            this.pnlSetlQueryCond.Controls.Add(this.lblPageNum);
            this.pnlSetlQueryCond.Controls.Add(this.tb_PageNum);
            this.pnlSetlQueryCond.Controls.Add(this.lblPageSize);
            this.pnlSetlQueryCond.Controls.Add(this.tb_PageSize);
            this.pnlSetlQueryCond.Controls.Add(this.lblPsnNo);
            this.pnlSetlQueryCond.Controls.Add(this.tb_PsnNo);
            this.pnlSetlQueryCond.Controls.Add(this.lblCertno);
            this.pnlSetlQueryCond.Controls.Add(this.tb_Certno);
            this.pnlSetlQueryCond.Controls.Add(this.uiButton6);
            this.pnlSetlQueryCond.Controls.Add(this.uiButton8);
            this.pnlSetlQueryCond.Controls.Add(this.Bdhisyb);
            this.pnlSetlQueryCond.Controls.Add(this.uiButton10);
            this.pnlSetlQueryCond.Controls.Add(this.uiButton9);
            this.pnlSetlQueryCond.Controls.Add(this.uiButton5);
            this.pnlSetlQueryCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSetlQueryCond.Name = "pnlSetlQueryCond";
            this.pnlSetlQueryCond.Size = new System.Drawing.Size(1130, 130);
            // chbg_BusinessType
            this.chbg_BusinessType.Location = new System.Drawing.Point(6, 6);
            this.chbg_BusinessType.Name = "chbg_BusinessType";
            this.chbg_BusinessType.Size = new System.Drawing.Size(388, 50);
            this.chbg_BusinessType.Text = "交易";
            this.chbg_BusinessType.Items.AddRange(new object[] {
                        "5262 按时间段查询",
                        "5267 非税收优惠查询"});
            this.chbg_BusinessType.ValueChanged += new Sunny.UI.CheckBoxGroupValueChangedEventHandler(this.chbg_BusinessType_ValueChanged);
            // Chk_RefdSetlFlag
            this.Chk_RefdSetlFlag.Location = new System.Drawing.Point(400, 6);
            this.Chk_RefdSetlFlag.Name = "Chk_RefdSetlFlag";
            this.Chk_RefdSetlFlag.Size = new System.Drawing.Size(108, 24);
            this.Chk_RefdSetlFlag.Text = "退费结算标志";
            // lblST_Q
            this.lblST_Q.Location = new System.Drawing.Point(514, 6);
            this.lblST_Q.Name = "lblST_Q";
            this.lblST_Q.Size = new System.Drawing.Size(58, 23);
            this.lblST_Q.Text = "开始时间";
            this.lblST_Q.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblST_Q.ForeColor = System.Drawing.Color.Red;
            // dt_ST
            this.dt_ST.Location = new System.Drawing.Point(578, 6);
            this.dt_ST.Name = "dt_ST";
            this.dt_ST.Size = new System.Drawing.Size(170, 23);
            this.dt_ST.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblED_Q
            this.lblED_Q.Location = new System.Drawing.Point(754, 6);
            this.lblED_Q.Name = "lblED_Q";
            this.lblED_Q.Size = new System.Drawing.Size(58, 23);
            this.lblED_Q.Text = "结束时间";
            this.lblED_Q.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblED_Q.ForeColor = System.Drawing.Color.Red;
            // dt_ET
            this.dt_ET.Location = new System.Drawing.Point(818, 6);
            this.dt_ET.Name = "dt_ET";
            this.dt_ET.Size = new System.Drawing.Size(170, 23);
            this.dt_ET.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblYllb
            this.lblYllb.Location = new System.Drawing.Point(6, 62);
            this.lblYllb.Name = "lblYllb";
            this.lblYllb.Size = new System.Drawing.Size(58, 23);
            this.lblYllb.Text = "医疗类别";
            this.lblYllb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxYllb
            this.cbxYllb.Location = new System.Drawing.Point(70, 62);
            this.cbxYllb.Name = "cbxYllb";
            this.cbxYllb.Size = new System.Drawing.Size(140, 23);
            // lblPageNum
            this.lblPageNum.Location = new System.Drawing.Point(216, 62);
            this.lblPageNum.Name = "lblPageNum";
            this.lblPageNum.Size = new System.Drawing.Size(32, 23);
            this.lblPageNum.Text = "页码";
            this.lblPageNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPageNum.ForeColor = System.Drawing.Color.Red;
            // tb_PageNum
            this.tb_PageNum.Location = new System.Drawing.Point(254, 62);
            this.tb_PageNum.Name = "tb_PageNum";
            this.tb_PageNum.Size = new System.Drawing.Size(60, 23);
            this.tb_PageNum.Text = "1";
            // lblPageSize
            this.lblPageSize.Location = new System.Drawing.Point(320, 62);
            this.lblPageSize.Name = "lblPageSize";
            this.lblPageSize.Size = new System.Drawing.Size(58, 23);
            this.lblPageSize.Text = "每页条数";
            this.lblPageSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPageSize.ForeColor = System.Drawing.Color.Red;
            // tb_PageSize
            this.tb_PageSize.Location = new System.Drawing.Point(384, 62);
            this.tb_PageSize.Name = "tb_PageSize";
            this.tb_PageSize.Size = new System.Drawing.Size(60, 23);
            this.tb_PageSize.Text = "100";
            // lblPsnNo
            this.lblPsnNo.Location = new System.Drawing.Point(450, 62);
            this.lblPsnNo.Name = "lblPsnNo";
            this.lblPsnNo.Size = new System.Drawing.Size(58, 23);
            this.lblPsnNo.Text = "人员编号";
            this.lblPsnNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tb_PsnNo
            this.tb_PsnNo.Location = new System.Drawing.Point(514, 62);
            this.tb_PsnNo.Name = "tb_PsnNo";
            this.tb_PsnNo.Size = new System.Drawing.Size(120, 23);
            // lblCertno
            this.lblCertno.Location = new System.Drawing.Point(640, 62);
            this.lblCertno.Name = "lblCertno";
            this.lblCertno.Size = new System.Drawing.Size(58, 23);
            this.lblCertno.Text = "证件号码";
            this.lblCertno.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tb_Certno
            this.tb_Certno.Location = new System.Drawing.Point(704, 62);
            this.tb_Certno.Name = "tb_Certno";
            this.tb_Certno.Size = new System.Drawing.Size(160, 23);
            // uiButton6
            this.uiButton6.Location = new System.Drawing.Point(870, 62);
            this.uiButton6.Name = "uiButton6";
            this.uiButton6.Size = new System.Drawing.Size(80, 28);
            this.uiButton6.Text = "中心查询";
            this.uiButton6.Click += new System.EventHandler(this.uiButton6_Click);
            // uiButton8
            this.uiButton8.Location = new System.Drawing.Point(956, 62);
            this.uiButton8.Name = "uiButton8";
            this.uiButton8.Size = new System.Drawing.Size(80, 28);
            this.uiButton8.Text = "本地查询";
            this.uiButton8.Click += new System.EventHandler(this.uiButton8_Click);
            // Bdhisyb
            this.Bdhisyb.Location = new System.Drawing.Point(1042, 62);
            this.Bdhisyb.Name = "Bdhisyb";
            this.Bdhisyb.Size = new System.Drawing.Size(80, 28);
            this.Bdhisyb.Text = "比对";
            this.Bdhisyb.Click += new System.EventHandler(this.Bdhisyb_Click);
            // uiButton10
            this.uiButton10.Location = new System.Drawing.Point(6, 96);
            this.uiButton10.Name = "uiButton10";
            this.uiButton10.Size = new System.Drawing.Size(83, 28);
            this.uiButton10.Text = "导出Excel";
            this.uiButton10.Click += new System.EventHandler(this.uiButton10_Click);
            // uiButton9
            this.uiButton9.Location = new System.Drawing.Point(95, 96);
            this.uiButton9.Name = "uiButton9";
            this.uiButton9.Size = new System.Drawing.Size(80, 28);
            this.uiButton9.Text = "签到";
            this.uiButton9.Click += new System.EventHandler(this.uiButton9_Click);
            // uiButton5
            this.uiButton5.Location = new System.Drawing.Point(181, 96);
            this.uiButton5.Name = "uiButton5";
            this.uiButton5.Size = new System.Drawing.Size(85, 28);
            this.uiButton5.Text = "uiButton5";
            this.uiButton5.Visible = false;
            this.uiButton5.Click += new System.EventHandler(this.uiButton5_Click);
            // scSetlQuery
            // scSetlQuery.Panel1
            this.scSetlQuery.Panel1.Controls.Add(this.dgv_Query);
            // scSetlQuery.Panel2
            this.scSetlQuery.Panel2.Controls.Add(this.dgv_Query_Page);
            this.scSetlQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scSetlQuery.Name = "scSetlQuery";
            this.scSetlQuery.Size = new System.Drawing.Size(1000, 500);
            this.scSetlQuery.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.scSetlQuery.SplitterDistance = 500;
            // dgv_Query
            this.dgv_Query.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Query.Name = "dgv_Query";
            this.dgv_Query.AllowUserToAddRows = false;
            this.dgv_Query.AllowUserToDeleteRows = false;
            this.dgv_Query.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Query.ReadOnly = true;
            this.dgv_Query.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_Query_CellContentClick);
            // dgv_Query_Page
            this.dgv_Query_Page.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Query_Page.Name = "dgv_Query_Page";
            this.dgv_Query_Page.AllowUserToAddRows = false;
            this.dgv_Query_Page.AllowUserToDeleteRows = false;
            this.dgv_Query_Page.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Query_Page.ReadOnly = true;
            this.dgv_Query_Page.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_Query_Page_CellContentClick);
            // pnlBottom
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(94, 40);
            // btnClose
            this.btnClose.Location = new System.Drawing.Point(6, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 28);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // cmsClearing
            this.cmsClearing.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmHisRecord,
            this.tsmCheckDetail_Single,
            this.tsmCheckDetail_Batch,
            this.tsmAICheck,
            this.tsmHandCheck,
            this.tsmExport,
            this.tsmCompress,
            this.tsmZIPToSDec,
            this.tsmUploadZIP,
            this.tsm3202,
            this.tsmDownload,
            this.tsmUnCompress,
            this.tsmImport});
            this.cmsClearing.Name = "cmsClearing";
            this.cmsClearing.Opening += new System.ComponentModel.CancelEventHandler(this.cmsClearing_Opening);
            // tsmHisRecord
            this.tsmHisRecord.Name = "tsmHisRecord";
            this.tsmHisRecord.Text = "查询HIS结算明细";
            this.tsmHisRecord.Click += new System.EventHandler(this.tsmHisRecord_Click);
            // tsmCheckDetail_Single
            this.tsmCheckDetail_Single.Name = "tsmCheckDetail_Single";
            this.tsmCheckDetail_Single.Text = "明细对账";
            this.tsmCheckDetail_Single.Click += new System.EventHandler(this.tsmCheckDetail_Single_Click);
            // tsmCheckDetail_Batch
            this.tsmCheckDetail_Batch.Name = "tsmCheckDetail_Batch";
            this.tsmCheckDetail_Batch.Text = "批量明细对账";
            this.tsmCheckDetail_Batch.Click += new System.EventHandler(this.tsmCheckDetail_Batch_Click);
            // tsmAICheck
            this.tsmAICheck.Name = "tsmAICheck";
            this.tsmAICheck.Text = "HIS与中心明细比对";
            this.tsmAICheck.Click += new System.EventHandler(this.tsmAICheck_Click);
            // tsmHandCheck
            this.tsmHandCheck.Name = "tsmHandCheck";
            this.tsmHandCheck.Text = "手工对账（日志框报文）";
            this.tsmHandCheck.Click += new System.EventHandler(this.tsmHandCheck_Click);
            // tsmExport
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Text = "导出TXT";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // tsmCompress
            this.tsmCompress.Name = "tsmCompress";
            this.tsmCompress.Text = "TXT压缩为ZIP";
            this.tsmCompress.Click += new System.EventHandler(this.tsmCompress_Click);
            // tsmZIPToSDec
            this.tsmZIPToSDec.Name = "tsmZIPToSDec";
            this.tsmZIPToSDec.Text = "ZIP转为有符号整数";
            this.tsmZIPToSDec.Click += new System.EventHandler(this.tsmZIPToSDec_Click);
            // tsmUploadZIP
            this.tsmUploadZIP.Name = "tsmUploadZIP";
            this.tsmUploadZIP.Text = "【9101】文件上传";
            this.tsmUploadZIP.Click += new System.EventHandler(this.tsmUploadZIP_Click);
            // tsm3202
            this.tsm3202.Name = "tsm3202";
            this.tsm3202.Text = "【3202】明细对账";
            this.tsm3202.Click += new System.EventHandler(this.tsm3202_Click);
            // tsmDownload
            this.tsmDownload.Name = "tsmDownload";
            this.tsmDownload.Text = "【9102】文件下载";
            this.tsmDownload.Click += new System.EventHandler(this.tsmDownload_Click);
            // tsmUnCompress
            this.tsmUnCompress.Name = "tsmUnCompress";
            this.tsmUnCompress.Text = "解压";
            this.tsmUnCompress.Click += new System.EventHandler(this.tsmUnCompress_Click);
            // tsmImport
            this.tsmImport.Name = "tsmImport";
            this.tsmImport.Text = "导入中心明细";
            this.tsmImport.Click += new System.EventHandler(this.tsmImport_Click);
            // cmsHisSettlRec
            this.cmsHisSettlRec.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.cmsHisSettlRec.Name = "cmsHisSettlRec";
            // toolStripMenuItem1
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "查看账户支付金额";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // cmsClearingSum
            this.cmsClearingSum.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmsClearing_2,
            this.tmsClearingBack2});
            this.cmsClearingSum.Name = "cmsClearingSum";
            // tmsClearing_2
            this.tmsClearing_2.Name = "tmsClearing_2";
            this.tmsClearing_2.Text = "清算申请";
            this.tmsClearing_2.Click += new System.EventHandler(this.tmsClearing_2_Click);
            // tmsClearingBack2
            this.tmsClearingBack2.Name = "tmsClearingBack2";
            this.tmsClearingBack2.Text = "清算撤销";
            this.tmsClearingBack2.Click += new System.EventHandler(this.tmsClearingBack2_Click);
            // cmsOthCheck
            this.cmsOthCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOthPlcCheck});
            this.cmsOthCheck.Name = "cmsOthCheck";
            // tsmOthPlcCheck
            this.tsmOthPlcCheck.Name = "tsmOthPlcCheck";
            this.tsmOthPlcCheck.Text = "当前行对账";
            this.tsmOthPlcCheck.Click += new System.EventHandler(this.tsmOthPlcCheck_Click);
            // Clearing
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.tcClearing);
            this.Name = "Clearing";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "对账清算";
            this.cmsOthCheck.ResumeLayout(false);
            this.cmsClearingSum.ResumeLayout(false);
            this.cmsHisSettlRec.ResumeLayout(false);
            this.cmsClearing.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Query_Page)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Query)).EndInit();
            this.scSetlQuery.Panel1.ResumeLayout(false);
            this.scSetlQuery.Panel2.ResumeLayout(false);
            this.scSetlQuery.ResumeLayout(false);
            this.pnlSetlQueryCond.ResumeLayout(false);
            this.pnlSetlQueryCond.PerformLayout();
            this.tpSetlQuery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOthCheck)).EndInit();
            this.pnlOthCheckCond.ResumeLayout(false);
            this.pnlOthCheckCond.PerformLayout();
            this.tpOthCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvClearingData)).EndInit();
            this.pnlClearingRecCond.ResumeLayout(false);
            this.pnlClearingRecCond.PerformLayout();
            this.tpClearingRec.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvClearingSum)).EndInit();
            this.pnlClearingCond.ResumeLayout(false);
            this.pnlClearingCond.PerformLayout();
            this.tpClearing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCenterSettlRec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHisSettlRec)).EndInit();
            this.scCheckDetail.Panel1.ResumeLayout(false);
            this.scCheckDetail.Panel2.ResumeLayout(false);
            this.scCheckDetail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlSummary)).EndInit();
            this.scCheck.Panel1.ResumeLayout(false);
            this.scCheck.Panel2.ResumeLayout(false);
            this.scCheck.ResumeLayout(false);
            this.gbConditionSet.ResumeLayout(false);
            this.gbConditionSet.PerformLayout();
            this.tpCheck.ResumeLayout(false);
            this.tcClearing.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tcClearing;
        private System.Windows.Forms.TabPage tpCheck;
        private System.Windows.Forms.GroupBox gbConditionSet;
        private System.Windows.Forms.Label lblInterface;
        private Sunny.UI.UIComboBox cbxInterface;
        private System.Windows.Forms.Label lblST;
        private Sunny.UI.UIDatetimePicker dpST;
        private System.Windows.Forms.Label lblED;
        private Sunny.UI.UIDatetimePicker dpED;
        private System.Windows.Forms.Button btnReduceOndDay;
        private System.Windows.Forms.Button btnAddOneDay;
        private System.Windows.Forms.Label lblInsuType;
        private System.Windows.Forms.ComboBox cbxInsuType;
        private System.Windows.Forms.Label lblClrType;
        private System.Windows.Forms.ComboBox cbxClrType;
        private System.Windows.Forms.Label lblSettlOption;
        private System.Windows.Forms.TextBox tbSettlOption;
        private System.Windows.Forms.Label lblValid;
        private System.Windows.Forms.ComboBox cbxValid;
        private Sunny.UI.UICheckBoxGroup cbgGroupSet;
        private System.Windows.Forms.Label lblTmp;
        private System.Windows.Forms.TextBox tbTmp;
        private System.Windows.Forms.Button Btn_Query;
        private System.Windows.Forms.Button btnBatchCheck;
        private System.Windows.Forms.RichTextBox rtbCheckDetailLog;
        private System.Windows.Forms.SplitContainer scCheck;
        private System.Windows.Forms.DataGridView dgvSettlSummary;
        private System.Windows.Forms.SplitContainer scCheckDetail;
        private Sunny.UI.UIDataGridView dgvHisSettlRec;
        private Sunny.UI.UIDataGridView dgvCenterSettlRec;
        private System.Windows.Forms.TabPage tpClearing;
        private System.Windows.Forms.Panel pnlClearingCond;
        private Sunny.UI.UIRadioButtonGroup rg_ClearType;
        private System.Windows.Forms.Label lblInterface_2;
        private Sunny.UI.UIComboBox cbInterface_2;
        private System.Windows.Forms.Label lblST_2;
        private Sunny.UI.UIDatetimePicker dpST_2;
        private System.Windows.Forms.Label lblED_2;
        private Sunny.UI.UIDatetimePicker dpED_2;
        private System.Windows.Forms.Button btnReduceMonth;
        private System.Windows.Forms.Button btnAddMonth;
        private System.Windows.Forms.Label lblInsutype_2;
        private System.Windows.Forms.ComboBox cbInsutype_2;
        private System.Windows.Forms.Label lblClrType_2;
        private System.Windows.Forms.ComboBox cbClrType_2;
        private System.Windows.Forms.Label lblClrWay_2;
        private System.Windows.Forms.ComboBox cbClrWay_2;
        private System.Windows.Forms.Label lblSettlOption_2;
        private System.Windows.Forms.TextBox tbSettlOption_2;
        private System.Windows.Forms.Label lblValid_2;
        private System.Windows.Forms.ComboBox cbValid_2;
        private System.Windows.Forms.Label lblInsuPlc;
        private System.Windows.Forms.TextBox tbInsuPlc;
        private System.Windows.Forms.Button btnQueryClrSum;
        private System.Windows.Forms.Button btnPatchClr;
        private System.Windows.Forms.DataGridView dgvClearingSum;
        private System.Windows.Forms.TabPage tpClearingRec;
        private System.Windows.Forms.Panel pnlClearingRecCond;
        private Sunny.UI.UIRadioButtonGroup rg_querType;
        private System.Windows.Forms.Label lblInterface_3;
        private Sunny.UI.UIComboBox cbInterface_3;
        private Sunny.UI.UIRadioButtonGroup rbgTimeWay;
        private System.Windows.Forms.Label lblST_3;
        private Sunny.UI.UIDatetimePicker dpST_3;
        private System.Windows.Forms.Label lblED_3;
        private Sunny.UI.UIDatetimePicker dpED_3;
        private System.Windows.Forms.Label lblValid_3;
        private System.Windows.Forms.ComboBox cbValid_3;
        private System.Windows.Forms.Button btnQueryClearing;
        private System.Windows.Forms.Button btnCancleClearing;
        private System.Windows.Forms.DataGridView dgvClearingData;
        private System.Windows.Forms.TabPage tpOthCheck;
        private System.Windows.Forms.Panel pnlOthCheckCond;
        private System.Windows.Forms.Label lblST_O;
        private Sunny.UI.UIDatetimePicker dpST_O;
        private System.Windows.Forms.Label lblED_O;
        private Sunny.UI.UIDatetimePicker dpED_O;
        private System.Windows.Forms.Button uiSymbolButton2;
        private System.Windows.Forms.Label lblClrType_O;
        private System.Windows.Forms.ComboBox cbxClrType_O;
        private System.Windows.Forms.Label lblValid_O;
        private System.Windows.Forms.ComboBox cbxValid_O;
        private System.Windows.Forms.Button uiButton3;
        private System.Windows.Forms.Button uiButton2;
        private System.Windows.Forms.RichTextBox rtbOthCheckResultRecord;
        private System.Windows.Forms.DataGridView dgvOthCheck;
        private System.Windows.Forms.TabPage tpSetlQuery;
        private System.Windows.Forms.Panel pnlSetlQueryCond;
        private Sunny.UI.UICheckBoxGroup chbg_BusinessType;
        private System.Windows.Forms.CheckBox Chk_RefdSetlFlag;
        private System.Windows.Forms.Label lblST_Q;
        private Sunny.UI.UIDatetimePicker dt_ST;
        private System.Windows.Forms.Label lblED_Q;
        private Sunny.UI.UIDatetimePicker dt_ET;
        private System.Windows.Forms.Label lblYllb;
        private System.Windows.Forms.ComboBox cbxYllb;
        private System.Windows.Forms.Label lblPageNum;
        private System.Windows.Forms.TextBox tb_PageNum;
        private System.Windows.Forms.Label lblPageSize;
        private System.Windows.Forms.TextBox tb_PageSize;
        private System.Windows.Forms.Label lblPsnNo;
        private System.Windows.Forms.TextBox tb_PsnNo;
        private System.Windows.Forms.Label lblCertno;
        private System.Windows.Forms.TextBox tb_Certno;
        private System.Windows.Forms.Button uiButton6;
        private System.Windows.Forms.Button uiButton8;
        private System.Windows.Forms.Button Bdhisyb;
        private System.Windows.Forms.Button uiButton10;
        private System.Windows.Forms.Button uiButton9;
        private System.Windows.Forms.Button uiButton5;
        private System.Windows.Forms.SplitContainer scSetlQuery;
        private Sunny.UI.UIDataGridView dgv_Query;
        private Sunny.UI.UIDataGridView dgv_Query_Page;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ContextMenuStrip cmsClearing;
        private System.Windows.Forms.ToolStripMenuItem tsmHisRecord;
        private System.Windows.Forms.ToolStripMenuItem tsmCheckDetail_Single;
        private System.Windows.Forms.ToolStripMenuItem tsmCheckDetail_Batch;
        private System.Windows.Forms.ToolStripMenuItem tsmAICheck;
        private System.Windows.Forms.ToolStripMenuItem tsmHandCheck;
        private System.Windows.Forms.ToolStripMenuItem tsmExport;
        private System.Windows.Forms.ToolStripMenuItem tsmCompress;
        private System.Windows.Forms.ToolStripMenuItem tsmZIPToSDec;
        private System.Windows.Forms.ToolStripMenuItem tsmUploadZIP;
        private System.Windows.Forms.ToolStripMenuItem tsm3202;
        private System.Windows.Forms.ToolStripMenuItem tsmDownload;
        private System.Windows.Forms.ToolStripMenuItem tsmUnCompress;
        private System.Windows.Forms.ToolStripMenuItem tsmImport;
        private System.Windows.Forms.ContextMenuStrip cmsHisSettlRec;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip cmsClearingSum;
        private System.Windows.Forms.ToolStripMenuItem tmsClearing_2;
        private System.Windows.Forms.ToolStripMenuItem tmsClearingBack2;
        private System.Windows.Forms.ContextMenuStrip cmsOthCheck;
        private System.Windows.Forms.ToolStripMenuItem tsmOthPlcCheck;
    }
}
