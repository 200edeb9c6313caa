using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TestSupport
{
    /// <summary>Runs window code on an STA thread and answers the windows the code opens (shared by the test projects).</summary>
    public static class Ui
    {
        public static void RunSta(Action action)
        {
            Exception error = null;
            var thread = new Thread(() => { try { action(); } catch (Exception ex) { error = ex; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "window code did not finish");
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>Waits for an open form whose type name is <paramref name="typeName"/>; runs <paramref name="act"/> on its thread.</summary>
        public static bool OnForm(string typeName, Action<Form> act, int timeoutMs = 20000)
        {
            for (int waited = 0; waited < timeoutMs; waited += 100)
            {
                Form form = null;
                // Another thread may open or close a form while the list is read: then read it again.
                try { form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.IsHandleCreated && f.Visible); }
                catch (InvalidOperationException) { }
                if (form != null)
                {
                    form.Invoke(new Action(() => act(form)));
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>Closes a message box, returning its text ("" when none came).</summary>
        public static string CloseMessageBox(int timeoutMs = 10000)
        {
            string text = "";
            OnForm("MessageBoxForm", f =>
            {
                // Mono's message box draws its text; it keeps it in msgbox_text.
                var message = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                text = (message?.GetValue(f) as string) ?? f.Text;
                f.Close();
            }, timeoutMs);
            return text;
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(owner);
    }
}
