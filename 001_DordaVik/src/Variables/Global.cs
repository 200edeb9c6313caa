/*
 * Keeps the state shared across the plugin in static fields and appends log lines to per-day files
 * next to the assembly. writeLog and writeLog_Iris differ only in file prefix, and both go through
 * write, which serializes file access under one lock. Most state types are structs, so assigning
 * one copies it.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace DordaVik.Variables
{
    /// <summary>
    /// 全局变量：当前环境、操作员、接口、患者及HIS/医保平台配置
    /// </summary>
    public static class Global
    {
        public static CurrentEvent curEvt;
        public static UserInfo user;
        public static TraceSettings Set;
        /// <summary>
        /// inf is the only state created up front; the others start as default structs or null
        /// until assigned. Helpers write into Global.inf directly, so its fields are shared by
        /// every caller.
        /// </summary>
        public static InterfaceInfo inf = new InterfaceInfo();
        public static Patients pat;
        public static IrisConfigue hisConfig;
        public static IrisConfigue insuConfig;
        public static string businessType;
        /// <summary>
        /// Captured once, when Global is first used; later changes to the working directory are not
        /// seen, and log files do not use it.
        /// </summary>
        public static string currentDirectory = Environment.CurrentDirectory;
        public static Tools tools = new Tools();

        static readonly object logLock = new object();

        /// <summary>
        /// 写日志（插件目录下 Log\yyyyMMdd.log）
        /// </summary>
        public static void writeLog(string msg)
        {
            write("", msg);
        }

        /// <summary>
        /// Writes the title, then 入参 and 出参 on their own lines, as one entry.
        /// </summary>
        public static void writeLog(string title, string input, string output)
        {
            write("", title + "\r\n入参：" + input + "\r\n出参：" + output);
        }

        /// <summary>
        /// 写平台（Iris）调用日志（插件目录下 Log\Iris_yyyyMMdd.log）
        /// </summary>
        public static void writeLog_Iris(string msg)
        {
            write("Iris_", msg);
        }

        public static void writeLog_Iris(string title, string input, string output)
        {
            write("Iris_", title + "\r\n入参：" + input + "\r\n出参：" + output);
        }

        /// <summary>
        /// The file name is the prefix plus the local date as yyyyMMdd, so each day starts a new
        /// file. Each line begins with a local timestamp down to milliseconds.
        /// </summary>
        static void write(string prefix, string text)
        {
            // Any exception from path lookup, folder creation or writing is swallowed, so a
            // logging failure never reaches the caller.
            try
            {
                string dir = Path.Combine(Path.GetDirectoryName(typeof(Global).Assembly.Location), "Log");
                lock (logLock)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, prefix + DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + "\r\n");
                }
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// 当前调用环境
    /// </summary>
    public struct CurrentEvent
    {
        public string path;
        public string mac;
        public string ip;
        public JArray jaSession;
        public string signno;
        /// <summary>
        /// Target of every InvokeRestCenter.Business POST.
        /// </summary>
        public string URL;
        public bool enabledDebug;
        /// <summary>
        /// Set by setCenterInparInventory to the millisecond message id. Since Global.curEvt is a
        /// struct field, it is written in place; changes made to a local copy would be lost.
        /// </summary>
        public string msgid;
        public ExtSettings ext;
    }

    /// <summary>
    /// 本地扩展配置（INSUConfigure.ini）
    /// </summary>
    public struct ExtSettings
    {
        public bool isOpenAnalysis;
    }

    /// <summary>
    /// 操作员信息
    /// </summary>
    public struct UserInfo
    {
        public string ID;
        public string name;
        public string type;
        public string officeID;
        public string officeName;
    }

    /// <summary>
    /// 追溯码数量设置
    /// </summary>
    public struct TraceSettings
    {
        public string minpacunt_drug_trac_cnt;
        public string mcs_trac_cnt;
    }
}
