/*
 * Wraps a raw window handle as an IWin32Window so it can own dialogs.
 */
using System;
using System.Windows.Forms;

namespace DordaVik.Common
{
    /// <summary>
    /// 用窗口句柄作为对话框的所有者
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
