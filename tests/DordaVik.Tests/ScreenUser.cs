using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TestSupport;

namespace DordaVik.Tests
{
    /// <summary>What a user does on an open screen besides clicking (ScreenDriver.Do): finds it, reads it, selects a row.</summary>
    static class ScreenUser
    {
        /// <summary>Runs <paramref name="act"/> on the screen's thread.</summary>
        public static T On<T>(Form form, Func<T> act) => (T)form.Invoke(act);

        public static void On(Form form, Action act) => form.Invoke(act);

        /// <summary>The open screen of that type (waits for it).</summary>
        public static Form Find(string typeName)
        {
            Form found = null;
            Ui.OnForm(typeName, f => found = f);
            return found ?? throw new Exception(typeName + " did not open");
        }

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts (e.g. a BackgroundWorker's progress and
        /// completion) to one control made on the first window thread of the process; a host has one
        /// such thread, this test process one per call. Run on a screen's thread, this makes that
        /// control anew there.
        /// </summary>
        public static void PostToThisThread()
        {
            var control = new Control();
            control.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, control);
        }

        /// <summary>Makes row <paramref name="index"/> of the grid the current one, as a click on it does.</summary>
        public static void Select(DataGridView grid, int index) => grid.CurrentCell = grid.Rows[index].Cells[0];
    }

    /// <summary>The HIS client's input for these tests: interface 2 unless named, so that their sign-in and settlements stay apart from other tests'.</summary>
    static class TestInput
    {
        public static JObject Of(string businessType, JObject param = null, string interfaceId = "2") =>
            Host.Input(businessType, param, new JObject { { "interfaceinfo", new JObject { { "ID", interfaceId } } } });
    }

    /// <summary>
    /// An outpatient visit of 张三 (HIS admID 1001, the card in the reader) settled in one go (M5)
    /// through the HIS client example, the dialogs answered as a user does; and its cancellation (M5C).
    /// </summary>
    static class OutpatientVisit
    {
        /// <summary>Settles the visit. Returns the reply's result.</summary>
        public static JObject Settle(string interfaceId = "2")
        {
            bool done = false;
            var user = new Thread(() =>
            {
                while (!Volatile.Read(ref done))
                {
                    Ui.OnForm("PatientInsuInfo", f => f.DialogResult = DialogResult.OK, 100);
                    Ui.OnForm("OutpatientRegistration", f => f.DialogResult = DialogResult.OK, 100);
                    Ui.OnForm("SettlementInfo", f => f.DialogResult = DialogResult.OK, 100);
                    Ui.CloseMessageBox(100);
                }
            });
            user.Start();
            JObject reply = Host.Call("Settlement", TestInput.Of("M5", new JObject { { "admID", "1001" }, { "billID", "B1001" }, { "recordID", "R1001" } }, interfaceId));
            Volatile.Write(ref done, true);
            user.Join();
            if ((int)reply["errorCode"] != 0) throw new Exception("M5: " + reply);
            return (JObject)reply["result"];
        }

        /// <summary>Cancels the settlement <paramref name="settled"/> (Settle's result). Returns the refund's setl_id.</summary>
        public static string Refund(JObject settled, string interfaceId = "2")
        {
            JObject setl = (JObject)settled["output"]["setlinfo"];
            var input = TestInput.Of("M5C", new JObject { { "admID", "1001" }, { "billID", "B1001" }, { "recordID", "R1001" } }, interfaceId);
            input["insuAdmObj"] = new JObject { { "psn_no", setl["psn_no"] }, { "mdtrt_id", setl["mdtrt_id"] },
                { "setl_id", setl["setl_id"] }, { "insuplc_admdvs", setl["clr_optins"] } };
            JObject reply = Host.Call("Settlement", input);
            if ((int)reply["errorCode"] != 0) throw new Exception("M5C: " + reply);
            return (string)Host.Sql($"SELECT CancelSettlementID FROM BS_MedInsuSettlement WHERE SettlementID='{setl["setl_id"]}' AND BillType=-1")[0]["CancelSettlementID"];
        }
    }
}
