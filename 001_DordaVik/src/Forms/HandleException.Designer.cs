namespace DordaVik.Forms
{
    partial class HandleException
    {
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
            this.tcReverse = new Sunny.UI.UITabControl();
            this.tpLogReverse = new System.Windows.Forms.TabPage();
            this.uiPanel1 = new Sunny.UI.UIPanel();
            this.gbDateTime = new Sunny.UI.UIGroupBox();
            this.dpST_Log = new Sunny.UI.UIDatetimePicker();
            this.dpED_Log = new Sunny.UI.UIDatetimePicker();
            this.gbOther = new Sunny.UI.UIGroupBox();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.tbPsnNO = new Sunny.UI.UITextBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.tbTransNO = new Sunny.UI.UITextBox();
            this.gbInterface = new Sunny.UI.UIGroupBox();
            this.uiLabel5 = new Sunny.UI.UILabel();
            this.tbCBD_Log = new Sunny.UI.UITextBox();
            this.btnQueryLog = new Sunny.UI.UIButton();
            this.btnReverseByLog = new Sunny.UI.UIButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pgSettlRecod = new Sunny.UI.UIPagination();
            this.dgvLog = new Sunny.UI.UIDataGridView();
            this.tpSettlReverse = new System.Windows.Forms.TabPage();
            this.uiPanel2 = new Sunny.UI.UIPanel();
            this.gbExactLocate = new Sunny.UI.UIGroupBox();
            this.tbName = new Sunny.UI.UITextBox();
            this.tbPatSettlID = new Sunny.UI.UITextBox();
            this.tbHisNO = new Sunny.UI.UITextBox();
            this.uiGroupBox2 = new Sunny.UI.UIGroupBox();
            this.dpST_Settl = new Sunny.UI.UIDatetimePicker();
            this.dpED_Settl = new Sunny.UI.UIDatetimePicker();
            this.rbgAdmType = new Sunny.UI.UIRadioButtonGroup();
            this.rbgBillType = new Sunny.UI.UIRadioButtonGroup();
            this.btnQuerySettleRec = new Sunny.UI.UIButton();
            this.btnReverseBySettl = new Sunny.UI.UIButton();
            this.btCancleSettl = new Sunny.UI.UIButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.uiPagination1 = new Sunny.UI.UIPagination();
            this.dgvSettlRecord = new Sunny.UI.UIDataGridView();
            this.tpCancleOutPatReg = new System.Windows.Forms.TabPage();
            this.uiPanel3 = new Sunny.UI.UIPanel();
            this.uiGroupBox3 = new Sunny.UI.UIGroupBox();
            this.tbOutPatName = new Sunny.UI.UITextBox();
            this.tbOutPatRegID = new Sunny.UI.UITextBox();
            this.tbOutPatPsnNO = new Sunny.UI.UITextBox();
            this.uiGroupBox5 = new Sunny.UI.UIGroupBox();
            this.dpST_OutPatReg = new Sunny.UI.UIDatetimePicker();
            this.dpED_OutPatReg = new Sunny.UI.UIDatetimePicker();
            this.btnQueryOutPatReg = new Sunny.UI.UIButton();
            this.btnCancleOutPatReg = new Sunny.UI.UIButton();
            this.btnCancleOutPatFee = new Sunny.UI.UIButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.uiPagination2 = new Sunny.UI.UIPagination();
            this.dgvOutPatReg = new Sunny.UI.UIDataGridView();
            this.tpHandReverse = new System.Windows.Forms.TabPage();
            this.uiPanel4 = new Sunny.UI.UIPanel();
            this.uiLabel4 = new Sunny.UI.UILabel();
            this.tbCBD_Hand = new Sunny.UI.UITextBox();
            this.Chk_DealNo = new Sunny.UI.UICheckBox();
            this.tb_DealNo = new Sunny.UI.UITextBox();
            this.ChkFZJK = new Sunny.UI.UICheckBox();
            this.ChkJXC = new Sunny.UI.UICheckBox();
            this.btPatInfo_ex = new Sunny.UI.UIButton();
            this.btnPatInfoShow = new Sunny.UI.UIButton();
            this.uiButton2 = new Sunny.UI.UIButton();
            this.uiButton3 = new Sunny.UI.UIButton();
            this.uiButton4 = new Sunny.UI.UIButton();
            this.uiPanel5 = new Sunny.UI.UIPanel();
            this.uiSplitContainer3 = new Sunny.UI.UISplitContainer();
            this.uiGroupBox6 = new Sunny.UI.UIGroupBox();
            this.rtbInparam = new Sunny.UI.UIRichTextBox();
            this.uiGroupBox7 = new Sunny.UI.UIGroupBox();
            this.rtbOutparam = new Sunny.UI.UIRichTextBox();
            this.tpSignQuery = new System.Windows.Forms.TabPage();
            this.uiPanel6 = new Sunny.UI.UIPanel();
            this.gbQuery = new Sunny.UI.UIGroupBox();
            this.edtSignNo = new Sunny.UI.UITextBox();
            this.edtSignOpterNo = new Sunny.UI.UITextBox();
            this.edtOpterName = new Sunny.UI.UITextBox();
            this.uiButton1 = new Sunny.UI.UIButton();
            this.uiGroupBox4 = new Sunny.UI.UIGroupBox();
            this.dtSignBegin = new Sunny.UI.UIDatetimePicker();
            this.dtSignEnd = new Sunny.UI.UIDatetimePicker();
            this.btnSignQuery = new Sunny.UI.UIButton();
            this.btnCancelSign = new Sunny.UI.UIButton();
            this.btnExit = new Sunny.UI.UIButton();
            this.uiPagination3 = new Sunny.UI.UIPagination();
            this.dgvSignQuery = new Sunny.UI.UIDataGridView();
            this.tcReverse.SuspendLayout();
            this.tpLogReverse.SuspendLayout();
            this.uiPanel1.SuspendLayout();
            this.gbDateTime.SuspendLayout();
            this.gbOther.SuspendLayout();
            this.gbInterface.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).BeginInit();
            this.tpSettlReverse.SuspendLayout();
            this.uiPanel2.SuspendLayout();
            this.gbExactLocate.SuspendLayout();
            this.uiGroupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlRecord)).BeginInit();
            this.tpCancleOutPatReg.SuspendLayout();
            this.uiPanel3.SuspendLayout();
            this.uiGroupBox3.SuspendLayout();
            this.uiGroupBox5.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutPatReg)).BeginInit();
            this.tpHandReverse.SuspendLayout();
            this.uiPanel4.SuspendLayout();
            this.uiPanel5.SuspendLayout();
            this.uiSplitContainer3.Panel1.SuspendLayout();
            this.uiSplitContainer3.Panel2.SuspendLayout();
            this.uiSplitContainer3.SuspendLayout();
            this.uiGroupBox6.SuspendLayout();
            this.uiGroupBox7.SuspendLayout();
            this.tpSignQuery.SuspendLayout();
            this.uiPanel6.SuspendLayout();
            this.gbQuery.SuspendLayout();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSignQuery)).BeginInit();
            this.SuspendLayout();
            // tcReverse
            this.tcReverse.Controls.Add(this.tpLogReverse);
            this.tcReverse.Controls.Add(this.tpSettlReverse);
            this.tcReverse.Controls.Add(this.tpCancleOutPatReg);
            this.tcReverse.Controls.Add(this.tpHandReverse);
            this.tcReverse.Controls.Add(this.tpSignQuery);
            this.tcReverse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcReverse.Name = "tcReverse";
            // tpLogReverse
            this.tpLogReverse.Controls.Add(this.panel1);
            this.tpLogReverse.Controls.Add(this.uiPanel1);
            this.tpLogReverse.Name = "tpLogReverse";
            this.tpLogReverse.Text = "交易日志冲正";
            // uiPanel1
            this.uiPanel1.Controls.Add(this.gbDateTime);
            this.uiPanel1.Controls.Add(this.gbOther);
            this.uiPanel1.Controls.Add(this.gbInterface);
            this.uiPanel1.Controls.Add(this.btnQueryLog);
            this.uiPanel1.Controls.Add(this.btnReverseByLog);
            this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(1131, 61);
            // gbDateTime
            this.gbDateTime.Controls.Add(this.dpST_Log);
            this.gbDateTime.Controls.Add(this.dpED_Log);
            this.gbDateTime.Location = new System.Drawing.Point(6, 6);
            this.gbDateTime.Name = "gbDateTime";
            this.gbDateTime.Size = new System.Drawing.Size(360, 49);
            this.gbDateTime.Text = "交易日期";
            // dpST_Log
            this.dpST_Log.Location = new System.Drawing.Point(6, 20);
            this.dpST_Log.Name = "dpST_Log";
            this.dpST_Log.Size = new System.Drawing.Size(170, 23);
            this.dpST_Log.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // dpED_Log
            this.dpED_Log.Location = new System.Drawing.Point(182, 20);
            this.dpED_Log.Name = "dpED_Log";
            this.dpED_Log.Size = new System.Drawing.Size(170, 23);
            this.dpED_Log.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // gbOther
            this.gbOther.Controls.Add(this.uiLabel3);
            this.gbOther.Controls.Add(this.tbPsnNO);
            this.gbOther.Controls.Add(this.uiLabel2);
            this.gbOther.Controls.Add(this.tbTransNO);
            this.gbOther.Location = new System.Drawing.Point(372, 6);
            this.gbOther.Name = "gbOther";
            this.gbOther.Size = new System.Drawing.Size(388, 49);
            this.gbOther.Text = "查询条件";
            // uiLabel3
            this.uiLabel3.Location = new System.Drawing.Point(6, 20);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new System.Drawing.Size(58, 23);
            this.uiLabel3.Text = "人员编号";
            this.uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbPsnNO
            this.tbPsnNO.Location = new System.Drawing.Point(70, 20);
            this.tbPsnNO.Name = "tbPsnNO";
            this.tbPsnNO.Size = new System.Drawing.Size(120, 23);
            // uiLabel2
            this.uiLabel2.Location = new System.Drawing.Point(196, 20);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(58, 23);
            this.uiLabel2.Text = "交易编号";
            this.uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbTransNO
            this.tbTransNO.Location = new System.Drawing.Point(260, 20);
            this.tbTransNO.Name = "tbTransNO";
            this.tbTransNO.Size = new System.Drawing.Size(120, 23);
            // gbInterface
            this.gbInterface.Controls.Add(this.uiLabel5);
            this.gbInterface.Controls.Add(this.tbCBD_Log);
            this.gbInterface.Location = new System.Drawing.Point(766, 6);
            this.gbInterface.Name = "gbInterface";
            this.gbInterface.Size = new System.Drawing.Size(185, 49);
            this.gbInterface.Text = "冲正参保地";
            // uiLabel5
            this.uiLabel5.Location = new System.Drawing.Point(6, 20);
            this.uiLabel5.Name = "uiLabel5";
            this.uiLabel5.Size = new System.Drawing.Size(45, 23);
            this.uiLabel5.Text = "参保地";
            this.uiLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbCBD_Log
            this.tbCBD_Log.Location = new System.Drawing.Point(57, 20);
            this.tbCBD_Log.Name = "tbCBD_Log";
            this.tbCBD_Log.Size = new System.Drawing.Size(120, 23);
            // btnQueryLog
            this.btnQueryLog.Location = new System.Drawing.Point(957, 6);
            this.btnQueryLog.Name = "btnQueryLog";
            this.btnQueryLog.Size = new System.Drawing.Size(80, 28);
            this.btnQueryLog.Text = "查询日志";
            this.btnQueryLog.Click += new System.EventHandler(this.btnQueryLog_Click);
            // btnReverseByLog
            this.btnReverseByLog.Location = new System.Drawing.Point(1043, 6);
            this.btnReverseByLog.Name = "btnReverseByLog";
            this.btnReverseByLog.Size = new System.Drawing.Size(80, 28);
            this.btnReverseByLog.Text = "冲正";
            this.btnReverseByLog.Click += new System.EventHandler(this.btnReverseByLog_Click);
            // panel1
            this.panel1.Controls.Add(this.dgvLog);
            this.panel1.Controls.Add(this.pgSettlRecod);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // pgSettlRecod
            this.pgSettlRecod.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pgSettlRecod.Name = "pgSettlRecod";
            this.pgSettlRecod.Size = new System.Drawing.Size(1000, 36);
            // dgvLog
            this.dgvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLog.Name = "dgvLog";
            this.dgvLog.AllowUserToAddRows = false;
            this.dgvLog.AllowUserToDeleteRows = false;
            this.dgvLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLog.ReadOnly = true;
            // tpSettlReverse
            this.tpSettlReverse.Controls.Add(this.panel2);
            this.tpSettlReverse.Controls.Add(this.uiPanel2);
            this.tpSettlReverse.Name = "tpSettlReverse";
            this.tpSettlReverse.Text = "结算冲正";
            // uiPanel2
            this.uiPanel2.Controls.Add(this.gbExactLocate);
            this.uiPanel2.Controls.Add(this.uiGroupBox2);
            this.uiPanel2.Controls.Add(this.rbgAdmType);
            this.uiPanel2.Controls.Add(this.rbgBillType);
            this.uiPanel2.Controls.Add(this.btnQuerySettleRec);
            this.uiPanel2.Controls.Add(this.btnReverseBySettl);
            this.uiPanel2.Controls.Add(this.btCancleSettl);
            this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel2.Name = "uiPanel2";
            this.uiPanel2.Size = new System.Drawing.Size(1008, 118);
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
            // uiGroupBox2
            this.uiGroupBox2.Controls.Add(this.dpST_Settl);
            this.uiGroupBox2.Controls.Add(this.dpED_Settl);
            this.uiGroupBox2.Location = new System.Drawing.Point(398, 6);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Size = new System.Drawing.Size(360, 49);
            this.uiGroupBox2.Text = "结算时间";
            // dpST_Settl
            this.dpST_Settl.Location = new System.Drawing.Point(6, 20);
            this.dpST_Settl.Name = "dpST_Settl";
            this.dpST_Settl.Size = new System.Drawing.Size(170, 23);
            this.dpST_Settl.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // dpED_Settl
            this.dpED_Settl.Location = new System.Drawing.Point(182, 20);
            this.dpED_Settl.Name = "dpED_Settl";
            this.dpED_Settl.Size = new System.Drawing.Size(170, 23);
            this.dpED_Settl.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // rbgAdmType
            this.rbgAdmType.Location = new System.Drawing.Point(764, 6);
            this.rbgAdmType.Name = "rbgAdmType";
            this.rbgAdmType.Size = new System.Drawing.Size(236, 50);
            this.rbgAdmType.Text = "就诊类型";
            this.rbgAdmType.Items.AddRange(new object[] {
                        "全部",
                        "门诊",
                        "住院"});
            // rbgBillType
            this.rbgBillType.Location = new System.Drawing.Point(6, 62);
            this.rbgBillType.Name = "rbgBillType";
            this.rbgBillType.Size = new System.Drawing.Size(236, 50);
            this.rbgBillType.Text = "单据类型";
            this.rbgBillType.Items.AddRange(new object[] {
                        "全部",
                        "收费",
                        "退费"});
            // btnQuerySettleRec
            this.btnQuerySettleRec.Location = new System.Drawing.Point(248, 62);
            this.btnQuerySettleRec.Name = "btnQuerySettleRec";
            this.btnQuerySettleRec.Size = new System.Drawing.Size(80, 28);
            this.btnQuerySettleRec.Text = "查询";
            this.btnQuerySettleRec.Click += new System.EventHandler(this.btnQuerySettleRec_Click);
            // btnReverseBySettl
            this.btnReverseBySettl.Location = new System.Drawing.Point(334, 62);
            this.btnReverseBySettl.Name = "btnReverseBySettl";
            this.btnReverseBySettl.Size = new System.Drawing.Size(80, 28);
            this.btnReverseBySettl.Text = "冲正";
            this.btnReverseBySettl.Click += new System.EventHandler(this.btnReverseBySettl_Click);
            // btCancleSettl
            this.btCancleSettl.Location = new System.Drawing.Point(420, 62);
            this.btCancleSettl.Name = "btCancleSettl";
            this.btCancleSettl.Size = new System.Drawing.Size(100, 28);
            this.btCancleSettl.Text = "取消住院结算";
            this.btCancleSettl.Click += new System.EventHandler(this.btCancleSettl_Click);
            // panel2
            this.panel2.Controls.Add(this.dgvSettlRecord);
            this.panel2.Controls.Add(this.uiPagination1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Name = "panel2";
            // uiPagination1
            this.uiPagination1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiPagination1.Name = "uiPagination1";
            this.uiPagination1.Size = new System.Drawing.Size(1000, 36);
            // dgvSettlRecord
            this.dgvSettlRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSettlRecord.Name = "dgvSettlRecord";
            this.dgvSettlRecord.AllowUserToAddRows = false;
            this.dgvSettlRecord.AllowUserToDeleteRows = false;
            this.dgvSettlRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSettlRecord.ReadOnly = true;
            // tpCancleOutPatReg
            this.tpCancleOutPatReg.Controls.Add(this.panel3);
            this.tpCancleOutPatReg.Controls.Add(this.uiPanel3);
            this.tpCancleOutPatReg.Name = "tpCancleOutPatReg";
            this.tpCancleOutPatReg.Text = "门诊挂号撤销";
            // uiPanel3
            this.uiPanel3.Controls.Add(this.uiGroupBox3);
            this.uiPanel3.Controls.Add(this.uiGroupBox5);
            this.uiPanel3.Controls.Add(this.btnQueryOutPatReg);
            this.uiPanel3.Controls.Add(this.btnCancleOutPatReg);
            this.uiPanel3.Controls.Add(this.btnCancleOutPatFee);
            this.uiPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel3.Name = "uiPanel3";
            this.uiPanel3.Size = new System.Drawing.Size(1024, 61);
            // uiGroupBox3
            this.uiGroupBox3.Controls.Add(this.tbOutPatName);
            this.uiGroupBox3.Controls.Add(this.tbOutPatRegID);
            this.uiGroupBox3.Controls.Add(this.tbOutPatPsnNO);
            this.uiGroupBox3.Location = new System.Drawing.Point(6, 6);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.Size = new System.Drawing.Size(386, 49);
            this.uiGroupBox3.Text = "姓名 / 挂号ID / 人员编号";
            // tbOutPatName
            this.tbOutPatName.Location = new System.Drawing.Point(6, 20);
            this.tbOutPatName.Name = "tbOutPatName";
            this.tbOutPatName.Size = new System.Drawing.Size(120, 23);
            // tbOutPatRegID
            this.tbOutPatRegID.Location = new System.Drawing.Point(132, 20);
            this.tbOutPatRegID.Name = "tbOutPatRegID";
            this.tbOutPatRegID.Size = new System.Drawing.Size(120, 23);
            // tbOutPatPsnNO
            this.tbOutPatPsnNO.Location = new System.Drawing.Point(258, 20);
            this.tbOutPatPsnNO.Name = "tbOutPatPsnNO";
            this.tbOutPatPsnNO.Size = new System.Drawing.Size(120, 23);
            // uiGroupBox5
            this.uiGroupBox5.Controls.Add(this.dpST_OutPatReg);
            this.uiGroupBox5.Controls.Add(this.dpED_OutPatReg);
            this.uiGroupBox5.Location = new System.Drawing.Point(398, 6);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.Size = new System.Drawing.Size(360, 49);
            this.uiGroupBox5.Text = "挂号时间";
            // dpST_OutPatReg
            this.dpST_OutPatReg.Location = new System.Drawing.Point(6, 20);
            this.dpST_OutPatReg.Name = "dpST_OutPatReg";
            this.dpST_OutPatReg.Size = new System.Drawing.Size(170, 23);
            this.dpST_OutPatReg.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // dpED_OutPatReg
            this.dpED_OutPatReg.Location = new System.Drawing.Point(182, 20);
            this.dpED_OutPatReg.Name = "dpED_OutPatReg";
            this.dpED_OutPatReg.Size = new System.Drawing.Size(170, 23);
            this.dpED_OutPatReg.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // btnQueryOutPatReg
            this.btnQueryOutPatReg.Location = new System.Drawing.Point(764, 6);
            this.btnQueryOutPatReg.Name = "btnQueryOutPatReg";
            this.btnQueryOutPatReg.Size = new System.Drawing.Size(80, 28);
            this.btnQueryOutPatReg.Text = "查询";
            this.btnQueryOutPatReg.Click += new System.EventHandler(this.btnQueryOutPatReg_Click);
            // btnCancleOutPatReg
            this.btnCancleOutPatReg.Location = new System.Drawing.Point(850, 6);
            this.btnCancleOutPatReg.Name = "btnCancleOutPatReg";
            this.btnCancleOutPatReg.Size = new System.Drawing.Size(80, 28);
            this.btnCancleOutPatReg.Text = "取消挂号";
            // btnCancleOutPatFee
            this.btnCancleOutPatFee.Location = new System.Drawing.Point(936, 6);
            this.btnCancleOutPatFee.Name = "btnCancleOutPatFee";
            this.btnCancleOutPatFee.Size = new System.Drawing.Size(80, 28);
            this.btnCancleOutPatFee.Text = "取消费用";
            // panel3
            this.panel3.Controls.Add(this.dgvOutPatReg);
            this.panel3.Controls.Add(this.uiPagination2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Name = "panel3";
            // uiPagination2
            this.uiPagination2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiPagination2.Name = "uiPagination2";
            this.uiPagination2.Size = new System.Drawing.Size(1000, 36);
            // dgvOutPatReg
            this.dgvOutPatReg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOutPatReg.Name = "dgvOutPatReg";
            this.dgvOutPatReg.AllowUserToAddRows = false;
            this.dgvOutPatReg.AllowUserToDeleteRows = false;
            this.dgvOutPatReg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOutPatReg.ReadOnly = true;
            // tpHandReverse
            this.tpHandReverse.Controls.Add(this.uiPanel5);
            this.tpHandReverse.Controls.Add(this.uiPanel4);
            this.tpHandReverse.Name = "tpHandReverse";
            this.tpHandReverse.Text = "手工冲正";
            // uiPanel4
            this.uiPanel4.Controls.Add(this.uiLabel4);
            this.uiPanel4.Controls.Add(this.tbCBD_Hand);
            this.uiPanel4.Controls.Add(this.Chk_DealNo);
            this.uiPanel4.Controls.Add(this.tb_DealNo);
            this.uiPanel4.Controls.Add(this.ChkFZJK);
            this.uiPanel4.Controls.Add(this.ChkJXC);
            this.uiPanel4.Controls.Add(this.btPatInfo_ex);
            this.uiPanel4.Controls.Add(this.btnPatInfoShow);
            this.uiPanel4.Controls.Add(this.uiButton2);
            this.uiPanel4.Controls.Add(this.uiButton3);
            this.uiPanel4.Controls.Add(this.uiButton4);
            this.uiPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel4.Name = "uiPanel4";
            this.uiPanel4.Size = new System.Drawing.Size(998, 40);
            // uiLabel4
            this.uiLabel4.Location = new System.Drawing.Point(6, 6);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new System.Drawing.Size(45, 23);
            this.uiLabel4.Text = "参保地";
            this.uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbCBD_Hand
            this.tbCBD_Hand.Location = new System.Drawing.Point(57, 6);
            this.tbCBD_Hand.Name = "tbCBD_Hand";
            this.tbCBD_Hand.Size = new System.Drawing.Size(120, 23);
            // Chk_DealNo
            this.Chk_DealNo.Location = new System.Drawing.Point(183, 6);
            this.Chk_DealNo.Name = "Chk_DealNo";
            this.Chk_DealNo.Size = new System.Drawing.Size(95, 24);
            this.Chk_DealNo.Text = "指定交易号";
            // tb_DealNo
            this.tb_DealNo.Location = new System.Drawing.Point(284, 6);
            this.tb_DealNo.Name = "tb_DealNo";
            this.tb_DealNo.Size = new System.Drawing.Size(120, 23);
            // ChkFZJK
            this.ChkFZJK.Location = new System.Drawing.Point(410, 6);
            this.ChkFZJK.Name = "ChkFZJK";
            this.ChkFZJK.Size = new System.Drawing.Size(58, 24);
            this.ChkFZJK.Text = "FZJK";
            // ChkJXC
            this.ChkJXC.Location = new System.Drawing.Point(474, 6);
            this.ChkJXC.Name = "ChkJXC";
            this.ChkJXC.Size = new System.Drawing.Size(51, 24);
            this.ChkJXC.Text = "JXC";
            // btPatInfo_ex
            this.btPatInfo_ex.Location = new System.Drawing.Point(531, 6);
            this.btPatInfo_ex.Name = "btPatInfo_ex";
            this.btPatInfo_ex.Size = new System.Drawing.Size(100, 28);
            this.btPatInfo_ex.Text = "冲正入参样例";
            this.btPatInfo_ex.Click += new System.EventHandler(this.btPatInfo_ex_Click);
            // btnPatInfoShow
            this.btnPatInfoShow.Location = new System.Drawing.Point(637, 6);
            this.btnPatInfoShow.Name = "btnPatInfoShow";
            this.btnPatInfoShow.Size = new System.Drawing.Size(80, 28);
            this.btnPatInfoShow.Text = "调用";
            this.btnPatInfoShow.Click += new System.EventHandler(this.btnPatInfoShow_Click);
            // uiButton2
            this.uiButton2.Location = new System.Drawing.Point(723, 6);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.Size = new System.Drawing.Size(85, 28);
            this.uiButton2.Text = "uiButton2";
            this.uiButton2.Visible = false;
            // uiButton3
            this.uiButton3.Location = new System.Drawing.Point(814, 6);
            this.uiButton3.Name = "uiButton3";
            this.uiButton3.Size = new System.Drawing.Size(85, 28);
            this.uiButton3.Text = "uiButton3";
            this.uiButton3.Visible = false;
            // uiButton4
            this.uiButton4.Location = new System.Drawing.Point(905, 6);
            this.uiButton4.Name = "uiButton4";
            this.uiButton4.Size = new System.Drawing.Size(85, 28);
            this.uiButton4.Text = "uiButton4";
            this.uiButton4.Visible = false;
            // uiPanel5
            this.uiPanel5.Controls.Add(this.uiSplitContainer3);
            this.uiPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel5.Name = "uiPanel5";
            // uiSplitContainer3
            // uiSplitContainer3.Panel1
            this.uiSplitContainer3.Panel1.Controls.Add(this.uiGroupBox6);
            // uiSplitContainer3.Panel2
            this.uiSplitContainer3.Panel2.Controls.Add(this.uiGroupBox7);
            this.uiSplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiSplitContainer3.Name = "uiSplitContainer3";
            this.uiSplitContainer3.Size = new System.Drawing.Size(1000, 500);
            this.uiSplitContainer3.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.uiSplitContainer3.SplitterDistance = 500;
            // uiGroupBox6
            this.uiGroupBox6.Controls.Add(this.rtbInparam);
            this.uiGroupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox6.Name = "uiGroupBox6";
            this.uiGroupBox6.Text = "入参";
            // rtbInparam
            this.rtbInparam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbInparam.Name = "rtbInparam";
            // uiGroupBox7
            this.uiGroupBox7.Controls.Add(this.rtbOutparam);
            this.uiGroupBox7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox7.Name = "uiGroupBox7";
            this.uiGroupBox7.Text = "出参";
            // rtbOutparam
            this.rtbOutparam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbOutparam.Name = "rtbOutparam";
            // tpSignQuery
            this.tpSignQuery.Controls.Add(this.dgvSignQuery);
            this.tpSignQuery.Controls.Add(this.uiPagination3);
            this.tpSignQuery.Controls.Add(this.uiPanel6);
            this.tpSignQuery.Name = "tpSignQuery";
            this.tpSignQuery.Text = "签到查询";
            // uiPanel6
            this.uiPanel6.Controls.Add(this.gbQuery);
            this.uiPanel6.Controls.Add(this.uiGroupBox4);
            this.uiPanel6.Controls.Add(this.btnSignQuery);
            this.uiPanel6.Controls.Add(this.btnCancelSign);
            this.uiPanel6.Controls.Add(this.btnExit);
            this.uiPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel6.Name = "uiPanel6";
            this.uiPanel6.Size = new System.Drawing.Size(1115, 66);
            // gbQuery
            this.gbQuery.Controls.Add(this.edtSignNo);
            this.gbQuery.Controls.Add(this.edtSignOpterNo);
            this.gbQuery.Controls.Add(this.edtOpterName);
            this.gbQuery.Controls.Add(this.uiButton1);
            this.gbQuery.Location = new System.Drawing.Point(6, 6);
            this.gbQuery.Name = "gbQuery";
            this.gbQuery.Size = new System.Drawing.Size(477, 54);
            this.gbQuery.Text = "签到编号 / 操作员编号 / 操作员姓名";
            // edtSignNo
            this.edtSignNo.Location = new System.Drawing.Point(6, 20);
            this.edtSignNo.Name = "edtSignNo";
            this.edtSignNo.Size = new System.Drawing.Size(120, 23);
            // edtSignOpterNo
            this.edtSignOpterNo.Location = new System.Drawing.Point(132, 20);
            this.edtSignOpterNo.Name = "edtSignOpterNo";
            this.edtSignOpterNo.Size = new System.Drawing.Size(120, 23);
            // edtOpterName
            this.edtOpterName.Location = new System.Drawing.Point(258, 20);
            this.edtOpterName.Name = "edtOpterName";
            this.edtOpterName.Size = new System.Drawing.Size(120, 23);
            // uiButton1
            this.uiButton1.Location = new System.Drawing.Point(384, 20);
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.Size = new System.Drawing.Size(85, 28);
            this.uiButton1.Text = "uiButton1";
            this.uiButton1.Visible = false;
            // uiGroupBox4
            this.uiGroupBox4.Controls.Add(this.dtSignBegin);
            this.uiGroupBox4.Controls.Add(this.dtSignEnd);
            this.uiGroupBox4.Location = new System.Drawing.Point(489, 6);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.Size = new System.Drawing.Size(360, 49);
            this.uiGroupBox4.Text = "签到时间";
            // dtSignBegin
            this.dtSignBegin.Location = new System.Drawing.Point(6, 20);
            this.dtSignBegin.Name = "dtSignBegin";
            this.dtSignBegin.Size = new System.Drawing.Size(170, 23);
            this.dtSignBegin.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // dtSignEnd
            this.dtSignEnd.Location = new System.Drawing.Point(182, 20);
            this.dtSignEnd.Name = "dtSignEnd";
            this.dtSignEnd.Size = new System.Drawing.Size(170, 23);
            this.dtSignEnd.DateFormat = "yyyy-MM-dd HH:mm:ss";
            // btnSignQuery
            this.btnSignQuery.Location = new System.Drawing.Point(855, 6);
            this.btnSignQuery.Name = "btnSignQuery";
            this.btnSignQuery.Size = new System.Drawing.Size(80, 28);
            this.btnSignQuery.Text = "查询";
            // btnCancelSign
            this.btnCancelSign.Location = new System.Drawing.Point(941, 6);
            this.btnCancelSign.Name = "btnCancelSign";
            this.btnCancelSign.Size = new System.Drawing.Size(80, 28);
            this.btnCancelSign.Text = "签退";
            // btnExit
            this.btnExit.Location = new System.Drawing.Point(1027, 6);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 28);
            this.btnExit.Text = "退出";
            // uiPagination3
            this.uiPagination3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiPagination3.Name = "uiPagination3";
            this.uiPagination3.Size = new System.Drawing.Size(1000, 36);
            // dgvSignQuery
            this.dgvSignQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSignQuery.Name = "dgvSignQuery";
            this.dgvSignQuery.AllowUserToAddRows = false;
            this.dgvSignQuery.AllowUserToDeleteRows = false;
            this.dgvSignQuery.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSignQuery.ReadOnly = true;
            // HandleException
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.tcReverse);
            this.Name = "HandleException";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "异常处理";
            this.Load += new System.EventHandler(this.HandleException_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSignQuery)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            this.gbQuery.ResumeLayout(false);
            this.gbQuery.PerformLayout();
            this.uiPanel6.ResumeLayout(false);
            this.uiPanel6.PerformLayout();
            this.tpSignQuery.ResumeLayout(false);
            this.uiGroupBox7.ResumeLayout(false);
            this.uiGroupBox6.ResumeLayout(false);
            this.uiSplitContainer3.Panel1.ResumeLayout(false);
            this.uiSplitContainer3.Panel2.ResumeLayout(false);
            this.uiSplitContainer3.ResumeLayout(false);
            this.uiPanel5.ResumeLayout(false);
            this.uiPanel4.ResumeLayout(false);
            this.uiPanel4.PerformLayout();
            this.tpHandReverse.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutPatReg)).EndInit();
            this.panel3.ResumeLayout(false);
            this.uiGroupBox5.ResumeLayout(false);
            this.uiGroupBox5.PerformLayout();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            this.uiPanel3.ResumeLayout(false);
            this.uiPanel3.PerformLayout();
            this.tpCancleOutPatReg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlRecord)).EndInit();
            this.panel2.ResumeLayout(false);
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            this.gbExactLocate.ResumeLayout(false);
            this.gbExactLocate.PerformLayout();
            this.uiPanel2.ResumeLayout(false);
            this.uiPanel2.PerformLayout();
            this.tpSettlReverse.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).EndInit();
            this.panel1.ResumeLayout(false);
            this.gbInterface.ResumeLayout(false);
            this.gbInterface.PerformLayout();
            this.gbOther.ResumeLayout(false);
            this.gbOther.PerformLayout();
            this.gbDateTime.ResumeLayout(false);
            this.gbDateTime.PerformLayout();
            this.uiPanel1.ResumeLayout(false);
            this.uiPanel1.PerformLayout();
            this.tpLogReverse.ResumeLayout(false);
            this.tcReverse.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
