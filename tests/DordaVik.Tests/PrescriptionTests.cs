using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DordaVik.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>AgentFun "PrescribeCirculation": the e-prescription screen (PrescriptionCirculation) against the stand-in server.</summary>
    public class PrescriptionTests
    {
        /// <summary>A centre function called as the HIS's prescribing does (through the centre client's address).</summary>
        static JObject Centre(string infno, JObject input)
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                web.Headers["infno"] = infno;
                var env = new JObject { { "infno", infno }, { "msgid", "RX" + DateTime.Now.Ticks }, { "fixmedins_code", "H42010000001" },
                    { "fixmedins_name", "演示医院" }, { "input", new JObject { { "data", input } } } };
                return JObject.Parse(web.UploadString(Host.Server + "/center", env.ToString()));
            }
        }

        static DataGridView Grid(Form form, string name) => Ui.Field<DataGridView>(form, name);

        [Fact]
        public void Prescription_RegistersTheVisitRecordsAndQueriesItsPrescriptionAndCancels()
        {
            string error = null;
            int doctors = 0, detlRows = 0, diseRows = 0;
            string mdtrtId = null, lookedUp = null, cancelled = null, main = null;
            JObject upload = null;
            var user = new Thread(() =>
            {
                Form form = ScreenUser.Find("PrescriptionCirculation");
                var screen = (PrescriptionCirculation)form;
                try
                {
                    // its Shown handler fills the doctors' list
                    for (int i = 0; i < 100 && ScreenUser.On(form, () => Ui.Field<ComboBox>(form, "cbx_DocInfo").DataSource == null); i++) Thread.Sleep(50);
                    doctors = ScreenUser.On(form, () => ((DataTable)Ui.Field<ComboBox>(form, "cbx_DocInfo").DataSource).Rows.Count);
                    // The HIS visit the prescription is for; reading the card and registering it at the centre.
                    // No card held from an earlier call: the stand-in's reader gives its own card (张三).
                    ScreenUser.On(form, () => Global.pat = new Patients { adm_Dr = 1001 });
                    string msg = null;
                    int ret = -1;
                    ScreenDriver.On(form, () => ret = screen.GetPresCirInsuRegID(out mdtrtId, out msg), dialogs: () =>
                    {
                        Ui.OnForm("PatientInsuInfo", f => f.DialogResult = DialogResult.OK);
                        Ui.OnForm("OutpatientRegistration", f => f.DialogResult = DialogResult.OK);
                    });
                    Assert.True(ret == 0, msg);

                    // The HIS's prescribing checks and uploads the prescription; the screen keeps the upload.
                    JObject check = Centre("7101", new JObject {
                        { "mdtrtinfo", new JObject { { "mdtrtId", mdtrtId }, { "patnName", "张三" }, { "psnCertType", "01" }, { "certno", "420102198005120011" },
                            { "medType", "11" }, { "prscDeptName", "内科门诊" }, { "prscDrName", "李医生" }, { "maindiagCode", "J06.900" }, { "maindiagName", "急性上呼吸道感染" } } },
                        { "rxdrugdetail", new JArray {
                            new JObject { { "medListCodg", "XJ01CAA040A001010100000" }, { "drugGenname", "阿莫西林胶囊" }, { "drugCnt", 2 }, { "drugDosunt", "盒" } },
                            new JObject { { "medListCodg", "XM01AEB012E001010100000" }, { "drugGenname", "布洛芬缓释胶囊" }, { "drugCnt", 1 }, { "drugDosunt", "盒" } } } },
                        { "diseinfo", new JArray { new JObject { { "diagType", "1" }, { "maindiagFlag", "1" }, { "diagCode", "J06.900" }, { "diagName", "急性上呼吸道感染" } } } } });
                    var uploadIn = new JObject { { "rxTraceCode", check["output"]["rxTraceCode"] }, { "hiRxno", check["output"]["hiRxno"] }, { "mdtrtId", mdtrtId },
                        { "patnName", "张三" }, { "psnCertType", "01" }, { "certno", "420102198005120011" }, { "fixmedinsCode", "H42010000001" },
                        { "fixmedinsName", "演示医院" }, { "drCode", "D001" }, { "prscDrName", "李医生" }, { "pharDeptName", "药剂科" }, { "pharDeptCode", "0901" },
                        { "pharCode", "P001" }, { "pharName", "王药师" }, { "pharChkTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } };
                    JObject uploadOut = Centre("7103", uploadIn);
                    ScreenDriver.On(form, () => Assert.True(screen.insertPresCirUploadRecord(uploadIn, uploadOut, out msg) == 0, msg));
                    upload = (JObject)Host.Sql($"SELECT * FROM BS_MedInsuPresCirRecord WHERE HiRxno='{uploadOut["output"]["hiRxno"]}'").Single();

                    // The user picks the checked prescription and queries it at the centre (7105).
                    var picked = Host.Sql($"SELECT HospRxno, HiRxno, MdtrtID AS MdtrtId, PatnName, PsnCertType, Certno FROM BS_MedInsuPresCirRecord WHERE ID={upload["ID"]}").ToObject<DataTable>();
                    ScreenUser.On(form, () => Grid(form, "dgv_PresPreChekInfo").DataSource = picked);
                    Assert.Empty(ScreenDriver.Do(form, "btn_InsuQuery_Click"));
                    ScreenUser.On(form, () =>
                    {
                        main = Grid(form, "dgv_Main_tb").Rows[0].Cells["hiRxno"].Value + " " + Grid(form, "dgv_Main_tb").Rows[0].Cells["rxStasName"].Value;
                        detlRows = Grid(form, "dgv_DetlList_tb").RowCount;
                        diseRows = Grid(form, "dgv_DiseList_tb").RowCount;
                    });

                    // The registration of the HIS visit, and its cancellation at the centre.
                    ScreenDriver.On(form, () => Assert.True(screen.GetInsuRegIDFromHIS("1001", "李医生", "内科门诊", out lookedUp, out msg) == 0, msg));
                    string otpNo = (string)Host.Sql($"SELECT ipt_otp_no FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["ipt_otp_no"];
                    ScreenDriver.On(form, () => { screen.CancelInsuReg(Global.pat.psn_no, lookedUp, otpNo, out msg); cancelled = msg; });
                }
                catch (Exception ex) { error = ex.ToString(); }
                ScreenUser.On(form, form.Close);
            });
            user.Start();
            JObject reply = Host.Call("AgentFun", TestInput.Of("PrescribeCirculation"));
            user.Join();

            Assert.True(error == null, error);
            Assert.Equal(-100, (int)reply["errorCode"]);
            Assert.Equal(3, doctors);
            Assert.Single(Host.Sql($"SELECT * FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{mdtrtId}' AND Type=3 AND Adm_Dr=1001"));
            Assert.Equal(("有效", mdtrtId, 1001), ((string)upload["RxStasName"], (string)upload["MdtrtID"], (int)upload["Adm_Dr"]));
            Assert.Equal(upload["HiRxno"] + " 有效", main);
            Assert.Equal((2, 1), (detlRows, diseRows));
            Assert.Equal(mdtrtId, lookedUp);
            Assert.Equal("取消挂号成功", cancelled);
            Assert.Equal(0, (int)Host.Sql($"SELECT valid FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["valid"]);
        }
    }
}
