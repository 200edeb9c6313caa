/*
 * Reads and writes INI settings through the Windows profile-string API. The default constructor
 * uses INSUConfigure.ini beside the executable, and falls back to a fixed file under ProgramData
 * when that file is missing. The other constructor takes any path. RestClient reads its HIS,
 * InsuPT and LOG sections through IniReadValue.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Ini 
{
    public class IniFile
    {
        public string path;
        public string HISIP;
        public string HISURL;
        public string HISauthorization;


        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFile()
        {
            try
            {
                path = Application.StartupPath + "//INSUConfigure.ini";
                if (!System.IO.File.Exists(path))
                {
                    // The fallback is used without checking that it exists; reads from a missing
                    // file return the empty default.
                    path = @"C://ProgramData//LORBEVEL//LORBEVELService//plugins//ReadYBCard//INSUConfigure.ini";
                }
            }
            catch (Exception ex)
            {
                path = @"C://ProgramData//LORBEVEL//LORBEVELService//plugins//ReadYBCard//INSUConfigure.ini";
            }
        }
        public IniFile(string path)
        {
            this.path = path;
        }
        /// <summary>
        /// 写ini文件
        /// </summary>
        /// <param name="Section">内容分段</param>
        /// <param name="Key">内容健</param>
        /// <param name="Value">内容值</param>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }
        /// <summary>
        /// 读取ini文件
        /// </summary>
        /// <param name="Section">内容分段</param>
        /// <param name="Key">内容健</param>
        /// <returns>健对应的值</returns>
        public string IniReadValue(string Section, string Key)
        {
            // The 255-character buffer cuts longer values short; a missing section, key or file
            // yields an empty string.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }

        public string IniReadLogPath()
        {
            // Same LOG/path entry that InsuPTHTTPServices reads for its log folder.
            return IniReadValue("LOG", "path");
        }
    }
}
