/*
 * Lists the application's own top-level forms with their titles and handles, and can bring one of
 * them to the front. Both public methods take a snapshot of the open forms that already have a
 * handle, since BeginInvoke needs one. Every access to a form then goes through OnFormThread,
 * which runs it on that form's UI thread and waits at most one second. A busy or blocked thread
 * therefore yields a default value instead of a hang or an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FastReportFrom
{
    /// <summary>
    /// 窗口信息:标题和句柄
    /// </summary>
    public class WindowInfo
    {
        public string Title = "";
        public IntPtr Hwnd;
    }

    /// <summary>
    /// 枚举本程序打开的顶层窗口,并可把其中一个窗口置于最前。
    /// 在无异常捕获的后台线程上调用,所以任何错误都不抛出。
    /// </summary>
    public static class WindowEnumerator
    {
        /// <summary>
        /// 列出本程序打开的顶层窗口;filter 为 null 时返回全部
        /// </summary>
        public static List<WindowInfo> FindAll(Predicate<WindowInfo> filter)
        {
            List<WindowInfo> windows = new List<WindowInfo>();
            foreach (Form form in OpenForms())
            {
                // A null here means the form's thread timed out or the call failed, so that form
                // is left out rather than listed with empty data.
                WindowInfo w = OnFormThread(form, () => new WindowInfo { Title = form.Text ?? "", Hwnd = form.Handle });
                if (w != null && (filter == null || filter(w)))
                {
                    windows.Add(w);
                }
            }
            return windows;
        }

        /// <summary>
        /// 把句柄为 hwnd 的窗口置于最前
        /// </summary>
        public static void ForceWindowIntoForeground(IntPtr hwnd)
        {
            foreach (Form form in OpenForms())
            {
                OnFormThread(form, () =>
                {
                    if (form.Handle != hwnd) return false;
                    // Turning TopMost on and then off lifts the form above other windows without
                    // leaving it always on top.
                    form.TopMost = true;
                    form.Activate();
                    form.TopMost = false;
                    return true;
                });
            }
        }

        static List<Form> OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated).ToList();
            }
            catch (Exception)
            {
                return new List<Form>();
            }
        }

        /// <summary>
        /// 在窗口自己的线程上执行;该线程一秒内无响应(例如正在等待本线程)则放弃
        /// </summary>
        static T OnFormThread<T>(Form form, Func<T> action)
        {
            try
            {
                IAsyncResult ar = form.BeginInvoke(action);
                return ar.AsyncWaitHandle.WaitOne(1000) ? (T)form.EndInvoke(ar) : default(T);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
