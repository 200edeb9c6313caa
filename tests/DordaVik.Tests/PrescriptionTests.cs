using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>AgentFun "PrescribeCirculation": the e-prescription screen (PrescriptionCirculation) driven through its handlers against the
    /// stand-in, on interface 13, whose credentials encrypt and sign for the e-prescription centre.</summary>
    public class PrescriptionTests
    {
        static readonly JObject Interface13 = new JObject { { "interfaceinfo", new JObject { { "ID", "13" } } } };

        static DataGridView Grid(Form f, string name) => Ui.Field<DataGridView>(f, name);

        /// <summary>The user opens tab <paramref name="index"/> (0 HIS registrations, 1 upload records, 2 circulation and audit, 3 e-prescription query).</summary>
        static void Tab(Form f, int index) => ScreenUser.On(f, () => Ui.Field<TabControl>(f, "tcPrescription").SelectedIndex = index);

        /// <summary>Waits for the Shown handler (it fills the doctor list).</summary>
        static void Shown(Form f)
        {
            for (int i = 0; i < 100 && ScreenUser.On(f, () => Ui.Field<ComboBox>(f, "cbx_DocInfo").DataSource == null); i++) Thread.Sleep(50);
        }

        /// <summary>After the Shown handler (doctor list): 李医生's registrations since June 2024 listed, 张三's (the card in the reader) chosen.</summary>
        static void ChooseRegistration(Form f)
        {
            Shown(f);
            // no card held from an earlier test: the upload reads the reader's card and registers the visit
            ScreenUser.On(f, () => { Global.pat = new Patients(); Ui.Field<UIDatetimePicker>(f, "dtST").Text = "2024-06-01 00:00:00"; });
            Assert.Empty(ScreenDriver.Do(f, "btn_HISRegQuery_Click"));
            ScreenDriver.On(f, () => ScreenUser.Select(Grid(f, "dgv_HISRegInfo"), 0));
        }

        /// <summary>电子处方上传 with the card's coverage and the registration form confirmed; returns its message boxes.</summary>
        static List<string> Upload(Form f) => ScreenDriver.Do(f, "btn_PresUpload_Click", dialogs: () =>
        {
            Ui.OnForm("PatientInsuInfo", d => d.DialogResult = DialogResult.OK);
            Ui.OnForm("OutpatientRegistration", d => d.DialogResult = DialogResult.OK);
        });

        /// <summary>The last row of the grid chosen, as a click on it does; returns the row's cells bound to <paramref name="properties"/>.</summary>
        static string ChooseLast(Form f, string grid, params string[] properties)
        {
            ScreenDriver.On(f, () => ScreenUser.Select(Grid(f, grid), Grid(f, grid).RowCount - 1));
            return ScreenDriver.Rows(Grid(f, grid), properties).Last();
        }

        [Fact]
        public void Upload_RegistersTheVisitSendsThePrescriptionListsItAndQueriesIt()
        {
            ScreenDriver.Open("PrescribeCirculation", "PrescriptionCirculation", f =>
            {
                ChooseRegistration(f);
                Assert.Equal(new[] { "1001|张三|RX1001", "1003|王五|RX1003" }, ScreenDriver.Rows(Grid(f, "dgv_HISRegInfo"), "admID", "patName", "prescNo"));
                Assert.Equal(new[] { "阿莫西林胶囊|2", "布洛芬缓释胶囊|1" }, ScreenDriver.Rows(Grid(f, "dgv_PrescriptionInfo"), "drugGenname", "drugCnt"));

                string shown = Assert.Single(Upload(f));
                Assert.StartsWith("电子处方上传成功，医保处方编号：RX", shown);
                string hiRxno = shown.Split('：')[1];
                var record = (JObject)Host.Sql($"SELECT * FROM BS_MedInsuPresCirRecord WHERE HiRxno='{hiRxno}'").Single();
                Assert.Equal(("RX1001", 1001, "有效"), ((string)record["HospRxno"], (int)record["Adm_Dr"], (string)record["RxStasName"]));
                Assert.Single(Host.Sql($"SELECT * FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{record["MdtrtID"]}' AND Type=3 AND Adm_Dr=1001"));

                Tab(f, 1);
                Assert.Empty(ScreenDriver.Do(f, "btn_UploadQuery_Click"));
                Assert.Contains($"{hiRxno}|有效|1001", ScreenDriver.Rows(Grid(f, "dgv_Master"), "HiRxno", "RxStasName", "Adm_Dr"));

                // the pre-check list (the certificate box holds its placeholder: every certificate), its row queried at the centre (7105)
                Tab(f, 3);
                Assert.Empty(ScreenDriver.Do(f, "btn_PreCheckQuery_Click"));
                Assert.Equal($"RX1001|{hiRxno}", ChooseLast(f, "dgv_PresPreChekInfo", "HospRxno", "HiRxno"));
                Assert.Empty(ScreenDriver.Do(f, "btn_InsuQuery_Click"));
                Assert.Equal(new[] { hiRxno + "|有效" }, ScreenDriver.Rows(Grid(f, "dgv_Main_tb"), "hiRxno", "rxStasName"));
                Assert.Equal(new[] { "阿莫西林胶囊", "布洛芬缓释胶囊" }, ScreenDriver.Rows(Grid(f, "dgv_DetlList_tb"), "drugGenname"));
                Assert.Equal(new[] { "张三|李医生" }, ScreenDriver.Rows(Grid(f, "dgv_Otpinfo_tb"), "patnName", "prscDrName"));
                Assert.Equal(2, ScreenUser.On(f, () => Grid(f, "dgv_DiseList_tb").RowCount));
            }, Interface13);
        }

        [Fact]
        public void AuditResult_OfTheUploadedPrescription_AndCancellingTheRegistration()
        {
            ScreenDriver.Open("PrescribeCirculation", "PrescriptionCirculation", f =>
            {
                ChooseRegistration(f);
                Upload(f);
                Tab(f, 2);
                Assert.Empty(ScreenDriver.Do(f, "btn_ProcessQuery_Click"));
                string[] chosen = ChooseLast(f, "dgv_PresUploadInfo", "HiRxno", "MdtrtID").Split('|');
                Assert.Empty(ScreenDriver.Do(f, "btn_PresAuditQuery_Click"));
                Assert.Equal(new[] { chosen[0] + "|1|审核通过|演示用户" }, ScreenDriver.Rows(Grid(f, "dgv_PresAuditResults"), "hiRxno", "rxChkStasCodg", "rxChkStasName", "pharName"));

                // the chosen registration's insurance visit cancelled at the centre (2202) and on the platform
                Tab(f, 0);
                Assert.Equal(new[] { "取消挂号成功" }, ScreenDriver.Do(f, "btn_CancelInsuReg_Click"));
                Assert.Equal(0, (int)Host.Sql($"SELECT valid FROM center_mdtrt WHERE mdtrt_id='{chosen[1]}'")[0]["valid"]);
                Assert.Equal(0, (int)Host.Sql($"SELECT ValidFlag FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{chosen[1]}'")[0]["ValidFlag"]);
            }, Interface13);
        }

        [Fact]
        public void InsuQuery_OfTheRowChosenInTheSortedPreCheckList()
        {
            ScreenDriver.Open("PrescribeCirculation", "PrescriptionCirculation", f =>
            {
                ChooseRegistration(f);
                Upload(f);
                string newest = Assert.Single(Upload(f)).Split('：')[1];
                Tab(f, 3);
                Assert.Empty(ScreenDriver.Do(f, "btn_PreCheckQuery_Click"));
                // the user sorts the list by the insurance prescription number, newest first, and chooses the first row
                ScreenDriver.On(f, () =>
                {
                    DataGridView grid = Grid(f, "dgv_PresPreChekInfo");
                    grid.Sort(grid.Columns["HiRxno"], ListSortDirection.Descending);
                    ScreenUser.Select(grid, 0);
                });
                Assert.Empty(ScreenDriver.Do(f, "btn_InsuQuery_Click"));
                Assert.Equal(new[] { newest }, ScreenDriver.Rows(Grid(f, "dgv_Main_tb"), "hiRxno"));
            }, Interface13);
        }

        [Fact]
        public void InsuQuery_BeforeThePreCheckListIsQueried_OrWithNoRowInIt_AsksForIt()
        {
            ScreenDriver.Open("PrescribeCirculation", "PrescriptionCirculation", f =>
            {
                Assert.Equal(new[] { "请先查询电子处方预核验信息！" }, ScreenDriver.Do(f, "btn_InsuQuery_Click"));
                // a certificate with no prescription: the list is bound but empty
                Shown(f);
                ScreenDriver.On(f, () => Ui.Field<TextBox>(f, "tb_CertNo").Text = "110101190001010000");
                Assert.Empty(ScreenDriver.Do(f, "btn_PreCheckQuery_Click"));
                Assert.Equal(new[] { "请先查询电子处方预核验信息！" }, ScreenDriver.Do(f, "btn_InsuQuery_Click"));
            });
        }
    }
}
