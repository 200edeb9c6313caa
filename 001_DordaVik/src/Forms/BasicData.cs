/*
 * Pages through a directory of drugs, diagnoses or consumables and shows it in a grid. The query
 * button passes the pager's active page and a page size of 50 to queryHISDirectory. That method
 * builds a paging array and a condition array for the checked radio mode (all, mapped or not
 * mapped) and calls hIS, mIS or both. Shared code at the end turns result.Data into a DataTable,
 * updates the pager, binds the grid and keeps the table in dtExport. Failures return -1 with the
 * reason in the out string, which the click handler shows in a message box.
 */
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization.Json;

using System.Windows.Forms;

using DordaVik;
using DordaVik.Helper;
using DordaVik.FormSetter;
using DordaVik.Variables;

using System.IO.Compression;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
        /// <summary>
        /// Both service objects are used only by queryHISDirectory: hIS fetches directory pages and
        /// mIS converts, filters or supplies mapped records.
        /// </summary>
        DordaVik.Business.HisIrisServices hIS = new DordaVik.Business.HisIrisServices();

        DordaVik.Business.MIIrisServices mIS = new DordaVik.Business.MIIrisServices();

        InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 最近一次查询出的HIS目录（导出用）
        /// </summary>
        DataTable dtExport;

        public BasicData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 查询HIS目录（分页控件的当前页，每页50条）
        /// </summary>
        private void btnQueryHISDirectory_Click(object sender, System.EventArgs e)
        {
            string errMsg;
            // A return of 0 means success; any other value means errMsg holds the reason to show.
            if (queryHISDirectory(pgHISDirect.ActivePage, 50, out errMsg) != 0)
            {
                MessageBox.Show(errMsg);
            }
        }

        private int queryHISDirectory(int currentPage, int pageSize, out string outputString)
        {
            outputString = "";// 错误日志

            string type = string.Empty;

            // Indexes 0 to 2 choose the type string; any other index leaves type empty, and it is
            // sent that way.
            switch (rbgDirecType_C.SelectedIndex)
            {
                case 0:
                    type = "drugs";
                    break;
                case 1:
                    type = "diagnosi";
                    break;
                case 2:
                    type = "consumables";
                    break;
            }

            JObject jo = new JObject();
            JObject joRet = new JObject();
            string rdoSelected = "";

            DataTable directory;
            int totalCount;
            // The three mode checks are separate ifs, and the shared code after them reads joRet
            // from whichever branch ran.
            if (rbAll.Checked)
            {
                JArray condArr = new JArray();
                JArray groupArr = new JArray();
                rdoSelected = "All";
                dynamic condition = new JObject();
                condition.code = "";
                condition.descripts = "";
                condition.FindType = new JArray();
                condition.TypeID = "";
                condition.alias = tbHISDirectoryFilter.Text;
                condition.include = "Hosp";
                condition.groupID = "324";
                condition.hospID = Global.inf.hisHospitalDr;
                condition.interfaceDr = Global.inf.interfaceDr;
                condition.type = type;
                condition.flag = rdoSelected;
                condition.specInput = "";
                groupArr.Add(condition);

                dynamic pageObj = new JObject();
                pageObj.pageSize = pageSize;
                pageObj.currentPage = currentPage;
                pageObj.sortColumn = "Code";
                pageObj.sortOrder = "asc";
                condArr.Add(pageObj);
                // In All mode, the raw page from hIS goes through mIS.ConvertHISDir, and the
                // status of the converted object is checked.
                if (hIS.getHISDir(condArr, groupArr, out jo, out outputString) != 0) return -1;
                joRet = mIS.ConvertHISDir(jo);
                if (JsonHelper.parseIrisRtnValue(joRet, out outputString) != 0) return -1;
            }
            if (rbMaped.Checked)
            {
                JArray condArr = new JArray();
                JArray groupArr = new JArray();
                rdoSelected = "Maped";
                dynamic condition = new JObject();
                condition.alias = this.tbHISDirectoryFilter.Text;
                condition.HospitalDr = Global.inf.hospitalDr;
                condition.InterfaceDr = Global.inf.interfaceDr;
                condition.hisType = type;
                groupArr.Add(condition);
                dynamic pageObj = new JObject();
                pageObj.pageSize = pageSize;
                pageObj.currentPage = currentPage;
                pageObj.sortColumn = "HisCode";
                pageObj.sortOrder = "asc";
                condArr.Add(pageObj);
                // Mapped mode takes two steps: mIS first returns the mapped records for this page,
                // sorted by HisCode. Its TotalCount and Data are then passed to getHISDir as
                // compareArr, reusing the same paging array.
                JObject joTmp = mIS.GetMappedHISDir(condArr, groupArr);
                if (JsonHelper.parseIrisRtnValue(joTmp, out outputString) != 0) return -1;

                dynamic joInput = new JObject();
                joInput.TotalCount = joTmp["result"]["TotalCount"];
                joInput.type = type;
                joInput.flag = rdoSelected;
                joInput.hospID = Global.inf.hisHospitalDr;
                joInput.interfaceDr = Global.inf.interfaceDr;
                joInput.alias = tbHISDirectoryFilter.Text;
                joInput.include = "Hosp";
                joInput.groupID = "324";
                joInput.compareArr = joTmp["result"]["Data"];

                // groupArr is replaced so that the second call receives only joInput and not the
                // first condition.
                groupArr = new JArray();
                groupArr.Add(joInput);

                if (hIS.getHISDir(condArr, groupArr, out joRet, out outputString) != 0) return -1;
            }
            if (rbNoMaped.Checked)
            {
                JArray condArr = new JArray();
                JArray groupArr = new JArray();
                // Unmapped mode sends the same All request as the first branch; GetNoMappHISDir
                // then filters the returned page.
                rdoSelected = "All";
                dynamic condition = new JObject();
                condition.code = "";
                condition.descripts = "";
                condition.FindType = new JArray();
                condition.TypeID = "";
                condition.alias = tbHISDirectoryFilter.Text;
                condition.include = "Hosp";
                condition.groupID = "324";
                condition.hospID = Global.inf.hisHospitalDr;
                condition.interfaceDr = Global.inf.interfaceDr;
                condition.type = type;
                condition.flag = rdoSelected;
                condition.specInput = "";
                groupArr.Add(condition);

                dynamic pageObj = new JObject();
                pageObj.pageSize = pageSize;
                pageObj.currentPage = currentPage;
                pageObj.sortColumn = "Code";
                pageObj.sortOrder = "asc";
                condArr.Add(pageObj);
                if (hIS.getHISDir(condArr, groupArr, out jo, out outputString) != 0) return -1;
                joRet = mIS.GetNoMappHISDir(jo);
                if (JsonHelper.parseIrisRtnValue(joRet, out outputString) != 0) return -1;
            }

            // The result must contain Data that converts to a DataTable and a TotalCount that
            // int.Parse accepts, or these lines throw.
            directory = (DataTable)joRet["result"]["Data"].ToObject(typeof(DataTable));
            totalCount = int.Parse(joRet["result"]["TotalCount"].ToString());
            pgHISDirect.TotalCount = totalCount;
            // Only unmapped mode passes pageSize on to the pager; the other modes set 50. With the
            // click handler's 50, both paths give the same size.
            if (rbNoMaped.Checked) pgHISDirect.PageSize = pageSize;
            else pgHISDirect.PageSize = 50;
            // Keeps the page now shown so that an export writes exactly what the grid displays.
            dtExport = directory;
            // Setting DataSource to null first makes the grid drop the old columns before it binds
            // the new table.
            dgvHISDirectory.DataSource = null;
            dgvHISDirectory.DataSource = directory;
            // This needs the bound table to have at least one column.
            dgvHISDirectory.Columns[0].ReadOnly = true;
            GridViewSetter gridViewSetter = new GridViewSetter();
            // Header text and widths are applied after binding because the columns exist only once
            // the table is bound.
            gridViewSetter.SetHeaderTextOfMapping_HisDirectory(dgvHISDirectory);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgvHISDirectory);

            return 0;
        }
    }
}
