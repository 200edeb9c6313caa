/*
 * Builds the column layouts of WinForms DataGridView controls for the medical-insurance interface
 * screens. Each public setter empties the grid's columns, usually turns off AutoGenerateColumns,
 * and adds a fixed, ordered list of bound columns through three private helpers that create text,
 * check-box or combo-box columns. Every helper names a column after the field it binds, so once a
 * data source is assigned the grid shows the listed fields in the order they were added. No state
 * is kept between calls, so the same grid can be laid out again by calling another setter.
 * DatagridviewColumnWidthAdaptation sizes existing columns from the cells present at the time of
 * the call.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.FormSetter
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of grids. Every method reads and changes
    /// only the DataGridView (and, for the combo column, the DataTable) passed to it, and a null
    /// grid fails at its first member access.
    /// </summary>
    class GridViewSetter
    {
        #region 通用方法
 
        /// <summary>
        /// DGV添加列
        /// </summary>
        /// <param name="headerText">标题名称</param>
        /// <param name="dataPropertyName">表数据</param>
        ///<param name="width">宽度</param>
        private void AddDGVColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            // Creates a plain text column bound to dataPropertyName, with width defaulting to 120
            // pixels when the caller gives none. The header text is for display only. Binding
            // depends solely on DataPropertyName matching a field of the data source, so a header
            // can be relabelled freely, but changing the field string changes which value appears.
            // Name is set to the same string, so the column can later be found in dgv.Columns by
            // its field name, for example Columns["Code"] after SetHeaderTextOfDrug.
            DataGridViewColumn col = new DataGridViewTextBoxColumn();

            col.HeaderText = headerText;
            col.Width = width;
            col.DataPropertyName = dataPropertyName;
            col.Name = dataPropertyName;
            // Columns are appended, so call order decides on-screen order: the first call after
            // Columns.Clear() becomes index 0. SetHeaderTextOfClearing relies on this.
            dgv.Columns.Add(col);


        }

        /// <summary>
        /// Follows the same steps as AddDGVColumn, but the cells are check boxes, so each bound
        /// value is shown as a tick state rather than as text. The field used with it (UseFlag in
        /// the two layouts that call it) therefore needs values that convert to a boolean.
        /// </summary>
        private void AddDGVCheckBoxColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            DataGridViewColumn col = new DataGridViewCheckBoxColumn();
            col.HeaderText = headerText;
            col.Width = width;
            col.DataPropertyName = dataPropertyName;
            col.Name = dataPropertyName;
            dgv.Columns.Add(col);


        }


        /// <summary>
        /// Builds a lookup column. Each row's value in dataPropertyName is matched against the "id"
        /// column of dt, and the matching "descripts" text is displayed. A choice made in the
        /// drop-down writes the chosen id back to the bound field. dt must have columns with
        /// exactly those two names. A cell value with no matching id is reported through the grid's
        /// DataError event instead of being displayed. Unlike the other helpers, this one takes the
        /// lookup table as its first argument.
        /// </summary>
        private void AddDGVComboxColumn(DataTable dt, DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {


            DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn();
            col.DataSource = dt;
            col.HeaderText = headerText;
            col.Width = width;
            col.DataPropertyName = dataPropertyName;
            col.Name = dataPropertyName;
            // These member names are fixed strings, not parameters, so any table passed to this
            // helper must use the same id/descripts shape.
            col.DisplayMember = "descripts";
            col.ValueMember = "id";
            dgv.Columns.Add(col);


        }


        /// <summary>
        /// 维护区域
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfInterfaceMaintain(DataTable dt, DataGridView dgv)
        {
            // Clearing first means repeated calls on the same grid replace the layout instead of
            // appending a second copy. This method leaves AutoGenerateColumns as it is. Whether
            // binding a source adds further columns therefore depends on the grid's earlier
            // setting, which is false if another setter or DatagridviewColumnWidthAdaptation has
            // already run on it.
            dgv.Columns.Clear();
            // This is the only combo-box column in the class. dt supplies the id/descripts lookup
            // for HospitalDr, so the caller must load that table before calling. The resulting
            // layout has ten columns: this combo, eight text columns and a UseFlag check box at
            // the end.
            AddDGVComboxColumn(dt, dgv, "医院ID", "HospitalDr", 200);
            AddDGVColumn(dgv, "编码", "InterfaceID", 200);
            AddDGVColumn(dgv, "名称", "InterfaceName", 200);
            AddDGVColumn(dgv, "中心编码", "HospitalNO", 120);
            AddDGVColumn(dgv, "医院等级", "HospitalLevel", 120);
            AddDGVColumn(dgv, "中心网址", "CenterURL", 120);
            AddDGVColumn(dgv, "中心网址2", "CenterURL2", 120);
            AddDGVColumn(dgv, "对应DLL名称", "DLLName", 120);
            AddDGVColumn(dgv, "区划代码", "AreaCode", 120);
            // This is one of only two check-box columns in the class; the other is in
            // SetHeaderTextOfPreparation.
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 100);



        }

        #endregion

        #region 字典维护状态专用方法

        /// <summary>
        /// 药品字典区域
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDrug(DataGridView dgv)
        {
            // Clearing and then disabling auto-generation means that, once a source is bound, the
            // grid shows exactly these 22 columns in this order, and any other fields in the
            // source stay hidden. The generic field names used here (Code, Name, DosageFormCode,
            // CategoryName and so on) are reused by several dictionary layouts below, each with
            // its own headers.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "编码", "Code", 200);
            AddDGVColumn(dgv, "名称", "Name", 300);
            AddDGVColumn(dgv, "药品本位码", "DrugSafetyStandardCode", 180);
            AddDGVColumn(dgv, "批准文号", "ApprovalNO", 200);
            AddDGVColumn(dgv, "厂家", "Manufacturers", 120);
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "小包装数量", "MinPackagingQuantity", 150);
            AddDGVColumn(dgv, "说明", "Instructions", 200);
            AddDGVColumn(dgv, "除外内容", "ExceptContent", 200);
            AddDGVColumn(dgv, "项目内涵", "Connotation", 200);
            AddDGVColumn(dgv, "收费等级", "ChargeItemLevel", 120);
            AddDGVColumn(dgv, "收费等级名称", "ChargeItemLevelName", 160);
            AddDGVColumn(dgv, "剂型", "DosageFormCode", 120);
            AddDGVColumn(dgv, "剂型名称", "DosageFormName", 120);
            AddDGVColumn(dgv, "类别名称", "CategoryName", 200);
            AddDGVColumn(dgv, "包装单位", "UnitOfPackag", 150);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 150);
            AddDGVColumn(dgv, "特殊药品标志", "SpecialFlag", 120);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 120);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 120);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);
        }


        /// <summary>
        /// 设置中心交互字典服务
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfCenterLog(DataGridView dgv)
        {
            // Binds 14 columns to the lower-case, underscore-separated field names of the center's
            // interface records, unlike the PascalCase names used by the dictionary layouts. The
            // source must expose these exact names. The inparam and outparam columns are only 120
            // pixels wide, so long message text is cut off unless the user widens them or
            // DatagridviewColumnWidthAdaptation resizes them.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "报文ID", "msgid", 200);
            AddDGVColumn(dgv, "交易编号", "infno", 80);
            AddDGVColumn(dgv, "医保编号", "psn_no", 200);
            AddDGVColumn(dgv, "交易时间", "inf_time", 200);
            AddDGVColumn(dgv, "参保地", "insuplc_admdvs", 100);
            AddDGVColumn(dgv, "就医地", "mdtrtarea_admvs", 100);
            AddDGVColumn(dgv, "入参", "inparam", 120);
            AddDGVColumn(dgv, "出参", "outparam", 120);
            AddDGVColumn(dgv, "操作员", "opter", 80);
            AddDGVColumn(dgv, "有效标志", "validflag", 60);
            AddDGVColumn(dgv, "接收系统编码", "recer_sys_code", 60);
            AddDGVColumn(dgv, "设备编号", "dev_no", 200);
            AddDGVColumn(dgv, "医疗机构编码", "fixmedins_code", 150);
            AddDGVColumn(dgv, "医疗机构名称", "fixmedins_name", 300);



        }


        /// <summary>
        /// 设置门诊登记取消服务
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfRegister(DataGridView dgv)
        {
            // Binds 17 columns, mixing naming styles (AdmID, Pat_Name, med_type, insuplc_admdvs).
            // Each string must match the source field as spelled, because a column whose field is
            // not in the source simply shows nothing.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "HIS就诊号", "AdmID", 80);
            AddDGVColumn(dgv, "姓名", "Pat_Name", 80);
            AddDGVColumn(dgv, "医保编号", "PersonalNO", 300);
            AddDGVColumn(dgv, "医保登记号", "InsuRegID", 250);
            AddDGVColumn(dgv, "中心登记时间", "RegDate", 200);
            AddDGVColumn(dgv, "发生时间", "OccurTime", 200);
            AddDGVColumn(dgv, "险种", "InsuType", 80);
            AddDGVColumn(dgv, "凭证类型", "Cert_Type", 60);
            AddDGVColumn(dgv, "凭证编号", "Cert_NO", 250);
            AddDGVColumn(dgv, "医疗类别", "med_type", 60);
            AddDGVColumn(dgv, "参保地", "insuplc_admdvs", 60);
            AddDGVColumn(dgv, "就医地", "mdtrtarea_admvs", 60);
            AddDGVColumn(dgv, "登记状态", "RegState", 60);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 60);
            AddDGVColumn(dgv, "类型", "Type", 60);
            AddDGVColumn(dgv, "取消登记时间", "CancleRegDate", 200);
            AddDGVColumn(dgv, "报文ID", "msgid", 250);


        }

        /// <summary>
        /// 设置签到服务
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfSign(DataGridView dgv)
        {
            // Binds 10 columns. HospitalDr is a plain text column here, so the raw stored value is
            // shown, whereas SetHeaderTextOfInterfaceMaintain maps the same field through a
            // combo-box lookup.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医院代码", "HospitalDr", 100);
            AddDGVColumn(dgv, "接口类型", "InterfaceDr", 100);
            AddDGVColumn(dgv, "操作员编号", "OperatorNO", 120);
            AddDGVColumn(dgv, "操作员姓名", "OperatorName", 120);
            AddDGVColumn(dgv, "签到日期", "SignDate", 140);
            AddDGVColumn(dgv, "MAC", "Mac", 170);
            AddDGVColumn(dgv, "IP", "IP", 100);
            AddDGVColumn(dgv, "签到流水号", "SignNo", 130);
            AddDGVColumn(dgv, "Division", "Division", 100);
            AddDGVColumn(dgv, "操作时间", "CreateTime", 180);


        }
        /// <summary>
        /// 设置中药目录服务
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfChineseMedicine(DataGridView dgv)
        {
            // Puts herbal-catalogue headers over generic fields. For example, "单复方标志" reads
            // DosageFormCode, "药用部位" reads DosageFormName, "质量等级" reads CategoryCode, "中草药年份"
            // reads CategoryName and "安全计量" reads Specification. The loader must fill those fields
            // with the herbal attributes for the headers to be accurate. Changing a field string
            // here moves a different value under the header.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "编码", "Code", 200);
            AddDGVColumn(dgv, "名称", "Name", 500);
            AddDGVColumn(dgv, "单复方标志", "DosageFormCode", 200);
            AddDGVColumn(dgv, "药用部位", "DosageFormName", 300);
            AddDGVColumn(dgv, "质量等级", "CategoryCode", 200);
            AddDGVColumn(dgv, "中草药年份", "CategoryName", 200);
            AddDGVColumn(dgv, "安全计量", "Specification", 200);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
        }

        /// <summary>
        /// 设置中成药目录结构
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPreparation(DataGridView dgv)
        {
            // Binds 15 columns. ValidFlag is shown as text, while UseFlag further down is the
            // layout's only check box.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "编码", "Code", 300);
            AddDGVColumn(dgv, "名称", "Name", 300);
            AddDGVColumn(dgv, "批准文号", "ApprovalNO", 200);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);

            AddDGVColumn(dgv, "剂型", "DosageFormCode", 100);
            AddDGVColumn(dgv, "剂型名称", "DosageFormName", 120);
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "包装单位", "UnitOfPackag", 100);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 100);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 100);
            // This check box sits among text columns, so the bound UseFlag values must convert to
            // a boolean, while the neighbouring flags such as ValidFlag and SpecialFlag are shown
            // as plain text.
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 100);
            AddDGVColumn(dgv, "特殊药品标志", "SpecialFlag", 120);
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 100);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 120);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);

        }

        /// <summary>
        /// 设置疾病与肿瘤形态学编码
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfTumorMorphology(DataGridView dgv)
        {
            // Reuses the generic dictionary fields under tumour-morphology headers. For example,
            // the record number sits over Code, the morphology ID over Name, and the data creation
            // and update times over CategoryCode and CategoryName. UpdateTime keeps its own
            // column, so the layout shows three time-like columns fed from three different fields.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "唯一记录号", "Code", 300);
            AddDGVColumn(dgv, "肿瘤形态学ID", "Name", 200);
            AddDGVColumn(dgv, "肿瘤/细胞类型代码", "Connotation", 200);
            AddDGVColumn(dgv, "形态学分类代码", "DosageFormCode", 200);
            AddDGVColumn(dgv, "形态学分类", "DosageFormName", 200);
            AddDGVColumn(dgv, "数据创建时间", "CategoryCode", 200);
            AddDGVColumn(dgv, "数据更新时间", "CategoryName", 200);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "版本号", "VersionNO", 200);
            AddDGVColumn(dgv, "版本号名称", "VersionName", 400);





        }
        /// <summary>
        /// 设置中医疾病诊断与医保疾病病种对照库
        /// </summary>
        public void SetHeaderTextOfChineseDiagnose(DataGridView dgv)
        {
            // Builds 11 columns. The header "疾病分类名称" appears twice, once over Name and once over
            // CategoryName, so on screen the two columns are told apart only by position. In code
            // they are told apart by their Name, which is the field string. LocateCode and
            // LocateName appear only in this layout and the syndrome layout below.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "中医疾病诊断ID", "Code", 300);
            AddDGVColumn(dgv, "疾病分类名称", "Name", 200);
            AddDGVColumn(dgv, "科别类目代码", "LocateCode", 200);
            AddDGVColumn(dgv, "科别类目名称", "LocateName", 300);
            AddDGVColumn(dgv, "专科系统分类目代码", "DosageFormCode", 200);
            AddDGVColumn(dgv, "专科系统分类目名称", "DosageFormName", 300);
            AddDGVColumn(dgv, "疾病分类代码", "CategoryCode", 200);
            AddDGVColumn(dgv, "疾病分类名称", "CategoryName", 300);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "版本号", "VersionNO", 200);
            AddDGVColumn(dgv, "版本号名称", "VersionName", 400);



        }
        /// <summary>
        /// 设置中医证候维护
        /// </summary>
        public void SetHeaderTextOfTCMSyndrome(DataGridView dgv)
        {
            // Uses the same 11 fields in the same order as SetHeaderTextOfChineseDiagnose, with
            // syndrome headers instead. "证候类目名称" is used over both Name and LocateName, so two
            // columns carry the same header text but show different fields.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "中医证候ID", "Code", 300);
            AddDGVColumn(dgv, "证候类目名称", "Name", 200);
            AddDGVColumn(dgv, "证候类目代码", "LocateCode", 200);
            AddDGVColumn(dgv, "证候类目名称", "LocateName", 300);
            AddDGVColumn(dgv, "证候属性代码", "DosageFormCode", 200);
            AddDGVColumn(dgv, "证候属性", "DosageFormName", 300);
            AddDGVColumn(dgv, "证候分类代码", "CategoryCode", 200);
            AddDGVColumn(dgv, "证候分类名称", "CategoryName", 300);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "版本号", "VersionNO", 200);
            AddDGVColumn(dgv, "版本号名称", "VersionName", 400);



        }
        /// <summary>
        /// 民族药目录
        /// </summary>
        public void SetHeaderTextOfEthnicMedicine(DataGridView dgv)
        {

            // Builds 47 columns bound to the national-catalogue field names. Three of them are 300
            // pixels wide and the other 44 are 200, for a total of 3×300 + 44×200 = 9,700 pixels.
            // The grid therefore needs horizontal scrolling at any normal window width.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;

            AddDGVColumn(dgv, "医疗目录编码", "med_list_codg", 300);
            AddDGVColumn(dgv, "药品商品名", "drug_prodname", 200);
            AddDGVColumn(dgv, "通用名编号", "genname_codg", 200);
            AddDGVColumn(dgv, "药品通用名", "drug_genname", 300);
            AddDGVColumn(dgv, "民族药种类", "ethdrug_type", 200);
            AddDGVColumn(dgv, "化学名称", "chemname", 300);
            AddDGVColumn(dgv, "别名", "alis", 200);
            AddDGVColumn(dgv, "英文名称", "eng_name", 200);
            AddDGVColumn(dgv, "剂型", "dosform", 200);
            AddDGVColumn(dgv, "每次用量", "each_dos", 200);
            AddDGVColumn(dgv, "使用频次", "used_frqu", 200);
            AddDGVColumn(dgv, "国家药品编号", "nat_drug_no", 200);
            AddDGVColumn(dgv, "用法", "used_mtd", 200);
            AddDGVColumn(dgv, "成分", "ing", 200);
            AddDGVColumn(dgv, "性状", "chrt", 200);
            AddDGVColumn(dgv, "不良反应", "defs", 200);
            AddDGVColumn(dgv, "禁忌", "tabo", 200);
            AddDGVColumn(dgv, "注意事项", "mnan", 200);
            AddDGVColumn(dgv, "贮藏", "stog", 200);
            AddDGVColumn(dgv, "药品规格", "drug_spec", 200);
            AddDGVColumn(dgv, "计价单位类型", "prcunt_type", 200);
            AddDGVColumn(dgv, "非处方药标志", "otc_flag", 200);
            AddDGVColumn(dgv, "包装材质", "pacmatl", 200);
            AddDGVColumn(dgv, "包装规格", "pacspec", 200);
            AddDGVColumn(dgv, "最小使用单位", "min_useunt", 200);
            AddDGVColumn(dgv, "最小销售单位", "min_salunt", 200);
            AddDGVColumn(dgv, "说明书", "manl", 200);
            AddDGVColumn(dgv, "给药途径", "rute", 200);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "药理分类", "pham_type", 200);
            AddDGVColumn(dgv, "备注", "memo", 200);
            AddDGVColumn(dgv, "包装数量", "pac_cnt", 200);
            AddDGVColumn(dgv, "最小计量单位", "min_unt", 200);
            AddDGVColumn(dgv, "最小包装数量", "min_pac_cnt", 200);
            AddDGVColumn(dgv, "最小包装单位", "min_pacunt", 200);
            AddDGVColumn(dgv, "最小制剂单位", "min_prepunt", 200);
            AddDGVColumn(dgv, "药品有效期", "drug_expy", 200);
            AddDGVColumn(dgv, "功能主治", "efcc_atd", 200);
            AddDGVColumn(dgv, "最小计价单位", "min_prcunt", 200);
    
            AddDGVColumn(dgv, "五笔助记码", "wubi", 200);
            AddDGVColumn(dgv, "拼音助记码", "pinyin", 200);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 200);
            AddDGVColumn(dgv, "唯一记录号", "rid", 200);
            AddDGVColumn(dgv, "数据创建时间", "crte_time", 200);
            AddDGVColumn(dgv, "数据更新时间", "updt_time", 200);
            AddDGVColumn(dgv, "创建人", "crter_id", 200);
        }


        /// <summary>
        /// 医保目录信息
        /// </summary>
        public void SetHeaderTextOfMedInsuCatalog(DataGridView dgv)
        {

            // Builds 28 columns. The trailing audit fields (vali_flag, rid, updt_time, crter_*,
            // crte_*, opter_*, opt_time, optins_no, poolarea_no) recur with identical field names
            // in the catalogue layouts that follow. A source that carries those audit fields
            // therefore fits the tail of each of them.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;

            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 300);
            AddDGVColumn(dgv, "医保目录名称", "hilist_name", 200);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 150);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "医疗收费项目类别", "med_chrgitm_type", 180);
            AddDGVColumn(dgv, "收费项目等级", "chrgitm_lv", 180);
            AddDGVColumn(dgv, "限制使用标志", "lmt_used_flag", 180);
            AddDGVColumn(dgv, "目录类别", "list_type", 150);
            AddDGVColumn(dgv, "医疗使用标志", "med_use_flag", 150);
            AddDGVColumn(dgv, "生育使用标志", "matn_used_flag", 150);
            AddDGVColumn(dgv, "医保目录使用类别", "hilist_use_type", 180);
            AddDGVColumn(dgv, "限复方使用类型", "lmt_cpnd_type", 150);
            AddDGVColumn(dgv, "五笔助记码", "wubi", 180);
            AddDGVColumn(dgv, "拼音助记码", "pinyin", 180);
            AddDGVColumn(dgv, "备注", "memo", 200);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 200);
            AddDGVColumn(dgv, "唯一记录号", "rid", 200);
            AddDGVColumn(dgv, "更新时间", "updt_time", 200);
            AddDGVColumn(dgv, "创建人", "crter_id", 200);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 200);
            AddDGVColumn(dgv, "创建时间", "crte_time", 200);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 200);
            AddDGVColumn(dgv, "经办人", "opter_id", 200);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 200);
            AddDGVColumn(dgv, "经办时间", "opt_time", 200);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }
        /// <summary>
        /// 医疗目录与医保目录对照信息
        /// </summary>
        public void SetHeaderTextOfMedInsuCorrespondenc(DataGridView dgv)
        {

            // Builds 19 columns pairing the medical catalogue code with the insurance catalogue
            // code, followed by the same audit tail as SetHeaderTextOfMedInsuCatalog.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "医疗目录编码", "med_list_codg", 200);
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 200);
            AddDGVColumn(dgv, "目录类别", "list_type", 150);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 150);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "备注", "memo", 300);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 200);
            AddDGVColumn(dgv, "唯一记录号", "rid", 200);
            AddDGVColumn(dgv, "更新时间", "updt_time", 200);
            AddDGVColumn(dgv, "创建人", "crter_id", 200);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 200);
            AddDGVColumn(dgv, "创建时间", "crte_time", 200);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 200);
            AddDGVColumn(dgv, "经办人", "opter_id", 200);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 200);
            AddDGVColumn(dgv, "经办时间", "opt_time", 200);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }

        /// <summary>
        /// 医保、医院、医疗目录对照信息
        /// </summary>
        public void SetHeaderTextOfMedInstCorrespondenc(DataGridView dgv)
        {

            // Builds 28 columns. The institution-side catalogue fields come first, then the
            // medical catalogue code and product details (aprvno, dosform, spec, pacspec), and the
            // audit tail last.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "定点医药机构编号", "fixmedins_code", 200);
            AddDGVColumn(dgv, "定点医药机构目录编号", "medins_list_codg", 200);
            AddDGVColumn(dgv, "定点医药机构目录名称", "medins_list_name", 200);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 200);
            AddDGVColumn(dgv, "目录类别", "list_type", 200);
            AddDGVColumn(dgv, "医疗目录编码", "med_list_codg", 200);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "批准文号", "aprvno", 200);
            AddDGVColumn(dgv, "剂型", "dosform", 200);
            AddDGVColumn(dgv, "除外内容", "exct_cont", 200);
            AddDGVColumn(dgv, "项目内涵", "item_cont", 200);
            AddDGVColumn(dgv, "计价单位", "prcunt", 200);
            AddDGVColumn(dgv, "规格", "spec", 200);
            AddDGVColumn(dgv, "包装规格", "pacspec", 200);
            AddDGVColumn(dgv, "备注", "memo", 200);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 200);
            AddDGVColumn(dgv, "唯一记录号", "rid", 200);
            AddDGVColumn(dgv, "更新时间", "updt_time", 200);
            AddDGVColumn(dgv, "创建人", "crter_id", 200);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 200);
            AddDGVColumn(dgv, "创建时间", "crte_time", 200);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 200);
            AddDGVColumn(dgv, "经办人", "opter_id", 200);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 200);
            AddDGVColumn(dgv, "经办时间", "opt_time", 200);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }

        /// <summary>
        /// 医保目录限价信息
        /// </summary>
        public void SetHeaderTextOfMedInsuFixedPrice(DataGridView dgv)
        {

            // Builds 20 columns. tabname appears here and in
            // SetHeaderTextOfMedInsuFirstPayProportion only. The price cap hilist_pric_uplmt_amt
            // is shown as the source gives it, because no number format is set on this layout.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 300);
            AddDGVColumn(dgv, "医保目录限价类型", "hilist_lmtpric_type", 200);
            AddDGVColumn(dgv, "医保目录超限处理方式", "overlmt_dspo_way", 200);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 200);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "医保目录定价上限金额", "hilist_pric_uplmt_amt", 200);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 100);
            AddDGVColumn(dgv, "唯一记录号", "rid", 300);
            AddDGVColumn(dgv, "更新时间", "updt_time", 180);
            AddDGVColumn(dgv, "创建人", "crter_id", 110);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 150);
            AddDGVColumn(dgv, "创建时间", "crte_time", 180);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 150);
            AddDGVColumn(dgv, "经办人", "opter_id", 110);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 150);
            AddDGVColumn(dgv, "经办时间", "opt_time", 180);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "表名", "tabname", 180);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }

        /// <summary>
        /// 医保目录自负比例信息
        /// </summary>
        public void SetHeaderTextOfMedInsuFirstPayProportion(DataGridView dgv)
        {

            // Builds 20 columns with the same audit tail as the price layout above. selfpay_prop
            // is shown unformatted, unlike the N2 format applied in SetHeaderTextOfClearing.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 220);
            AddDGVColumn(dgv, "医保目录自付比例人员类别", "selfpay_prop_psn_type", 210);
            AddDGVColumn(dgv, "目录自付比例类别", "selfpay_prop_type", 180);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 150);
            AddDGVColumn(dgv, "开始日期", "begndate", 180);
            AddDGVColumn(dgv, "结束日期", "enddate", 180);
            AddDGVColumn(dgv, "自付比例", "selfpay_prop", 110);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 110);
            AddDGVColumn(dgv, "唯一记录号", "rid", 250);
            AddDGVColumn(dgv, "更新时间", "updt_time", 180);
            AddDGVColumn(dgv, "创建人", "crter_id", 100);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 150);
            AddDGVColumn(dgv, "创建时间", "crte_time", 180);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 200);
            AddDGVColumn(dgv, "经办人", "opter_id", 200);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 150);
            AddDGVColumn(dgv, "经办时间", "opt_time", 180);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "表名", "tabname", 180);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }
        /// <summary>
        /// 定点医药机构信息
        /// </summary>
        public void SetHeaderTextOfMedicalInstitution(DataGridView dgv)
        {

            // Builds six columns and does not change AutoGenerateColumns, so extra columns may
            // appear on binding if the grid still has auto-generation on.
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "定点医药机构编号", "fixmedins_code", 180);
            AddDGVColumn(dgv, "定点医药机构名称", "fixmedins_name", 400);
            AddDGVColumn(dgv, "统一社会信用代码", "uscc", 200);
            AddDGVColumn(dgv, "定点医疗服务机构类型", "fixmedins_type", 200);
            AddDGVColumn(dgv, "医院等级", "hosp_lv", 100);
            AddDGVColumn(dgv, "除外内容", "exp_content", 200);
        }
        #endregion

        #region 医保字典查询状态专用方法

        /// <summary>
        /// 医保字典区域
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDictionary(DataGridView dgv)
        {
            // Builds 6 columns for the insurance dictionary rows. descripts, the long text, gets
            // 500 pixels. It is the same field name that AddDGVComboxColumn uses as its display
            // member.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "大类", "insuCode", 120);
            AddDGVColumn(dgv, "编码", "code", 120);
            AddDGVColumn(dgv, "名称", "descripts", 500);
            AddDGVColumn(dgv, "查找码", "pinyinSearchCode", 200);
            AddDGVColumn(dgv, "更新日期", "CreateDate", 150);
            AddDGVColumn(dgv, "更新时间", "CreateTime", 150);
        }


        /// <summary>
        /// 医保医疗服务
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfMedicalService(DataGridView dgv)
        {
            // Builds 15 columns without touching AutoGenerateColumns, so the grid's earlier
            // setting decides whether unlisted source fields also become columns. The two price
            // columns bind ChargeStandards and CeilingPrice under non-public-hospital price
            // headers.
            dgv.Columns.Clear();

            AddDGVColumn(dgv, "编码", "Code", 300);
            AddDGVColumn(dgv, "名称", "Name", 300);
            AddDGVColumn(dgv, "说明", "Instructions", 200);
            AddDGVColumn(dgv, "除外内容", "ExceptContent", 200);
            AddDGVColumn(dgv, "项目内涵", "Connotation", 200);
            AddDGVColumn(dgv, "非公立二级价格", "ChargeStandards",250);
            AddDGVColumn(dgv, "非公立三级价格", "CeilingPrice", 250);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 100);
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "收费等级", "ChargeItemLevel", 100);
            AddDGVColumn(dgv, "收费等级名称", "ChargeItemLevelName", 160);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
      
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 100);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 120);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);

        }

        /// <summary>
        /// 医保医用耗材
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfMaterials(DataGridView dgv)
        {
          
            // Builds 19 columns that mirror much of the drug layout, including DosageFormCode and
            // DosageFormName, plus consumable-specific fields such as Manufacturers.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv,"编码", "Code", 300);
            AddDGVColumn(dgv, "名称", "Name", 300);
            AddDGVColumn(dgv, "批准文号", "ApprovalNO", 200);
            
            AddDGVColumn(dgv, "剂型", "DosageFormCode", 100);
            AddDGVColumn(dgv, "剂型名称", "DosageFormName", 120);
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "说明", "Instructions", 200);
            AddDGVColumn(dgv, "除外内容", "ExceptContent", 200);
            AddDGVColumn(dgv, "项目内涵", "Connotation", 200);
            AddDGVColumn(dgv, "厂家", "Manufacturers", 120);
            AddDGVColumn(dgv, "包装单位", "UnitOfPackag", 120);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 120);
            AddDGVColumn(dgv, "收费等级", "ChargeItemLevel", 100);
            AddDGVColumn(dgv, "收费等级名称", "ChargeItemLevelName", 160);
            AddDGVColumn(dgv, "特殊药品标志", "SpecialFlag", 120);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 100);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 100);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);


        }


        /// <summary>
        /// 医保疾病病种目录
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDiagnose(DataGridView dgv)
        {
         
            // Builds only code and name columns. Name gets 500 pixels because diagnosis names are
            // the widest value shown.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;

            AddDGVColumn(dgv, "编码", "Code", 200);
            AddDGVColumn(dgv, "名称", "Name", 500);
        }


        #endregion

        #region 医院字典区域

        /// <summary>
        /// 设置医院项目与医保对照方法
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfMapping_HisDirectory(DataGridView dgv)
        {
            // Builds 12 columns placing the hospital item next to the center item it is mapped to.
            // The flag column shows the mapping state as raw text. The field string pprovalNo must
            // be present in the source under exactly that spelling for the approval-number column
            // to fill.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "序号", "tind", 50);
            AddDGVColumn(dgv, "医院编码", "itemCode", 300);
            AddDGVColumn(dgv, "医院名称", "itemDesc", 500);
            AddDGVColumn(dgv, "中心编码", "insuCode", 300);
            AddDGVColumn(dgv, "中心名称", "insuName", 500);
            AddDGVColumn(dgv, "对照状态", "flag", 120);

            AddDGVColumn(dgv, "规格", "spec", 200);
            AddDGVColumn(dgv, "收费大类", "ChargeItemLevelName", 70);
            AddDGVColumn(dgv, "单位", "itemUnitDesc", 70);
            AddDGVColumn(dgv, "价格", "itemPrice", 70);
            AddDGVColumn(dgv, "批准文号", "pprovalNo", 200);
            AddDGVColumn(dgv, "厂家", "ManfDesc", 120);
        }




        #endregion

        #region 待遇清算、费用明细查询区域
        /// <summary>
        /// 医保结算信息明细表
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfSettlList(DataGridView dgv)
        {
            // Builds 32 settlement columns, 24 of them amounts, balances or clearing fields. They
            // are shown without number formatting, so decimal places appear as the source stores
            // them.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "参保地", "insuplc_admdvs", 120);
            AddDGVColumn(dgv, "结算编号", "SettlementID", 200);
            AddDGVColumn(dgv, "就诊号", "MdtrtID", 200);
            AddDGVColumn(dgv, "姓名", "PatientName", 120);
            AddDGVColumn(dgv, "险种", "InsuranceType", 120);
            AddDGVColumn(dgv, "人员类别", "PersonType", 120);
            AddDGVColumn(dgv, "结算时间", "SettlementTime", 120);
            AddDGVColumn(dgv, "医疗类别", "MedicalType", 120);


            AddDGVColumn(dgv, "总金额", "Sumamt", 120);
            AddDGVColumn(dgv, "自付金额", "OwnPayAmount", 120);
            AddDGVColumn(dgv, "超限金额", "OverLimitAmount", 120);
            AddDGVColumn(dgv, "先行自付", "PreSelfPayAmount", 120);
            AddDGVColumn(dgv, "政策范围内金额", "InPolicyRangeAmount", 120);
            AddDGVColumn(dgv, "公务员补助金额", "CivilserviceAllowancePay", 120);
            AddDGVColumn(dgv, "大病补助金额", "SeriousIllnessPay", 120);
            AddDGVColumn(dgv, "大额补助金额", "LargeExpensesSupplementPay", 120);
            AddDGVColumn(dgv, "医疗救助金额", "MedicalAssistPay", 120);
            AddDGVColumn(dgv, "医院承担金额", "HospitalPartAmount", 120);
            AddDGVColumn(dgv, "其他支出金额", "OtherPay", 120);
            AddDGVColumn(dgv, "基金支付金额", "FundPaySumamt", 120);
            AddDGVColumn(dgv, "个人支付金额", "PersonPaySumamt", 120);
            AddDGVColumn(dgv, "现金支付金额", "PersonCashPay", 120);
            AddDGVColumn(dgv, "账户余额", "Balance", 120);
            AddDGVColumn(dgv, "共济账户支付金额", "AccountMutualAidAmount", 120);
            AddDGVColumn(dgv, "清算机构", "ClearingOrgan", 120);
            AddDGVColumn(dgv, "清算方式", "ClearingWay", 120);
            AddDGVColumn(dgv, "清算类型", "ClearingType", 120);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 120);
            AddDGVColumn(dgv, "医保编号", "PersonnelNO", 120);
            AddDGVColumn(dgv, "记录标志", "BillType", 120);
            AddDGVColumn(dgv, "门诊住院", "admType", 120);
            AddDGVColumn(dgv, "报文ID", "msgid", 120);

        }

        /// <summary>
        /// 定点医疗机构对账记录表
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfCheck(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医疗费总额", "medfee_sumamt", 150);
            AddDGVColumn(dgv, "基金支付总额", "fund_pay_sumamt", 200);
            AddDGVColumn(dgv, "个人账户支付金额", "acct_pay", 200);
            AddDGVColumn(dgv, "定点医药机构结算笔数", "fixmedins_setl_cnt", 280);

            AddDGVColumn(dgv, "清算类别", "clr_type", 100);
            AddDGVColumn(dgv, "接口ID", "Interface_dr", 80);
            AddDGVColumn(dgv, "结算经办机构", "setl_optins", 180);
            AddDGVColumn(dgv, "险种", "insutype", 100);
        }

        /// <summary>
        /// 本地对账清算列表
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfClearingLocal(DataGridView dgv)
        {
            // Builds 10 columns. medfee_sumamt is only 80 pixels, narrower than the other amount
            // columns, so large totals may be cut off until the column is resized.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医疗费总额", "medfee_sumamt", 80);
            AddDGVColumn(dgv, "基金支付总额", "fund_pay_sumamt", 200);
            AddDGVColumn(dgv, "医保认可费用总额", "med_sumfee", 300);
            AddDGVColumn(dgv, "个人账户支付金额", "acct_pay", 300);
            AddDGVColumn(dgv, "现金支付金额", "cash_payamt", 300);
            AddDGVColumn(dgv, "清算人次", "psntime", 100);
            AddDGVColumn(dgv, "清算类别", "clr_type", 120);
    

            AddDGVColumn(dgv, "医疗类别", "med_type", 80);
            AddDGVColumn(dgv, "结算经办机构", "setl_optins", 80);
            AddDGVColumn(dgv, "险种", "insutype", 80);
        }



        /// <summary>
        /// 异地结算对账记录
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfClearingAllopatry(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医疗费总额", "medfee_sumamt", 200);
            AddDGVColumn(dgv, "经办机构支付总额", "optins_pay_sumamt", 200);
            AddDGVColumn(dgv, "清算人次", "psntime", 100);
            AddDGVColumn(dgv, "开始时间", "BEGNDATE", 120);
            AddDGVColumn(dgv, "截止时间", "ENDDATE", 80);
            
            AddDGVColumn(dgv, "操作员", "OPTER_NAME", 80);
            AddDGVColumn(dgv, "经办机构", "FIXMEDINS_NO", 150);
            AddDGVColumn(dgv, "月结算申请流水号", "MON_SETL_APPY_ID", 150);
        }


        /// <summary>
        /// 医保清算
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfClearing(DataGridView dgv)
        {
            // Builds 8 columns. Clearing first guarantees that the fund total added next becomes
            // index 0, which the following format line depends on.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "基金支付总额", "fund_pay_sumamt", 300);
            // Formats column 0 with the standard "N2" pattern, which shows group separators and
            // two decimals; for example, 12345.678 shows as "12,345.68" under an English culture.
            // The format applies only when the bound value is numeric, because a string value is
            // shown unchanged. Inserting any column before the fund total would move the format
            // onto that column.
            dgv.Columns[0].DefaultCellStyle.Format = "N2";
            AddDGVColumn(dgv, "个人账户支付金额", "acct_pay", 300);
            AddDGVColumn(dgv, "医疗类别", "med_type", 120);
            AddDGVColumn(dgv, "医疗类别名称", "med_type_name", 80);
            AddDGVColumn(dgv, "清算类别", "clr_type", 120);
            AddDGVColumn(dgv, "结算经办机构", "setl_optins", 80);
            // This column repeats the header "结算经办机构" used one line above. The first column shows
            // the code and this one shows the name, and only their field strings distinguish them.
            AddDGVColumn(dgv, "结算经办机构", "setl_optins_name", 100);
            AddDGVColumn(dgv, "险种", "insutype", 80);
        }



        /// <summary>
        /// 医保清算数据
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfClearingData(DataGridView dgv)
        {
            // Builds 17 columns describing a clearing application: who, when, which period
            // (ClearYearMonth), how many visits (PersonTime), and the split of amounts into fund,
            // cash and account payments.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "接口ID", "InterfaceDr", 80);
            AddDGVColumn(dgv, "清算ID", "ApplyID", 200);
            AddDGVColumn(dgv, "发生时间", "OccurTime", 200);
            AddDGVColumn(dgv, "清算类别", "ClrType", 200);
            AddDGVColumn(dgv, "清算方式", "ClrWay", 100);
       
            AddDGVColumn(dgv, "清算年月", "ClearYearMonth", 100);
            AddDGVColumn(dgv, "清算人次", "PersonTime", 120);
            AddDGVColumn(dgv, "总金额", "Sumamt", 120);
            AddDGVColumn(dgv, "医保认可金额", "MedAcceptSumamt", 120);
            AddDGVColumn(dgv, "基金支付金额", "FundPay", 120);
            AddDGVColumn(dgv, "现金支付金额", "CashPay", 120);
            AddDGVColumn(dgv, "账户支付金额", "AccountPay", 120);
            AddDGVColumn(dgv, "开始时间", "Begndate", 120);
            AddDGVColumn(dgv, "截止时间", "Enddate", 120);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 120);
            AddDGVColumn(dgv, "经办人", "Operator", 120);
            AddDGVColumn(dgv, "交易编码", "InsuBusinessID", 120);

        }
        /// <summary>
        /// 异地就医数据对账
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfOthPlcCheck(DataGridView dgv)
        {
            // Builds 9 columns in PascalCase field names that match those of
            // SetHeaderTextOfSettlList (PatientName, PersonnelNO, Sumamt, FundPaySumamt,
            // SettlementID, MdtrtID). A source shaped for one of these layouts therefore fills the
            // shared columns of the other.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "人员姓名", "PatientName", 120);
            AddDGVColumn(dgv, "人员编号", "PersonnelNO", 200);
            AddDGVColumn(dgv, "医疗费总额", "Sumamt", 180);
            AddDGVColumn(dgv, "基金支付总额", "FundPaySumamt", 200);
            AddDGVColumn(dgv, "个人账户支付", "AccountPaySumamt", 200);
            AddDGVColumn(dgv, "就诊结算时间", "SettlementTime", 300);
            AddDGVColumn(dgv, "交易类型", "BillType", 100);
            AddDGVColumn(dgv, "就诊顺序号", "MdtrtID", 200);
            AddDGVColumn(dgv, "结算流水号", "SettlementID", 200);

        }
        #endregion



        #region 费用菜单项

        /// <summary>
        /// 设置HIS结算方式
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfHisSettlRec(DataGridView dgv)
        {
            // Builds 11 columns for the HIS-side settlement records, again reusing the PascalCase
            // settlement field names, so the same record shape fits this grid and the settlement
            // list.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "就诊ID", "AdmID", 80);
            AddDGVColumn(dgv, "医保登记号", "MdtrtID", 200);
            AddDGVColumn(dgv, "结算ID", "SettlementID", 200);
            AddDGVColumn(dgv, "医保个人编号", "PersonnelNO", 200);
            AddDGVColumn(dgv, "姓名", "PatientName", 100);
            AddDGVColumn(dgv, "结算时间", "SettlementTime", 180);
            AddDGVColumn(dgv, "总费用", "Sumamt", 120);
            AddDGVColumn(dgv, "账户支付", "AccountPaySumamt", 80);
            AddDGVColumn(dgv, "现金支付", "PersonCashPay", 80);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 80);
            AddDGVColumn(dgv, "单据类型", "BillType", 80);

        }

        /// <summary>
        /// 设置中心结算方式
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDgvCenterSetlRec(DataGridView dgv)
        {

            // Builds 11 columns from the center's reconciliation result fields and leaves
            // AutoGenerateColumns untouched. stmt_rslt is 50 pixels wide, so only short result
            // codes fit without resizing.
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "序号", "sn", 50);
            AddDGVColumn(dgv, "个人编号", "psn_no", 200);
            AddDGVColumn(dgv, "医保就诊号", "mdtrt_id", 200);
            AddDGVColumn(dgv, "结算ID", "setl_id", 200);
            AddDGVColumn(dgv, "报文ID", "msgid", 200);
            AddDGVColumn(dgv, "结果", "stmt_rslt", 50);
            AddDGVColumn(dgv, "退费结算标志", "refd_setl_flag", 120);
            AddDGVColumn(dgv, "备注", "memo", 200);
            AddDGVColumn(dgv, "总费用", "medfee_sumamt", 120);
            AddDGVColumn(dgv, "基金支付", "fund_pay_sumamt", 120);
            AddDGVColumn(dgv, "账户支付", "acct_pay", 120);

        }

        /// <summary>
        /// Lays out a two-column code/name grid. It uses the same Code and Name field names as the
        /// dictionary layouts, so any source exposing those two fields can be shown with it.
        /// </summary>
        public void SetAdmdvsData(DataGridView dgv)
        {
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;

            AddDGVColumn(dgv, "编码", "Code", 150);
            AddDGVColumn(dgv, "名称", "Name", 300);
        }
        /// <summary>
        /// 住院信息查询
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfMedInsuHosPerInfo(DataGridView dgv)
        {
            // Builds 18 inpatient columns. The address and employer columns get 500 pixels each,
            // so the total width (about 5,000 pixels) exceeds a normal window and the grid scrolls
            // horizontally.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "HIS住院号", "InHospNo", 120);
            AddDGVColumn(dgv, "HIS就诊号", "Adm_Dr", 120);
            AddDGVColumn(dgv, "医保住院号", "MdtrtID", 120);
            AddDGVColumn(dgv, "姓名", "PatientName", 120);
            AddDGVColumn(dgv, "年龄", "Age", 120);
            AddDGVColumn(dgv, "性别", "Gend", 120);
            AddDGVColumn(dgv, "参保地", "insuplcAdmdvs", 120);
            AddDGVColumn(dgv, "身份证号", "PsnCertNO", 350);
            AddDGVColumn(dgv, "现住址", "Address", 500);
            AddDGVColumn(dgv, "单位或地址", "EmpName", 500);
            AddDGVColumn(dgv, "医保类型", "PsnType", 300);
            AddDGVColumn(dgv, "病人部门名称", "AdmInDepName", 350);
            AddDGVColumn(dgv, "床号", "AdmBed", 120);
            AddDGVColumn(dgv, "入院诊断", "MainDiagName", 400);
            AddDGVColumn(dgv, "床位医生", "AttendDoctorNO", 350);
            AddDGVColumn(dgv, "门诊医生", "ChiefPhyDocName", 350);
            AddDGVColumn(dgv, "入院登记人姓名", "OpertName", 350);
            AddDGVColumn(dgv, "入院登记时间", "RegDate", 350);
            
        }



        /// <summary>
        /// 门诊特殊用药显示信息
        /// </summary>
        public void SetHeaderTextOfPersonDrugApplyInfo(DataGridView dgv)
        {
            // Shows only the start and end dates of a special-drug application. The drug details
            // and hospital lists go in separate grids laid out by the two methods below.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
        }
        /// <summary>
        /// Binds camelCase field names (hilistCode, hilistName), unlike the underscore names used
        /// by most catalogue layouts. The source must use this spelling.
        /// </summary>
        public void SetHeaderTextOfPersonDrugApplyDetailInfo(DataGridView dgv)
        {
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "药品编码", "hilistCode", 200);
            AddDGVColumn(dgv, "药品名称", "hilistName", 200);

        }

        public void SetHeaderTextOfPersonDrugApplyHosInfo(DataGridView dgv)
        {
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "定点医药机构编号", "fixmedinsCode", 200);
            AddDGVColumn(dgv, "定点医药机构名称", "fixmedinsName", 200);
        }
        /// <summary>
        /// 门诊特殊用药申请上传
        /// </summary>
        public void SetHeaderTextOfPerUseDrugInfo(DataGridView dgv)
        {
            // Builds 33 fee-detail columns. Widths vary from 120 to 500 pixels (cnt is 350, pric
            // and chrgitm_lv are 500), so column width here does not follow value length.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "费用明细流水号", "feedetl_sn", 120);
            AddDGVColumn(dgv, "处方/医嘱号", "rx_drord_no", 120);
            AddDGVColumn(dgv, "定点医药机构编号", "fixmedins_code", 120);
            AddDGVColumn(dgv, "定点医药机构名称", "fixmedins_name", 120);
            AddDGVColumn(dgv, "人员编号", "psn_no", 120);
            AddDGVColumn(dgv, "医疗类别", "med_type", 120);
            AddDGVColumn(dgv, "费用发生时间", "fee_ocur_time", 120);
            AddDGVColumn(dgv, "数量", "cnt", 350);
            AddDGVColumn(dgv, "单价", "pric", 500);
            AddDGVColumn(dgv, "收费项目等级", "chrgitm_lv", 500);
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 300);
            AddDGVColumn(dgv, "医保目录名称", "hilist_name", 350);
            AddDGVColumn(dgv, "目录类别", "list_type", 120);
            AddDGVColumn(dgv, "医疗目录编码", "med_list_codg", 400);
            AddDGVColumn(dgv, "定点医药机构目录编号", "medins_list_codg", 350);
            AddDGVColumn(dgv, "定点医药机构目录名称", "medins_list_name", 350);
            AddDGVColumn(dgv, "医疗收费项目类别", "med_chrgitm_type", 350);
            AddDGVColumn(dgv, "商品名", "prodname", 350);

            AddDGVColumn(dgv, "规格", "spec", 120);
            AddDGVColumn(dgv, "剂型名称", "dosform_name", 120);
            AddDGVColumn(dgv, "限制使用标志", "lmt_used_flag", 120);
            AddDGVColumn(dgv, "医疗机构制剂标志", "hosp_prep_flag", 350);
            AddDGVColumn(dgv, "医院审批标志", "hosp_appr_flag", 500);
            AddDGVColumn(dgv, "中药使用方式", "tcmdrug_used_way", 500);
            AddDGVColumn(dgv, "生产地类别", "prodplac_type", 300);
            AddDGVColumn(dgv, "基本药物标志", "bas_medn_flag", 350);
            AddDGVColumn(dgv, "医保谈判药品标志", "hi_nego_drug_flag", 120);
            AddDGVColumn(dgv, "儿童用药标志", "chld_medc_flag", 400);
            AddDGVColumn(dgv, "外检标志", "etip_flag", 350);
            AddDGVColumn(dgv, "外检医院编码", "etip_hosp_code", 350);
            AddDGVColumn(dgv, "出院带药标志", "dscg_tkdrug_flag", 350);
            AddDGVColumn(dgv, "目录特项标志", "list_sp_item_flag", 350);
            AddDGVColumn(dgv, "生育费用标志", "matn_fee_flag", 350);
         
        }

        /// <summary>
        /// Builds five equal 120-pixel columns for trace-code records. parentCode links each code
        /// to the code one packaging level up.
        /// </summary>
        public void SetHeaderTextOfTraceCodeInfo(DataGridView dgv)
        {
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "追溯码", "code", 120);
            AddDGVColumn(dgv, "追溯码等级", "codeLevel", 120);
            AddDGVColumn(dgv, "追溯码包装等级", "codePackLevel", 120);
            AddDGVColumn(dgv, "追溯码状态", "status", 120);
            AddDGVColumn(dgv, "父码（上一层级追溯码）", "parentCode", 120);
        }
        /// <summary>
        /// 门诊结算查询
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfSetlSelectRec(DataGridView dgv)
        {
            // Builds 94 settlement-query columns. Seven of them are wider than 80 pixels, adding
            // up to 1,100 pixels, and the other 87 are 80 pixels each, adding up to 6,960, for
            // 8,060 pixels in total. At 80 pixels most values are cut off, so this grid is a
            // natural candidate for DatagridviewColumnWidthAdaptation after binding.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "结算ID", "setl_id", 80);
            AddDGVColumn(dgv, "医药机构结算ID", "medins_setl_id", 200);
            AddDGVColumn(dgv, "就诊ID", "mdtrt_id", 200);
            AddDGVColumn(dgv, "原结算ID", "init_setl_id", 200);
            AddDGVColumn(dgv, "人员参保关系ID", "psn_insu_rlts_id", 100);
            AddDGVColumn(dgv, "人员编号", "psn_no", 100);
            AddDGVColumn(dgv, "人员姓名", "psn_name", 180);
            AddDGVColumn(dgv, "人员证件类型", "psn_cert_type", 120);
            AddDGVColumn(dgv, "证件号码", "certno", 80);
            AddDGVColumn(dgv, "性别", "gend", 80);
            AddDGVColumn(dgv, "民族", "naty", 80);
            AddDGVColumn(dgv, "出生日期", "brdy", 80);
            AddDGVColumn(dgv, "年龄", "age", 80);
            AddDGVColumn(dgv, "险种类型", "insutype", 80);
            AddDGVColumn(dgv, "人员类别", "psn_type", 80);
            AddDGVColumn(dgv, "公务员标志", "cvlserv_flag", 80);
            AddDGVColumn(dgv, "公务员等级", "cvlserv_lv", 80);
            AddDGVColumn(dgv, "特殊人员类型", "sp_psn_type", 80);
            AddDGVColumn(dgv, "特殊人员类型等级", "sp_psn_type_lv", 80);
            AddDGVColumn(dgv, "缴费档次", "clct_grde", 80);
            AddDGVColumn(dgv, "灵活就业标志", "flxempe_flag", 80);
            AddDGVColumn(dgv, "新生儿标志", "nwb_flag", 80);
            AddDGVColumn(dgv, "参保所属医保区划", "insu_admdvs", 80);
            AddDGVColumn(dgv, "单位编号", "emp_no", 80);
            AddDGVColumn(dgv, "单位名称", "emp_name", 80);
            AddDGVColumn(dgv, "单位类型", "emp_type", 80);
            AddDGVColumn(dgv, "经济类型", "econ_type", 80);
            AddDGVColumn(dgv, "所属行业", "afil_indu", 80);
            AddDGVColumn(dgv, "隶属关系", "afil_rlts", 80);
            AddDGVColumn(dgv, "单位管理类型", "emp_mgt_type", 80);
            AddDGVColumn(dgv, "支付地点类别", "pay_loc", 80);
            AddDGVColumn(dgv, "定点医药机构编号", "fixmedins_code", 80);
            AddDGVColumn(dgv, "定点医药机构名称", "fixmedins_name", 80);
            AddDGVColumn(dgv, "医院等级", "hosp_lv", 80);
            AddDGVColumn(dgv, "定点归属医保区划", "fix_blng_admdvs", 80);
            AddDGVColumn(dgv, "限价医院等级", "lmtpric_hosp_lv", 80);
            AddDGVColumn(dgv, "起付线医院等级", "dedc_hosp_lv", 80);
            AddDGVColumn(dgv, "开始日期", "begndate", 80);
            AddDGVColumn(dgv, "结束日期", "enddate", 80);
            AddDGVColumn(dgv, "结算时间", "setl_time", 80);
            AddDGVColumn(dgv, "就诊凭证类型", "mdtrt_cert_type", 80);
            AddDGVColumn(dgv, "就诊凭证编号", "mdtrt_cert_no", 80);
            AddDGVColumn(dgv, "医疗类别", "med_type", 80);
            AddDGVColumn(dgv, "结算类别", "setl_type", 80);
            AddDGVColumn(dgv, "清算类别", "clr_type", 80);
            AddDGVColumn(dgv, "清算方式", "clr_way", 80);
            AddDGVColumn(dgv, "个人结算方式", "psn_setlway", 80);
            AddDGVColumn(dgv, "清算经办机构", "clr_optins", 80);
            AddDGVColumn(dgv, "医疗费总额", "medfee_sumamt", 80);
            AddDGVColumn(dgv, "全自费金额", "fulamt_ownpay_amt", 80);
            AddDGVColumn(dgv, "超限价自费费用", "overlmt_selfpay", 80);
            AddDGVColumn(dgv, "先行自付金额", "preselfpay_amt", 80);
            AddDGVColumn(dgv, "符合范围金额", "inscp_amt", 80);
            AddDGVColumn(dgv, "起付标准", "dedc_std", 80);
            AddDGVColumn(dgv, "本次起付线", "crt_dedc", 80);
            AddDGVColumn(dgv, "实际支付起付线", "act_pay_dedc", 80);
            AddDGVColumn(dgv, "统筹基金支出", "hifp_pay", 80);
            AddDGVColumn(dgv, "基本医疗统筹支付比例", "pool_prop_selfpay", 80);
            AddDGVColumn(dgv, "医保认可费用总额", "hi_agre_sumfee", 80);
            AddDGVColumn(dgv, "公务员医疗补助基金支出", "cvlserv_pay", 80);
            AddDGVColumn(dgv, "补充医疗保险基金支出", "hifes_pay", 80);
            AddDGVColumn(dgv, "大病补充医疗保险基金支出", "hifmi_pay", 80);
            AddDGVColumn(dgv, "大额医疗补助基金支出", "hifob_pay", 80);
            AddDGVColumn(dgv, "伤残人员医疗保障基金支出", "hifdm_pay", 80);
            AddDGVColumn(dgv, "医疗救助基金支出", "maf_pay", 80);
            AddDGVColumn(dgv, "其它基金支付", "othfund_pay", 80);
            AddDGVColumn(dgv, "基金支付总额", "fund_pay_sumamt", 80);
            AddDGVColumn(dgv, "个人支付金额", "psn_pay", 80);
            AddDGVColumn(dgv, "个人账户支出", "acct_pay", 80);
            AddDGVColumn(dgv, "现金支付金额", "cash_payamt", 80);
            AddDGVColumn(dgv, "自费中医院负担部分", "ownpay_hosp_part", 80);
            AddDGVColumn(dgv, "医保卡余额", "balc", 80);
            AddDGVColumn(dgv, "账户共济支付金额", "acct_mulaid_pay", 80);
            AddDGVColumn(dgv, "退费结算标志", "refd_setl_flag", 80);
            AddDGVColumn(dgv, "计算住院次数标志", "cal_ipt_cnt", 80);
            AddDGVColumn(dgv, "结算现金支付方式", "setl_cashpay_way", 80);
            AddDGVColumn(dgv, "年度", "year", 80);
            AddDGVColumn(dgv, "病种编号", "dise_no", 80);
            AddDGVColumn(dgv, "病种名称", "dise_name", 80);
            AddDGVColumn(dgv, "发票号", "invono", 80);
            AddDGVColumn(dgv, "零星报销原因", "manl_reim_rea", 80);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 80);
            AddDGVColumn(dgv, "备注", "memo", 80);
            AddDGVColumn(dgv, "数据唯一记录号", "rid", 80);
            AddDGVColumn(dgv, "数据更新时间", "updt_time", 80);
            AddDGVColumn(dgv, "创建人ID", "crter_id", 80);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 80);
            AddDGVColumn(dgv, "数据创建时间", "crte_time", 80);
            AddDGVColumn(dgv, "创建机构编号", "crte_optins_no", 80);
            AddDGVColumn(dgv, "经办人ID", "opter_id", 80);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 80);
            AddDGVColumn(dgv, "经办时间", "opt_time", 80);
            AddDGVColumn(dgv, "经办机构编号", "optins_no", 80);
            AddDGVColumn(dgv, "统筹区编号", "poolarea_no", 80);

        }
        /// <summary>
        /// 门诊结算对账数据
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfSetlSelectPageRec(DataGridView dgv)
        {
            // Builds 18 columns, all 80 pixels wide, in PascalCase field names. MSGID is spelled
            // in capitals here, unlike msgid in the other layouts, so the source must supply that
            // spelling.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();

            AddDGVColumn(dgv, "医疗类别", "MedicalType", 80);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 80);
            AddDGVColumn(dgv, "账单标志", "BillType", 80);
            AddDGVColumn(dgv, "就诊ID", "MdtrtID", 80);
            AddDGVColumn(dgv, "结算ID", "SettlementID", 80);
            AddDGVColumn(dgv, "个人编号", "PersonnelNO", 80);
            AddDGVColumn(dgv, "姓名", "PatientName", 80);
            AddDGVColumn(dgv, "证件号", "CertificateNO", 80);
            AddDGVColumn(dgv, "性别", "Gender", 80);
            AddDGVColumn(dgv, "险种", "InsuranceType", 80);
            AddDGVColumn(dgv, "结算时间", "SettlementDateTime", 80);
            AddDGVColumn(dgv, "总费用", "Sumamt", 80);
            AddDGVColumn(dgv, "基金支付总额", "FundPaySumamt", 80);
            AddDGVColumn(dgv, "账户支付", "AccountPaySumamt", 80);
            AddDGVColumn(dgv, "现金支付", "PersonCashPay", 80);
            AddDGVColumn(dgv, "清算区划", "ClearingOrgan", 80);
            AddDGVColumn(dgv, "清算类别", "ClearingType", 80);
            AddDGVColumn(dgv, "报文ID", "MSGID", 80);
        }
        #endregion




        /// <summary>
        /// DataGridView列宽度自适应方法
        /// </summary>
        /// <param name="dgv">DataGridView对象</param>
        public void DatagridviewColumnWidthAdaptation(DataGridView dgv)
        {
            // Sums the widths the columns take once fitted to their content. The loop must finish
            // before the mode is chosen, because the choice compares the whole sum with the grid
            // width.
            int totalLength = 0; //递增计算
            // Turning off auto-generation here keeps a later rebind from adding source fields as
            // new columns on top of the layout being sized.
            dgv.AutoGenerateColumns = false;
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                // AllCells fits each column to its header and every row present, not just the
                // visible ones. The result therefore depends on the data bound at the time of the
                // call, and the work grows with the row count. On an empty grid only the header
                // text sets the width.
                dgv.AutoResizeColumn(i, DataGridViewAutoSizeColumnMode.AllCells);
                totalLength += dgv.Columns[i].Width;
            }
            // For example, fitted widths of 200, 150 and 100 sum to 450. A grid 400 pixels wide
            // takes the first branch, and a grid 600 pixels wide takes the second. Size.Width is
            // the whole control, so borders and row headers count as available room.
            if (totalLength > dgv.Size.Width)
            {
                // When the content is wider than the grid, columns keep sizing to the displayed
                // cells, and the surplus is reached by horizontal scrolling.
                dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            }
            else
            {
                // When everything fits, Fill stretches the columns so they cover the full grid
                // width and no empty area is left to the right.
                dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            // Forces a redraw so the new widths appear at once instead of on the next paint.
            dgv.Refresh();
            
          
        }

        /// <summary>
        /// Lays out one 500-pixel column of rule names and hides both header strips, so the grid
        /// looks like a plain list. No other method sets ColumnHeadersVisible back to true. A grid
        /// laid out here and later reused with another setter therefore keeps its column headers
        /// hidden.
        /// </summary>
        public void SetHeaderTextOfPAIPAVolaItem(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "规则名称", "rule_name", 500);
            dgv.ColumnHeadersVisible = false;
            dgv.RowHeadersVisible = false;
        }

        /// <summary>
        /// Builds six violation-detail columns and hides only the row headers. Column headers stay
        /// as the grid had them, so they remain hidden if SetHeaderTextOfPAIPAVolaItem ran on this
        /// same grid earlier.
        /// </summary>
        public void SetHeaderTextOfPAIPAVolaDetailDtos(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医保就诊号", "mdtrt_id", 200);
            AddDGVColumn(dgv, "违规明细标识", "jrd_id", 300);
            AddDGVColumn(dgv, "处方(医嘱)标识", "rx_id", 120);
            AddDGVColumn(dgv, "HIS就真号", "patn_id", 200);
            AddDGVColumn(dgv, "违规金额", "vola_amt", 200);
            AddDGVColumn(dgv, "违规明细类型", "vola_item_type", 120);
            
            dgv.RowHeadersVisible = false;
        }

        /// <summary>
        /// 设置待遇检查的内容
        /// </summary>
        public void SetTreatmentEnjoyVerify(DataGridView dgv)
        {
            // Builds 8 columns of treatment-eligibility results. The 备注 (remarks) header reads
            // exp_content, the same field name SetHeaderTextOfMedicalInstitution uses for its
            // exception-content column.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "人员编号", "psn_no", 150);
            AddDGVColumn(dgv, "待遇检查类型(基金项检查)", "trt_chk_type", 150);
            AddDGVColumn(dgv, "基金支付类型", "fund_pay_type", 200);
            AddDGVColumn(dgv, "是否享受", "trt_enjymnt_flag", 80);
            AddDGVColumn(dgv, "开始时间", "begndate", 150);
            AddDGVColumn(dgv, "结束时间", "enddate", 150);
            AddDGVColumn(dgv, "待遇检查结果", "trt_chk_rslt", 200);
            AddDGVColumn(dgv, "备注", "exp_content",150);
        }


        /// <summary>
        /// 判断his流水表
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfHISRegister(DataGridView dgv)
        {

            // Builds 9 columns for HIS visit records in camelCase field names. patSex gets 300
            // pixels while patName gets 80, so widths here are set per column rather than from
            // expected content length.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "ID", "id", 80);
            AddDGVColumn(dgv, "就诊PatID", "patID", 300);
            AddDGVColumn(dgv, "就诊AdmID", "admID", 300);

            AddDGVColumn(dgv, "姓名", "patName", 80);
            AddDGVColumn(dgv, "性别", "patSex", 300);
            AddDGVColumn(dgv, "接诊科室", "loc", 250);
            AddDGVColumn(dgv, "接诊医生", "doc", 250);
            AddDGVColumn(dgv, "接诊时间", "dateTime", 250);
            AddDGVColumn(dgv, "处方编号", "prescNo", 250);
        }
        /// <summary>
        /// 判断his流水表
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfHISPrescFee(DataGridView dgv)
        {

            // Builds 16 prescription-fee columns. The field names (drugGenname, medcWayCodg,
            // usedFrquName and others) are the same camelCase names used by
            // SetHeaderTextOfPresDetlListInfo, so one item shape can fill either grid.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "名称", "medDesc", 80);
            AddDGVColumn(dgv, "药品类别", "medCat", 300);
            AddDGVColumn(dgv, "通用名", "drugGenname", 300);

            AddDGVColumn(dgv, "剂型名称", "drugDosform", 80);
            AddDGVColumn(dgv, "规格", "drugSpec", 300);
            AddDGVColumn(dgv, "用法编码", "medcWayCodg", 250);
            AddDGVColumn(dgv, "用法名称", "medcWayDscr", 250);
            AddDGVColumn(dgv, "数量", "drugCnt", 250);
            AddDGVColumn(dgv, "药品剂量单位", "drugDosunt", 250);
            AddDGVColumn(dgv, "总量", "drugTotlcnt", 250);
            AddDGVColumn(dgv, "总量单位", "drugTotlcntEmp", 250);
            AddDGVColumn(dgv, "剂量", "sinDoscnt", 250);
            AddDGVColumn(dgv, "剂量单位", "sinDosunt", 250);
            AddDGVColumn(dgv, "给药方法编码", "usedFrquCodg", 250);
            AddDGVColumn(dgv, "给药方法名称", "usedFrquName", 250);
            AddDGVColumn(dgv, "医院审批标志", "hospApprFlag", 250);

        }

        /// <summary>
        /// Builds 24 columns for uploaded prescriptions. RxStasName is bound twice, first as a
        /// short 80-pixel status column near the front and again as a 250-pixel status-name column
        /// further right. Both show the same value, and both columns get the same Name.
        /// </summary>
        public void SetHeaderTextOfPresUploadInfo(DataGridView dgv)
        {

            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "记录ID", "ID", 80);
            AddDGVColumn(dgv, "状态", "RxStasName", 80);
            AddDGVColumn(dgv, "医保就诊ID", "MdtrtID", 200);
            AddDGVColumn(dgv, "HIS就诊号", "Adm_Dr", 200);
            
            AddDGVColumn(dgv, "医保处方编号", "HiRxno", 180);
            AddDGVColumn(dgv, "处方追溯码", "RxTraceCode", 300);
            AddDGVColumn(dgv, "姓名", "PatnName", 250);
            AddDGVColumn(dgv, "证件号码", "Certno", 250);
            AddDGVColumn(dgv, "医疗机构编号", "FixmedinsCode",250);
            AddDGVColumn(dgv, "开方医保医师代码", "DrCode", 250);
            AddDGVColumn(dgv, "证件类型", "PsnCertType", 250);
            AddDGVColumn(dgv, "开方医师姓名", "PrscDrName",250);
            AddDGVColumn(dgv, "审方药师科室名称", "PharDeptName", 250);
            AddDGVColumn(dgv, "审方药师姓名", "PharName", 250);
            AddDGVColumn(dgv, "医疗机构药师审方时间", "PharChkTime", 250);
            AddDGVColumn(dgv, "发生时间", "OccurTime", 250);
            AddDGVColumn(dgv, "医保处方状态编码", "RxStasCodg", 250);
            AddDGVColumn(dgv, "医保处方状态名称", "RxStasName", 250);
            AddDGVColumn(dgv, "撤销医师的医保医师代码", "UndrCode", 250);
            AddDGVColumn(dgv, "撤销医师姓名", "UndoDrName", 250);
            AddDGVColumn(dgv, "撤销医师证件类型", "UndoDrCertType", 250);
            AddDGVColumn(dgv, "撤销医师证件号码", "UndoDrCertno", 250);
            AddDGVColumn(dgv, "撤销原因描述", "UndoRea", 250);
            AddDGVColumn(dgv, "撤销时间", "UndoTime", 250);
        }



        /// <summary>
        /// Builds 17 columns that reuse the upload-record fields of SetHeaderTextOfPresUploadInfo.
        /// The difference is that the short status column at index 1 reads Upload instead of
        /// RxStasName, and the undo fields are left out.
        /// </summary>
        public void SetHeaderTextOfPresUploadProcessInfo(DataGridView dgv)
        {

            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "记录ID", "ID", 80);
            AddDGVColumn(dgv, "状态", "Upload", 80);
            AddDGVColumn(dgv, "医保就诊ID", "MdtrtID", 200);
            AddDGVColumn(dgv, "HIS就诊号", "Adm_Dr", 200);
            
            AddDGVColumn(dgv, "医保处方编号", "HiRxno", 180);
            AddDGVColumn(dgv, "处方追溯码", "RxTraceCode", 300);
            AddDGVColumn(dgv, "姓名", "PatnName", 250);
            AddDGVColumn(dgv, "证件号码", "Certno", 250);
            AddDGVColumn(dgv, "医疗机构编号", "FixmedinsCode", 250);
            AddDGVColumn(dgv, "开方医保医师代码", "DrCode", 250);
            AddDGVColumn(dgv, "证件类型", "PsnCertType", 250);
            AddDGVColumn(dgv, "开方医师姓名", "PrscDrName", 250);
            AddDGVColumn(dgv, "审方药师科室名称", "PharDeptName", 250);
            AddDGVColumn(dgv, "审方药师姓名", "PharName", 250);
            AddDGVColumn(dgv, "医疗机构药师审方时间", "PharChkTime", 250);
            AddDGVColumn(dgv, "发生时间", "OccurTime", 250);

            AddDGVColumn(dgv, "医保处方状态名称", "RxStasName", 250);


        }


        /// <summary>
        /// Builds seven columns for the audit result of one insurance prescription. The review
        /// opinion rxChkOpnn gets only 180 pixels, so longer comments are cut off.
        /// </summary>
        public void SetHeaderTextOfPresPresAuditResults(DataGridView dgv)
        {

            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医保处方编号", "hiRxno", 100);
            AddDGVColumn(dgv, "处方审核状态代码", "rxChkStasCodg", 100);
            AddDGVColumn(dgv, "处方审核状态", "rxChkStasName", 200);
            AddDGVColumn(dgv, "处方审核意见", "rxChkOpnn", 180);
            AddDGVColumn(dgv, "处方审核时间", "rxChkTime", 300);
            AddDGVColumn(dgv, "医保药师姓名", "pharName", 80);
            AddDGVColumn(dgv, "医保药师代码", "pharCode", 200);             
        }

        /// <summary>
        /// Builds 14 columns in PascalCase field names, except prscDrName, which starts with a
        /// lower-case letter. The source must supply that exact spelling for the doctor-name column
        /// to fill.
        /// </summary>
        public void SetHeaderTextOfPresPresCheckInfo(DataGridView dgv)
        {

            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "HIS处方号", "HospRxno", 80);
            AddDGVColumn(dgv, "医保处方号", "HiRxno", 80);
            AddDGVColumn(dgv, "医保就诊ID", "MdtrtId", 100);
            AddDGVColumn(dgv, "人员名称", "PatnName", 200);
            AddDGVColumn(dgv, "人员证件类型", "PsnCertType", 100);
            AddDGVColumn(dgv, "证件号码", "Certno", 100);
            AddDGVColumn(dgv, "医疗类别", "MedType", 70);
            AddDGVColumn(dgv, "住院/门诊号", "IptOtpNo", 70);
            AddDGVColumn(dgv, "开方科室名称", "PrscDeptName", 70);
            AddDGVColumn(dgv, "开方医师姓名", "prscDrName", 70);
            AddDGVColumn(dgv, "就诊时间", "MdtrtTime", 70);
            AddDGVColumn(dgv, "主诊断代码", "MaindiagCode", 70);
            AddDGVColumn(dgv, "主诊断名称", "MaindiagName", 70);
            AddDGVColumn(dgv, "医疗费总额", "MedfeeSumamt", 70);

        }
        /// <summary>
        /// Builds 10 columns for prescription header data. The validity pair valiDays and
        /// valiEndTime comes last, after the status and type names.
        /// </summary>
        public void SetHeaderTextOfPresDataInfo(DataGridView dgv)
        {

            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医保处方号", "hiRxno", 80);
            AddDGVColumn(dgv, "定点医疗机构编号", "fixmedinsCode", 100);
            AddDGVColumn(dgv, "定点医疗机构名称", "fixmedinsName", 200);
            AddDGVColumn(dgv, "长期处方标志", "longRxFlag", 100);
            AddDGVColumn(dgv, "开方时间", "prscTime", 100);
            AddDGVColumn(dgv, "医保处方状态名称", "rxStasName", 70);
            AddDGVColumn(dgv, "处方类别名称", "rxTypeName", 70);
            AddDGVColumn(dgv, "医保处方使用状态名称", "rxUsedStasName", 70);
            AddDGVColumn(dgv, "处方有效天数", "valiDays", 70);
            AddDGVColumn(dgv, "有效截止时间", "valiEndTime", 70);
        }

        /// <summary>
        /// Builds 36 prescription-item columns, all camelCase and mostly 70 pixels wide. The drug
        /// quantity, dose and frequency fields share their names with SetHeaderTextOfHISPrescFee.
        /// </summary>
        public void SetHeaderTextOfPresDetlListInfo(DataGridView dgv)
        {

            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();

            AddDGVColumn(dgv, "医疗目录编码", "medListCodg", 80);
            AddDGVColumn(dgv, "定点医药机构目录编号", "fixmedinsHilistId", 100);
            AddDGVColumn(dgv, "医疗机构制剂标志", "hospPrepFlag", 200);
            AddDGVColumn(dgv, "处方项目分类代码", "rxItemTypeCode", 100);
            AddDGVColumn(dgv, "处方项目分类名称", "rxItemTypeName", 100);
            AddDGVColumn(dgv, "中药类别名称", "tcmdrugTypeName", 70);
            AddDGVColumn(dgv, "中药类别代码", "tcmdrugTypeCode", 70);
            AddDGVColumn(dgv, "草药脚注", "tcmherbFoote", 70);
            AddDGVColumn(dgv, "药物类型代码", "mednTypeCode", 70);
            AddDGVColumn(dgv, "药物类型名称", "mednTypeName", 70);
            AddDGVColumn(dgv, "主要用药标志", "mainMedcFlag", 70);
            AddDGVColumn(dgv, "加急标志", "urgtFlag", 70);
            AddDGVColumn(dgv, "基本药物标志", "basMednFlag", 70);

            AddDGVColumn(dgv, "是否进口药品", "impDrugFlag", 70);
            AddDGVColumn(dgv, "药品商品名", "drugProdname", 70);
            AddDGVColumn(dgv, "通用名编码", "gennameCodg", 70);
            AddDGVColumn(dgv, "药品通用名", "drugGenname", 70);
            AddDGVColumn(dgv, "药品剂型", "drugDosform", 70);
            AddDGVColumn(dgv, "药品规格", "drugSpec", 70);
            AddDGVColumn(dgv, "生厂厂家", "prdrName", 70);
            AddDGVColumn(dgv, "药品单价", "drugPric", 70);
            AddDGVColumn(dgv, "药品总金额", "drugSumamt", 70);
            AddDGVColumn(dgv, "用药途径代码", "medcWayCodg", 70);
            AddDGVColumn(dgv, "用药途径描述", "medcWayDscr", 70);
            AddDGVColumn(dgv, "用药开始时间", "medcBegntime", 70);
            AddDGVColumn(dgv, "用药结束时间", "medcEndtime", 70);
            AddDGVColumn(dgv, "用药天数", "medcDays", 70);
            AddDGVColumn(dgv, "药品总用药量", "drugCnt", 70);
            AddDGVColumn(dgv, "药品总用药剂量单位", "drugDosunt", 70);
            AddDGVColumn(dgv, "单次用量", "sinDoscnt", 70);
            AddDGVColumn(dgv, "单次剂量单位", "sinDosunt", 70);
            AddDGVColumn(dgv, "使用频次编码", "usedFrquCodg", 70);
            AddDGVColumn(dgv, "使用频次名称", "usedFrquName", 70);
            AddDGVColumn(dgv, "所需药品库存数量", "drugTotlcnt", 70);
            AddDGVColumn(dgv, "所需药品库存单位", "drugTotlcntEmp", 70);
            AddDGVColumn(dgv, "医院审批标志", "hospApprFlag", 70);
        }

        /// <summary>
        /// Builds 20 visit-information columns for a prescription: patient data first, then
        /// prescriber and pharmacist, then the disease and diagnosis fields.
        /// </summary>
        public void SetHeaderTextOfPresOtpinfoInfo(DataGridView dgv)
        {

            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医疗类别", "medType", 80);
            AddDGVColumn(dgv, "住院/门诊号", "iptOpNo", 100);
            AddDGVColumn(dgv, "门诊住院标志", "otpIptFlag", 200);
            AddDGVColumn(dgv, "患者姓名", "patnName", 100);
            AddDGVColumn(dgv, "年龄", "patnAge", 100);
            AddDGVColumn(dgv, "性别", "gend", 70);
            AddDGVColumn(dgv, "过敏史", "algsHis", 70);
            AddDGVColumn(dgv, "险种类型", "insutype", 70);
            AddDGVColumn(dgv, "开方科室名称", "prscDeptName", 70);
            AddDGVColumn(dgv, "开方医师姓名", "prscDrName", 70);
            AddDGVColumn(dgv, "药师姓名", "pharName", 70);
            AddDGVColumn(dgv, "医疗机构药师审方时间", "pharChkTime", 70);
            AddDGVColumn(dgv, "就诊时间", "mdtrtTime", 70);

            AddDGVColumn(dgv, "病种编码", "diseCodg", 70);
            AddDGVColumn(dgv, "病种名称", "diseName", 70);
            AddDGVColumn(dgv, "是否特殊病种", "spDiseFlag", 70);
            AddDGVColumn(dgv, "主诊断代码", "maindiagCode", 70);
            AddDGVColumn(dgv, "主诊断名称", "maindiagName", 70);
            AddDGVColumn(dgv, "疾病病情描述", "diseCondDscr", 70);
            AddDGVColumn(dgv, "是否初诊", "fstdiagFlag", 70);
        }

        /// <summary>
        /// Builds 13 diagnosis-list columns. diagSrtNo orders the diagnoses and maindiagFlag marks
        /// the main one, followed by the traditional Chinese medicine disease and syndrome
        /// code/name pairs.
        /// </summary>
        public void SetHeaderTextOfPresDiseListInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "诊断类别", "diagType", 80);
            AddDGVColumn(dgv, "主诊断标志", "maindiagFlag", 100);
            AddDGVColumn(dgv, "诊断排序号", "diagSrtNo", 200);
            AddDGVColumn(dgv, "诊断代码", "diagCode", 100);
            AddDGVColumn(dgv, "诊断名称", "diagName", 100);
            AddDGVColumn(dgv, "诊断科室", "diagDept", 70);
            AddDGVColumn(dgv, "诊断医生编码", "diagDrNo", 70);
            AddDGVColumn(dgv, "诊断医生姓名", "diagDrName", 70);
            AddDGVColumn(dgv, "诊断时间", "diagTime", 70);
            AddDGVColumn(dgv, "中医病名代码", "tcmDiseCode", 70);
            AddDGVColumn(dgv, "中医病名名称", "tcmDiseName", 70);
            AddDGVColumn(dgv, "中医症候代码", "tcmsympCode", 70);
            AddDGVColumn(dgv, "中医症候", "tcmsymp", 70);
        }
    }
}
