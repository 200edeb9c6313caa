/*
 * Drives the electronic settlement certificate upload screen the way a user would, with the
 * server's records checked afterwards. OnScreen starts a user thread before calling AgentFun on
 * the test thread. That thread finds the form the call opens, enters an invoice number, queries,
 * runs the test's actions and closes the screen, and the test thread then joins it. Each test
 * first settles an outpatient visit to get an invoice number. It then compares the message box
 * texts that ScreenDriver.Do collects with the rows written to center_ecert and BS_CommonRecord.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>AgentFun "ElectronicSettlementCertificate": the certificate upload screen (EcSettlCertUpload) against the stand-in server.</summary>
    public class EcSettlCertTests
    {
        /// <summary>Opens the screen through AgentFun, lists the certificate of invoice <paramref name="invNo"/> (the screen enabled, as a user finds it), runs <paramref name="use"/>, closes.</summary>
        static string OnScreen(string invNo, Action<Form, DataGridView> use)
        {
            // An exception on the user thread would not reach xUnit, so it is kept here and
            // rethrown on the test thread after Join.
            Exception error = null;
            var user = new Thread(() =>
            {
                // The thread starts before the AgentFun call, so the form it looks for is the one
                // that call opens.
                Form form = ScreenUser.Find("EcSettlCertUpload");
                try
                {
                    Assert.True(ScreenUser.On(form, () => form.Enabled), "the screen opened disabled");
                    ScreenUser.On(form, () => Ui.Field<Sunny.UI.UITextBox>(form, "tbInvNO").Text = invNo);
                    Assert.Empty(ScreenDriver.Do(form, "btnQuery_Click"));
                    use(form, Ui.Field<DataGridView>(form, "dgvEcSettlCertList"));
                }
                catch (Exception ex) { error = ex; }
                // This runs outside the try, so the screen is closed even after a failed assertion
                // and the AgentFun call below can return.
                ScreenDriver.Do(form, "btnClose_3_Click");
            });
            user.Start();
            // The test thread waits here until the user thread has closed the screen; the reply is
            // the string AgentFun hands back.
            string reply = HisClient.Program.Call("AgentFun", TestInput.Of("ElectronicSettlementCertificate").ToString());
            user.Join();
            if (error != null) throw new Exception(error.Message, error);
            return reply;
        }

        /// <summary>
        /// Reads row 0 as the grid now shows it, on the form's thread; a null cell value throws.
        /// </summary>
        static string Cell(Form form, DataGridView grid, string column) => ScreenUser.On(form, () => grid.Rows[0].Cells[column].Value.ToString());

        [Fact]
        public void Certificate_IsUploadedReuploadedAndQueried()
        {
            string invNo = (string)OutpatientVisit.Settle()["hisInsuInfo"]["InvNo"];
            var boxes = new List<string>();
            string batchBefore = null, batchAfter = null;
            JObject matched = null;

            string reply = OnScreen(invNo, (form, grid) =>
            {
                batchBefore = Cell(form, grid, "UpldBchno");
                // The order matters: an upload, a reupload of the same certificate, then a status
                // query.
                foreach (string handler in new[] { "tsmUploadSingle_Click", "tsReUpload_Click", "tsmQueryStatus_Click" })
                    boxes.AddRange(ScreenDriver.Do(form, handler));
                // The list is queried again so that its batch column reflects the uploads made
                // above.
                ScreenDriver.Do(form, "btnQuery_Click");
                batchAfter = Cell(form, grid, "UpldBchno");
                boxes.AddRange(ScreenDriver.Do(form, "tsmQueryUploadResult_Click"));
                // The business class is called directly, outside the screen, to match the invoice
                // against the upload records.
                matched = new Business.ElectronicSettlementCertificate().MatchUploadRecord(new JObject { { "InvNo", invNo } });
            });

            Assert.Equal("", reply);
            Assert.Equal(new[] { "上传成功！", "重传成功！", "查询状态成功！", "查询上传成功！" }, boxes);
            // Before any upload, the listed certificate has an empty batch number.
            Assert.Equal("", batchBefore);
            JArray sent = Host.Sql($"SELECT infno, upldBchno, xml_fixmedinsCode, rea FROM center_ecert WHERE elecSetlCertNo='{invNo}' ORDER BY ID");
            // Only the upload (4901) and the reupload (4905) leave rows in center_ecert; the
            // queries add none.
            Assert.Equal(new[] { "4901", "4905" }, sent.Select(r => (string)r["infno"]));
            Assert.All(sent, r => Assert.Equal("H42010000001", (string)r["xml_fixmedinsCode"]));
            // The list shows the batch of the last upload, the one kept by the platform's record.
            JArray records = Host.Sql($"SELECT memo FROM BS_CommonRecord WHERE businessCode='EcSettlCertUpload' AND businessID='{invNo}' ORDER BY ID");
            // There is one platform record per upload, and the second holds the reupload's batch.
            Assert.Equal(2, records.Count);
            Assert.Equal((string)sent[1]["upldBchno"], batchAfter);
            Assert.Equal(batchAfter, (string)records[1]["memo"]);
            // The certificate matched against the upload records: the batch of its last upload.
            Assert.Equal(batchAfter, (string)matched["data"][0]["UpldBchno"]);
        }

        [Fact]
        public void Upload_OfTheRowChosenInTheSortedList_AndWithNoRowListed_AsksForOne()
        {
            // This older settlement gives the empty-filter list a second certificate, so the sort
            // decides which row is first.
            OutpatientVisit.Settle();
            string newest = (string)OutpatientVisit.Settle()["hisInsuInfo"]["InvNo"];
            var boxes = new List<string>();
            string chosen = null;

            OnScreen("", (form, grid) =>
            {
                // the user sorts the day's certificates by invoice number, newest first, and uploads the first one
                ScreenUser.On(form, () => { grid.Sort(grid.Columns[0], ListSortDirection.Descending); ScreenUser.Select(grid, 0); });
                // The row read here is row 0 of the sorted view, which is the newest invoice.
                chosen = Cell(form, grid, "InvNo");
                boxes.AddRange(ScreenDriver.Do(form, "tsmUploadSingle_Click"));
                // a list with no certificate in it: the row actions ask for one
                ScreenUser.On(form, () => Ui.Field<Sunny.UI.UITextBox>(form, "tbInvNO").Text = "无此发票");
                ScreenDriver.Do(form, "btnQuery_Click");
                foreach (string handler in new[] { "tsmUploadSingle_Click", "tsReUpload_Click", "tsmQueryStatus_Click", "tsmQueryUploadResult_Click" })
                    boxes.AddRange(ScreenDriver.Do(form, handler));
            });

            Assert.Equal(newest, chosen);
            // The one upload succeeds; then each of the four row actions on the empty list shows
            // the same prompt.
            Assert.Equal(new[] { "上传成功！" }.Concat(Enumerable.Repeat("请先查询并选择电子结算凭证！", 4)), boxes);
            // Only the chosen certificate reaches the centre.
            Assert.Single(Host.Sql($"SELECT * FROM center_ecert WHERE elecSetlCertNo='{newest}'"));
        }

        [Fact]
        public void Upload_WhenTheCertificatePdfCannotBeSaved_IsRefused()
        {
            string invNo = (string)OutpatientVisit.Settle()["hisInsuInfo"]["InvNo"];
            var boxes = new List<string>();

            OnScreen(invNo, (form, grid) =>
            {
                // the PDF's place in the certificate's folder is taken by a folder, so the downloaded PDF is not saved
                string pdf = Path.Combine(Variables.Global.curEvt.path, "ElecXml", invNo, invNo + ".pdf");
                // File.Delete does nothing when the file is absent, so a first run passes this
                // line too.
                File.Delete(pdf);   // left by an earlier run's upload of the same invoice number
                Directory.CreateDirectory(pdf);
                try
                {
                    foreach (string handler in new[] { "tsmUploadSingle_Click", "tsReUpload_Click" })
                        boxes.AddRange(ScreenDriver.Do(form, handler));
                }
                finally { Directory.Delete(pdf); }
            });

            // The upload and the reupload each report the failed save.
            Assert.Equal(2, boxes.Count);
            Assert.All(boxes, b => Assert.Contains("电子结算凭证PDF下载失败", b));
            // Neither refused attempt sends anything to the centre.
            Assert.Empty(Host.Sql($"SELECT * FROM center_ecert WHERE elecSetlCertNo='{invNo}'"));
        }

        [Fact]
        public void BatchUpload_UploadsEveryListedCertificateShowingItsProgress()
        {
            string invNo = (string)OutpatientVisit.Settle()["hisInsuInfo"]["InvNo"];
            var progress = new List<string>();
            string done = "";

            OnScreen(invNo, (form, grid) =>
            {
                ScreenUser.On(form, ScreenUser.PostToThisThread);
                ScreenDriver.Do(form, "btnBatchUpload_Click");
                // The dialog shows the count done and closes a moment after the last one.
                while (Ui.OnForm("ProgressDialog", f => progress.Add(Ui.Field<Label>(f, "labelStatus").Text), 1000))
                    Thread.Sleep(100);
                // Takes the text of the message box shown after the progress dialog has gone, and
                // closes it.
                done = Ui.CloseMessageBox();
            });

            // At least one sampled status shows the single certificate done.
            Assert.Contains("已完成 1/1", progress);
            Assert.Equal("批量上传成功！上传总条数为:1", done);
            Assert.Single(Host.Sql($"SELECT * FROM center_ecert WHERE elecSetlCertNo='{invNo}' AND infno='4901'"));
        }
    }
}
