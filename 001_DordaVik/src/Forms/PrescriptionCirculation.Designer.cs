namespace DordaVik.Forms
{
    partial class PrescriptionCirculation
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
            this.tcPrescription = new System.Windows.Forms.TabControl();
            this.tpHIS = new System.Windows.Forms.TabPage();
            this.pnlHISCond = new System.Windows.Forms.Panel();
            this.lbldtST = new System.Windows.Forms.Label();
            this.dtST = new Sunny.UI.UIDatetimePicker();
            this.lbldtED = new System.Windows.Forms.Label();
            this.dtED = new Sunny.UI.UIDatetimePicker();
            this.lblDocInfo = new System.Windows.Forms.Label();
            this.cbx_DocInfo = new System.Windows.Forms.ComboBox();
            this.btn_HISRegQuery = new System.Windows.Forms.Button();
            this.btn_PresUpload = new System.Windows.Forms.Button();
            this.btn_CancelInsuReg = new System.Windows.Forms.Button();
            this.scHIS = new System.Windows.Forms.SplitContainer();
            this.dgv_HISRegInfo = new System.Windows.Forms.DataGridView();
            this.dgv_PrescriptionInfo = new System.Windows.Forms.DataGridView();
            this.tpUpload = new System.Windows.Forms.TabPage();
            this.pnlUploadCond = new System.Windows.Forms.Panel();
            this.lbldt_St = new System.Windows.Forms.Label();
            this.dt_St = new Sunny.UI.UIDatetimePicker();
            this.lbldt_Et = new System.Windows.Forms.Label();
            this.dt_Et = new Sunny.UI.UIDatetimePicker();
            this.btn_UploadQuery = new System.Windows.Forms.Button();
            this.dgv_Master = new System.Windows.Forms.DataGridView();
            this.tpProcess = new System.Windows.Forms.TabPage();
            this.pnlProcessCond = new System.Windows.Forms.Panel();
            this.lbldt_ST_Process = new System.Windows.Forms.Label();
            this.dt_ST_Process = new Sunny.UI.UIDatetimePicker();
            this.lbldt_ET_Process = new System.Windows.Forms.Label();
            this.dt_ET_Process = new Sunny.UI.UIDatetimePicker();
            this.btn_ProcessQuery = new System.Windows.Forms.Button();
            this.btn_PresAuditQuery = new System.Windows.Forms.Button();
            this.scProcess = new System.Windows.Forms.SplitContainer();
            this.dgv_PresUploadInfo = new System.Windows.Forms.DataGridView();
            this.dgv_PresAuditResults = new System.Windows.Forms.DataGridView();
            this.tpPreCheck = new System.Windows.Forms.TabPage();
            this.pnlPreCheckCond = new System.Windows.Forms.Panel();
            this.rg_type = new Sunny.UI.UIRadioButtonGroup();
            this.lbldt_ST_PPC = new System.Windows.Forms.Label();
            this.dt_ST_PPC = new Sunny.UI.UIDatetimePicker();
            this.lbldt_ET_PPC = new System.Windows.Forms.Label();
            this.dt_ET_PPC = new Sunny.UI.UIDatetimePicker();
            this.lblCertNo = new System.Windows.Forms.Label();
            this.tb_CertNo = new System.Windows.Forms.TextBox();
            this.btn_InsuQuery = new System.Windows.Forms.Button();
            this.btn_PreCheckQuery = new System.Windows.Forms.Button();
            this.scPreCheck = new System.Windows.Forms.SplitContainer();
            this.dgv_PresPreChekInfo = new System.Windows.Forms.DataGridView();
            this.tcPresInfo = new System.Windows.Forms.TabControl();
            this.tpMain = new System.Windows.Forms.TabPage();
            this.dgv_Main_tb = new System.Windows.Forms.DataGridView();
            this.tpDetlList = new System.Windows.Forms.TabPage();
            this.dgv_DetlList_tb = new System.Windows.Forms.DataGridView();
            this.tpOtpinfo = new System.Windows.Forms.TabPage();
            this.dgv_Otpinfo_tb = new System.Windows.Forms.DataGridView();
            this.tpDiseList = new System.Windows.Forms.TabPage();
            this.dgv_DiseList_tb = new System.Windows.Forms.DataGridView();
            this.tcPrescription.SuspendLayout();
            this.tpHIS.SuspendLayout();
            this.pnlHISCond.SuspendLayout();
            this.scHIS.Panel1.SuspendLayout();
            this.scHIS.Panel2.SuspendLayout();
            this.scHIS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_HISRegInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PrescriptionInfo)).BeginInit();
            this.tpUpload.SuspendLayout();
            this.pnlUploadCond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Master)).BeginInit();
            this.tpProcess.SuspendLayout();
            this.pnlProcessCond.SuspendLayout();
            this.scProcess.Panel1.SuspendLayout();
            this.scProcess.Panel2.SuspendLayout();
            this.scProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PresUploadInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PresAuditResults)).BeginInit();
            this.tpPreCheck.SuspendLayout();
            this.pnlPreCheckCond.SuspendLayout();
            this.scPreCheck.Panel1.SuspendLayout();
            this.scPreCheck.Panel2.SuspendLayout();
            this.scPreCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PresPreChekInfo)).BeginInit();
            this.tcPresInfo.SuspendLayout();
            this.tpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Main_tb)).BeginInit();
            this.tpDetlList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DetlList_tb)).BeginInit();
            this.tpOtpinfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Otpinfo_tb)).BeginInit();
            this.tpDiseList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DiseList_tb)).BeginInit();
            this.SuspendLayout();
            // tcPrescription
            this.tcPrescription.Controls.Add(this.tpHIS);
            this.tcPrescription.Controls.Add(this.tpUpload);
            this.tcPrescription.Controls.Add(this.tpProcess);
            this.tcPrescription.Controls.Add(this.tpPreCheck);
            this.tcPrescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPrescription.Name = "tcPrescription";
            // tpHIS
            this.tpHIS.Controls.Add(this.scHIS);
            this.tpHIS.Controls.Add(this.pnlHISCond);
            this.tpHIS.Name = "tpHIS";
            this.tpHIS.Text = "HIS挂号及处方";
            // pnlHISCond
            this.pnlHISCond.Controls.Add(this.lbldtST);
            this.pnlHISCond.Controls.Add(this.dtST);
            this.pnlHISCond.Controls.Add(this.lbldtED);
            this.pnlHISCond.Controls.Add(this.dtED);
            this.pnlHISCond.Controls.Add(this.lblDocInfo);
            this.pnlHISCond.Controls.Add(this.cbx_DocInfo);
            this.pnlHISCond.Controls.Add(this.btn_HISRegQuery);
            this.pnlHISCond.Controls.Add(this.btn_PresUpload);
            this.pnlHISCond.Controls.Add(this.btn_CancelInsuReg);
            this.pnlHISCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHISCond.Name = "pnlHISCond";
            this.pnlHISCond.Size = new System.Drawing.Size(1040, 35);
            // lbldtST
            this.lbldtST.Location = new System.Drawing.Point(6, 6);
            this.lbldtST.Name = "lbldtST";
            this.lbldtST.Size = new System.Drawing.Size(58, 23);
            this.lbldtST.Text = "开始时间";
            this.lbldtST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dtST
            this.dtST.Location = new System.Drawing.Point(70, 6);
            this.dtST.Name = "dtST";
            this.dtST.Size = new System.Drawing.Size(170, 23);
            this.dtST.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lbldtED
            this.lbldtED.Location = new System.Drawing.Point(246, 6);
            this.lbldtED.Name = "lbldtED";
            this.lbldtED.Size = new System.Drawing.Size(58, 23);
            this.lbldtED.Text = "结束时间";
            this.lbldtED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dtED
            this.dtED.Location = new System.Drawing.Point(310, 6);
            this.dtED.Name = "dtED";
            this.dtED.Size = new System.Drawing.Size(170, 23);
            this.dtED.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblDocInfo
            this.lblDocInfo.Location = new System.Drawing.Point(486, 6);
            this.lblDocInfo.Name = "lblDocInfo";
            this.lblDocInfo.Size = new System.Drawing.Size(32, 23);
            this.lblDocInfo.Text = "医生";
            this.lblDocInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbx_DocInfo
            this.cbx_DocInfo.Location = new System.Drawing.Point(524, 6);
            this.cbx_DocInfo.Name = "cbx_DocInfo";
            this.cbx_DocInfo.Size = new System.Drawing.Size(160, 23);
            // btn_HISRegQuery
            this.btn_HISRegQuery.Location = new System.Drawing.Point(690, 4);
            this.btn_HISRegQuery.Name = "btn_HISRegQuery";
            this.btn_HISRegQuery.Size = new System.Drawing.Size(80, 28);
            this.btn_HISRegQuery.Text = "查询";
            this.btn_HISRegQuery.Click += new System.EventHandler(this.btn_HISRegQuery_Click);
            // btn_PresUpload
            this.btn_PresUpload.Location = new System.Drawing.Point(776, 4);
            this.btn_PresUpload.Name = "btn_PresUpload";
            this.btn_PresUpload.Size = new System.Drawing.Size(130, 28);
            this.btn_PresUpload.Text = "电子处方上传";
            this.btn_PresUpload.Click += new System.EventHandler(this.btn_PresUpload_Click);
            // btn_CancelInsuReg
            this.btn_CancelInsuReg.Location = new System.Drawing.Point(912, 4);
            this.btn_CancelInsuReg.Name = "btn_CancelInsuReg";
            this.btn_CancelInsuReg.Size = new System.Drawing.Size(120, 28);
            this.btn_CancelInsuReg.Text = "撤销医保挂号";
            this.btn_CancelInsuReg.Click += new System.EventHandler(this.btn_CancelInsuReg_Click);
            // scHIS
            // scHIS.Panel1
            this.scHIS.Panel1.Controls.Add(this.dgv_HISRegInfo);
            // scHIS.Panel2
            this.scHIS.Panel2.Controls.Add(this.dgv_PrescriptionInfo);
            this.scHIS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scHIS.Name = "scHIS";
            this.scHIS.Size = new System.Drawing.Size(1000, 500);
            this.scHIS.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scHIS.SplitterDistance = 250;
            // dgv_HISRegInfo
            this.dgv_HISRegInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_HISRegInfo.Name = "dgv_HISRegInfo";
            this.dgv_HISRegInfo.AllowUserToAddRows = false;
            this.dgv_HISRegInfo.AllowUserToDeleteRows = false;
            this.dgv_HISRegInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_HISRegInfo.ReadOnly = true;
            this.dgv_HISRegInfo.SelectionChanged += new System.EventHandler(this.dgv_HISRegInfo_SelectionChanged);
            // dgv_PrescriptionInfo
            this.dgv_PrescriptionInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_PrescriptionInfo.Name = "dgv_PrescriptionInfo";
            this.dgv_PrescriptionInfo.AllowUserToAddRows = false;
            this.dgv_PrescriptionInfo.AllowUserToDeleteRows = false;
            this.dgv_PrescriptionInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_PrescriptionInfo.ReadOnly = true;
            this.dgv_PrescriptionInfo.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_PrescriptionInfo_CellContentClick);
            // tpUpload
            this.tpUpload.Controls.Add(this.dgv_Master);
            this.tpUpload.Controls.Add(this.pnlUploadCond);
            this.tpUpload.Name = "tpUpload";
            this.tpUpload.Text = "处方上传记录";
            // pnlUploadCond
            this.pnlUploadCond.Controls.Add(this.lbldt_St);
            this.pnlUploadCond.Controls.Add(this.dt_St);
            this.pnlUploadCond.Controls.Add(this.lbldt_Et);
            this.pnlUploadCond.Controls.Add(this.dt_Et);
            this.pnlUploadCond.Controls.Add(this.btn_UploadQuery);
            this.pnlUploadCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUploadCond.Name = "pnlUploadCond";
            this.pnlUploadCond.Size = new System.Drawing.Size(578, 35);
            // lbldt_St
            this.lbldt_St.Location = new System.Drawing.Point(6, 6);
            this.lbldt_St.Name = "lbldt_St";
            this.lbldt_St.Size = new System.Drawing.Size(58, 23);
            this.lbldt_St.Text = "开始时间";
            this.lbldt_St.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dt_St
            this.dt_St.Location = new System.Drawing.Point(70, 6);
            this.dt_St.Name = "dt_St";
            this.dt_St.Size = new System.Drawing.Size(170, 23);
            this.dt_St.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lbldt_Et
            this.lbldt_Et.Location = new System.Drawing.Point(246, 6);
            this.lbldt_Et.Name = "lbldt_Et";
            this.lbldt_Et.Size = new System.Drawing.Size(58, 23);
            this.lbldt_Et.Text = "结束时间";
            this.lbldt_Et.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dt_Et
            this.dt_Et.Location = new System.Drawing.Point(310, 6);
            this.dt_Et.Name = "dt_Et";
            this.dt_Et.Size = new System.Drawing.Size(170, 23);
            this.dt_Et.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // btn_UploadQuery
            this.btn_UploadQuery.Location = new System.Drawing.Point(486, 4);
            this.btn_UploadQuery.Name = "btn_UploadQuery";
            this.btn_UploadQuery.Size = new System.Drawing.Size(80, 28);
            this.btn_UploadQuery.Text = "查询";
            this.btn_UploadQuery.Click += new System.EventHandler(this.btn_UploadQuery_Click);
            // dgv_Master
            this.dgv_Master.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Master.Name = "dgv_Master";
            this.dgv_Master.AllowUserToAddRows = false;
            this.dgv_Master.AllowUserToDeleteRows = false;
            this.dgv_Master.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Master.ReadOnly = true;
            // tpProcess
            this.tpProcess.Controls.Add(this.scProcess);
            this.tpProcess.Controls.Add(this.pnlProcessCond);
            this.tpProcess.Name = "tpProcess";
            this.tpProcess.Text = "处方流转及审核";
            // pnlProcessCond
            this.pnlProcessCond.Controls.Add(this.lbldt_ST_Process);
            this.pnlProcessCond.Controls.Add(this.dt_ST_Process);
            this.pnlProcessCond.Controls.Add(this.lbldt_ET_Process);
            this.pnlProcessCond.Controls.Add(this.dt_ET_Process);
            this.pnlProcessCond.Controls.Add(this.btn_ProcessQuery);
            this.pnlProcessCond.Controls.Add(this.btn_PresAuditQuery);
            this.pnlProcessCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProcessCond.Name = "pnlProcessCond";
            this.pnlProcessCond.Size = new System.Drawing.Size(760, 35);
            // lbldt_ST_Process
            this.lbldt_ST_Process.Location = new System.Drawing.Point(6, 6);
            this.lbldt_ST_Process.Name = "lbldt_ST_Process";
            this.lbldt_ST_Process.Size = new System.Drawing.Size(58, 23);
            this.lbldt_ST_Process.Text = "开始时间";
            this.lbldt_ST_Process.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dt_ST_Process
            this.dt_ST_Process.Location = new System.Drawing.Point(70, 6);
            this.dt_ST_Process.Name = "dt_ST_Process";
            this.dt_ST_Process.Size = new System.Drawing.Size(170, 23);
            this.dt_ST_Process.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lbldt_ET_Process
            this.lbldt_ET_Process.Location = new System.Drawing.Point(246, 6);
            this.lbldt_ET_Process.Name = "lbldt_ET_Process";
            this.lbldt_ET_Process.Size = new System.Drawing.Size(58, 23);
            this.lbldt_ET_Process.Text = "结束时间";
            this.lbldt_ET_Process.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dt_ET_Process
            this.dt_ET_Process.Location = new System.Drawing.Point(310, 6);
            this.dt_ET_Process.Name = "dt_ET_Process";
            this.dt_ET_Process.Size = new System.Drawing.Size(170, 23);
            this.dt_ET_Process.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // btn_ProcessQuery
            this.btn_ProcessQuery.Location = new System.Drawing.Point(486, 4);
            this.btn_ProcessQuery.Name = "btn_ProcessQuery";
            this.btn_ProcessQuery.Size = new System.Drawing.Size(80, 28);
            this.btn_ProcessQuery.Text = "查询";
            this.btn_ProcessQuery.Click += new System.EventHandler(this.btn_ProcessQuery_Click);
            // btn_PresAuditQuery
            this.btn_PresAuditQuery.Location = new System.Drawing.Point(572, 4);
            this.btn_PresAuditQuery.Name = "btn_PresAuditQuery";
            this.btn_PresAuditQuery.Size = new System.Drawing.Size(180, 28);
            this.btn_PresAuditQuery.Text = "审核结果查询【7106】";
            this.btn_PresAuditQuery.Click += new System.EventHandler(this.btn_PresAuditQuery_Click);
            // scProcess
            // scProcess.Panel1
            this.scProcess.Panel1.Controls.Add(this.dgv_PresUploadInfo);
            // scProcess.Panel2
            this.scProcess.Panel2.Controls.Add(this.dgv_PresAuditResults);
            this.scProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scProcess.Name = "scProcess";
            this.scProcess.Size = new System.Drawing.Size(1000, 500);
            this.scProcess.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scProcess.SplitterDistance = 250;
            // dgv_PresUploadInfo
            this.dgv_PresUploadInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_PresUploadInfo.Name = "dgv_PresUploadInfo";
            this.dgv_PresUploadInfo.AllowUserToAddRows = false;
            this.dgv_PresUploadInfo.AllowUserToDeleteRows = false;
            this.dgv_PresUploadInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_PresUploadInfo.ReadOnly = true;
            // dgv_PresAuditResults
            this.dgv_PresAuditResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_PresAuditResults.Name = "dgv_PresAuditResults";
            this.dgv_PresAuditResults.AllowUserToAddRows = false;
            this.dgv_PresAuditResults.AllowUserToDeleteRows = false;
            this.dgv_PresAuditResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_PresAuditResults.ReadOnly = true;
            // tpPreCheck
            this.tpPreCheck.Controls.Add(this.scPreCheck);
            this.tpPreCheck.Controls.Add(this.pnlPreCheckCond);
            this.tpPreCheck.Name = "tpPreCheck";
            this.tpPreCheck.Text = "电子处方查询";
            // pnlPreCheckCond
            this.pnlPreCheckCond.Controls.Add(this.rg_type);
            this.pnlPreCheckCond.Controls.Add(this.lbldt_ST_PPC);
            this.pnlPreCheckCond.Controls.Add(this.dt_ST_PPC);
            this.pnlPreCheckCond.Controls.Add(this.lbldt_ET_PPC);
            this.pnlPreCheckCond.Controls.Add(this.dt_ET_PPC);
            this.pnlPreCheckCond.Controls.Add(this.lblCertNo);
            this.pnlPreCheckCond.Controls.Add(this.tb_CertNo);
            this.pnlPreCheckCond.Controls.Add(this.btn_InsuQuery);
            this.pnlPreCheckCond.Controls.Add(this.btn_PreCheckQuery);
            this.pnlPreCheckCond.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPreCheckCond.Name = "pnlPreCheckCond";
            this.pnlPreCheckCond.Size = new System.Drawing.Size(1138, 62);
            // rg_type
            this.rg_type.Location = new System.Drawing.Point(6, 6);
            this.rg_type.Name = "rg_type";
            this.rg_type.Size = new System.Drawing.Size(228, 50);
            this.rg_type.Text = "查询方式";
            this.rg_type.Items.AddRange(new object[] {
                        "按时间",
                        "按证件号码"});
            // lbldt_ST_PPC
            this.lbldt_ST_PPC.Location = new System.Drawing.Point(240, 6);
            this.lbldt_ST_PPC.Name = "lbldt_ST_PPC";
            this.lbldt_ST_PPC.Size = new System.Drawing.Size(58, 23);
            this.lbldt_ST_PPC.Text = "开始时间";
            this.lbldt_ST_PPC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dt_ST_PPC
            this.dt_ST_PPC.Location = new System.Drawing.Point(304, 6);
            this.dt_ST_PPC.Name = "dt_ST_PPC";
            this.dt_ST_PPC.Size = new System.Drawing.Size(170, 23);
            this.dt_ST_PPC.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lbldt_ET_PPC
            this.lbldt_ET_PPC.Location = new System.Drawing.Point(480, 6);
            this.lbldt_ET_PPC.Name = "lbldt_ET_PPC";
            this.lbldt_ET_PPC.Size = new System.Drawing.Size(58, 23);
            this.lbldt_ET_PPC.Text = "结束时间";
            this.lbldt_ET_PPC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // dt_ET_PPC
            this.dt_ET_PPC.Location = new System.Drawing.Point(544, 6);
            this.dt_ET_PPC.Name = "dt_ET_PPC";
            this.dt_ET_PPC.Size = new System.Drawing.Size(170, 23);
            this.dt_ET_PPC.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // lblCertNo
            this.lblCertNo.Location = new System.Drawing.Point(720, 6);
            this.lblCertNo.Name = "lblCertNo";
            this.lblCertNo.Size = new System.Drawing.Size(58, 23);
            this.lblCertNo.Text = "证件号码";
            this.lblCertNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tb_CertNo
            this.tb_CertNo.Location = new System.Drawing.Point(784, 6);
            this.tb_CertNo.Name = "tb_CertNo";
            this.tb_CertNo.Size = new System.Drawing.Size(160, 23);
            // btn_InsuQuery
            this.btn_InsuQuery.Location = new System.Drawing.Point(950, 6);
            this.btn_InsuQuery.Name = "btn_InsuQuery";
            this.btn_InsuQuery.Size = new System.Drawing.Size(180, 28);
            this.btn_InsuQuery.Text = "电子处方信息查询【7105】";
            this.btn_InsuQuery.Click += new System.EventHandler(this.btn_InsuQuery_Click);
            // btn_PreCheckQuery
            this.btn_PreCheckQuery.Location = new System.Drawing.Point(784, 32);
            this.btn_PreCheckQuery.Name = "btn_PreCheckQuery";
            this.btn_PreCheckQuery.Size = new System.Drawing.Size(160, 26);
            this.btn_PreCheckQuery.Text = "查询预核验信息";
            this.btn_PreCheckQuery.Click += new System.EventHandler(this.btn_PreCheckQuery_Click);
            // scPreCheck
            // scPreCheck.Panel1
            this.scPreCheck.Panel1.Controls.Add(this.dgv_PresPreChekInfo);
            // scPreCheck.Panel2
            this.scPreCheck.Panel2.Controls.Add(this.tcPresInfo);
            this.scPreCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scPreCheck.Name = "scPreCheck";
            this.scPreCheck.Size = new System.Drawing.Size(1000, 500);
            this.scPreCheck.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scPreCheck.SplitterDistance = 250;
            // dgv_PresPreChekInfo
            this.dgv_PresPreChekInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_PresPreChekInfo.Name = "dgv_PresPreChekInfo";
            this.dgv_PresPreChekInfo.AllowUserToAddRows = false;
            this.dgv_PresPreChekInfo.AllowUserToDeleteRows = false;
            this.dgv_PresPreChekInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_PresPreChekInfo.ReadOnly = true;
            // tcPresInfo
            this.tcPresInfo.Controls.Add(this.tpMain);
            this.tcPresInfo.Controls.Add(this.tpDetlList);
            this.tcPresInfo.Controls.Add(this.tpOtpinfo);
            this.tcPresInfo.Controls.Add(this.tpDiseList);
            this.tcPresInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPresInfo.Name = "tcPresInfo";
            // tpMain
            this.tpMain.Controls.Add(this.dgv_Main_tb);
            this.tpMain.Name = "tpMain";
            this.tpMain.Text = "处方信息";
            // dgv_Main_tb
            this.dgv_Main_tb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Main_tb.Name = "dgv_Main_tb";
            this.dgv_Main_tb.AllowUserToAddRows = false;
            this.dgv_Main_tb.AllowUserToDeleteRows = false;
            this.dgv_Main_tb.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Main_tb.ReadOnly = true;
            // tpDetlList
            this.tpDetlList.Controls.Add(this.dgv_DetlList_tb);
            this.tpDetlList.Name = "tpDetlList";
            this.tpDetlList.Text = "处方明细";
            // dgv_DetlList_tb
            this.dgv_DetlList_tb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_DetlList_tb.Name = "dgv_DetlList_tb";
            this.dgv_DetlList_tb.AllowUserToAddRows = false;
            this.dgv_DetlList_tb.AllowUserToDeleteRows = false;
            this.dgv_DetlList_tb.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_DetlList_tb.ReadOnly = true;
            // tpOtpinfo
            this.tpOtpinfo.Controls.Add(this.dgv_Otpinfo_tb);
            this.tpOtpinfo.Name = "tpOtpinfo";
            this.tpOtpinfo.Text = "就诊信息";
            // dgv_Otpinfo_tb
            this.dgv_Otpinfo_tb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Otpinfo_tb.Name = "dgv_Otpinfo_tb";
            this.dgv_Otpinfo_tb.AllowUserToAddRows = false;
            this.dgv_Otpinfo_tb.AllowUserToDeleteRows = false;
            this.dgv_Otpinfo_tb.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Otpinfo_tb.ReadOnly = true;
            // tpDiseList
            this.tpDiseList.Controls.Add(this.dgv_DiseList_tb);
            this.tpDiseList.Name = "tpDiseList";
            this.tpDiseList.Text = "诊断信息";
            // dgv_DiseList_tb
            this.dgv_DiseList_tb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_DiseList_tb.Name = "dgv_DiseList_tb";
            this.dgv_DiseList_tb.AllowUserToAddRows = false;
            this.dgv_DiseList_tb.AllowUserToDeleteRows = false;
            this.dgv_DiseList_tb.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_DiseList_tb.ReadOnly = true;
            // PrescriptionCirculation
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.tcPrescription);
            this.Name = "PrescriptionCirculation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "电子处方流转";
            this.Shown += new System.EventHandler(this.PrescriptionCirculation_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DiseList_tb)).EndInit();
            this.tpDiseList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Otpinfo_tb)).EndInit();
            this.tpOtpinfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DetlList_tb)).EndInit();
            this.tpDetlList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Main_tb)).EndInit();
            this.tpMain.ResumeLayout(false);
            this.tcPresInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PresPreChekInfo)).EndInit();
            this.scPreCheck.Panel1.ResumeLayout(false);
            this.scPreCheck.Panel2.ResumeLayout(false);
            this.scPreCheck.ResumeLayout(false);
            this.pnlPreCheckCond.ResumeLayout(false);
            this.pnlPreCheckCond.PerformLayout();
            this.tpPreCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PresAuditResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PresUploadInfo)).EndInit();
            this.scProcess.Panel1.ResumeLayout(false);
            this.scProcess.Panel2.ResumeLayout(false);
            this.scProcess.ResumeLayout(false);
            this.pnlProcessCond.ResumeLayout(false);
            this.pnlProcessCond.PerformLayout();
            this.tpProcess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Master)).EndInit();
            this.pnlUploadCond.ResumeLayout(false);
            this.pnlUploadCond.PerformLayout();
            this.tpUpload.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PrescriptionInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_HISRegInfo)).EndInit();
            this.scHIS.Panel1.ResumeLayout(false);
            this.scHIS.Panel2.ResumeLayout(false);
            this.scHIS.ResumeLayout(false);
            this.pnlHISCond.ResumeLayout(false);
            this.pnlHISCond.PerformLayout();
            this.tpHIS.ResumeLayout(false);
            this.tcPrescription.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tcPrescription;
        private System.Windows.Forms.TabPage tpHIS;
        private System.Windows.Forms.Panel pnlHISCond;
        private System.Windows.Forms.Label lbldtST;
        private Sunny.UI.UIDatetimePicker dtST;
        private System.Windows.Forms.Label lbldtED;
        private Sunny.UI.UIDatetimePicker dtED;
        private System.Windows.Forms.Label lblDocInfo;
        private System.Windows.Forms.ComboBox cbx_DocInfo;
        private System.Windows.Forms.Button btn_HISRegQuery;
        private System.Windows.Forms.Button btn_PresUpload;
        private System.Windows.Forms.Button btn_CancelInsuReg;
        private System.Windows.Forms.SplitContainer scHIS;
        private System.Windows.Forms.DataGridView dgv_HISRegInfo;
        private System.Windows.Forms.DataGridView dgv_PrescriptionInfo;
        private System.Windows.Forms.TabPage tpUpload;
        private System.Windows.Forms.Panel pnlUploadCond;
        private System.Windows.Forms.Label lbldt_St;
        private Sunny.UI.UIDatetimePicker dt_St;
        private System.Windows.Forms.Label lbldt_Et;
        private Sunny.UI.UIDatetimePicker dt_Et;
        private System.Windows.Forms.Button btn_UploadQuery;
        private System.Windows.Forms.DataGridView dgv_Master;
        private System.Windows.Forms.TabPage tpProcess;
        private System.Windows.Forms.Panel pnlProcessCond;
        private System.Windows.Forms.Label lbldt_ST_Process;
        private Sunny.UI.UIDatetimePicker dt_ST_Process;
        private System.Windows.Forms.Label lbldt_ET_Process;
        private Sunny.UI.UIDatetimePicker dt_ET_Process;
        private System.Windows.Forms.Button btn_ProcessQuery;
        private System.Windows.Forms.Button btn_PresAuditQuery;
        private System.Windows.Forms.SplitContainer scProcess;
        private System.Windows.Forms.DataGridView dgv_PresUploadInfo;
        private System.Windows.Forms.DataGridView dgv_PresAuditResults;
        private System.Windows.Forms.TabPage tpPreCheck;
        private System.Windows.Forms.Panel pnlPreCheckCond;
        private Sunny.UI.UIRadioButtonGroup rg_type;
        private System.Windows.Forms.Label lbldt_ST_PPC;
        private Sunny.UI.UIDatetimePicker dt_ST_PPC;
        private System.Windows.Forms.Label lbldt_ET_PPC;
        private Sunny.UI.UIDatetimePicker dt_ET_PPC;
        private System.Windows.Forms.Label lblCertNo;
        private System.Windows.Forms.TextBox tb_CertNo;
        private System.Windows.Forms.Button btn_InsuQuery;
        private System.Windows.Forms.Button btn_PreCheckQuery;
        private System.Windows.Forms.SplitContainer scPreCheck;
        private System.Windows.Forms.DataGridView dgv_PresPreChekInfo;
        private System.Windows.Forms.TabControl tcPresInfo;
        private System.Windows.Forms.TabPage tpMain;
        private System.Windows.Forms.DataGridView dgv_Main_tb;
        private System.Windows.Forms.TabPage tpDetlList;
        private System.Windows.Forms.DataGridView dgv_DetlList_tb;
        private System.Windows.Forms.TabPage tpOtpinfo;
        private System.Windows.Forms.DataGridView dgv_Otpinfo_tb;
        private System.Windows.Forms.TabPage tpDiseList;
        private System.Windows.Forms.DataGridView dgv_DiseList_tb;
    }
}
