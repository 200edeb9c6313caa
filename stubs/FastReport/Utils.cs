// Stand-in for the FastReport reporting library: Config.DesignerSettings (designer save events),
// Res (locale), RegisteredObjects (custom types and functions for template expressions), UIStyle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FastReport.Design;

namespace FastReport.Utils
{
    public static class Config
    {
        /// <summary>设计器设置（全进程共享）</summary>
        public static DesignerSettings DesignerSettings { get; } = new DesignerSettings();
    }

    /// <summary>设计器保存事件</summary>
    public class DesignerSettings
    {
        public event OpenSaveDialogEventHandler CustomSaveDialog;
        public event OpenSaveReportEventHandler CustomSaveReport;

        internal void OnCustomSaveDialog(object sender, OpenSaveDialogEventArgs e) => CustomSaveDialog?.Invoke(sender, e);
        internal void OnCustomSaveReport(object sender, OpenSaveReportEventArgs e) => CustomSaveReport?.Invoke(sender, e);
    }

    public static class Res
    {
        /// <summary>当前语言包文件；文件不存在时保持原语言</summary>
        public static string LocaleFile { get; private set; }

        /// <summary>
        /// Only the file name is recorded and no strings are loaded, while FastReport reads the
        /// file and switches its UI texts to that language.
        /// </summary>
        public static void LoadLocale(string fileName)
        {
            if (File.Exists(fileName))
                LocaleFile = fileName;
        }
    }

    /// <summary>注册的自定义类型与函数（函数可在模板表达式中调用）</summary>
    public static class RegisteredObjects
    {
        static readonly Dictionary<Type, string> types = new Dictionary<Type, string>();
        static readonly Dictionary<MethodInfo, string> functions = new Dictionary<MethodInfo, string>();

        public static bool IsTypeRegistered(Type type)
        {
            lock (types) return types.ContainsKey(type);
        }

        /// <summary>
        /// imageIndex and buttonIndex are ignored in this stub.
        /// </summary>
        public static void Add(Type type, string category, int imageIndex, int buttonIndex)
        {
            lock (types) types[type] = category;
        }

        public static void AddFunction(MethodInfo method, string category)
        {
            lock (functions) functions[method] = category;
        }

        internal static MethodInfo FindFunction(string name)
        {
            lock (functions) return functions.Keys.FirstOrDefault(m => m.Name == name);
        }
    }

    public enum UIStyle
    {
        Office2013
    }
}
