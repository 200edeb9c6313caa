/*
 * Finds a top-level window by exact title through user32 FindWindow, passing no class name so any
 * class matches; a missing window or missing user32 entry yields IntPtr.Zero, and other exceptions
 * still propagate.
 */
using System;
using System.Runtime.InteropServices;

namespace DordaVik.Common
{
    public static class WinApi
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// 按窗口标题取窗口句柄；找不到（或没有user32）时返回IntPtr.Zero
        /// </summary>
        public static IntPtr GetWindowsHandle(string windowName)
        {
            try
            {
                return FindWindow(null, windowName);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }
    }
}
