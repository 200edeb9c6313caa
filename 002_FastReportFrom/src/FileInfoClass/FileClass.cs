/*
 * Small file-system helpers for folders, files and daily log files under the application folder.
 * Every method swallows its exceptions, so a failure shows only as a false return from
 * CreateFolder or as nothing written. Paths are split on backslashes, and a folder is created only
 * when its parent already exists.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FileInfoClass
{
    public class FileClass
    {
        //创建文件夹
        public Boolean CreateFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    return true;
                }
                else
                {
                    // Creates one level only: the folder is made only if its parent exists,
                    // otherwise the result is false. A path without a backslash makes Substring
                    // throw, and the catch also turns that into false.
                    if (Directory.Exists(path.Substring(0,path.LastIndexOf("\\"))))
                    {
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    else
                    {
                    return false;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //创建文件
        public void CreateFile(string path)
        {
            try
            {
                // The file is created only when its folder exists or can be made one level deep;
                // an existing file is left untouched.
                if (CreateFolder(path.Substring(0, path.LastIndexOf("\\"))))
                {
                    if (!File.Exists(path))
                    {
                        FileStream fs = File.Create(path);
                        fs.Close();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        //删除文件
        public void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }

            catch (Exception ex)
            {

            }
        }
        //写入文件
        public void WriteFile(string path,string content)
        {
            try
            {
                if (!File.Exists(path))
                {
                    CreateFile(path);
                }

                // Append mode opens or creates the file and adds one line per call; a missing
                // folder throws, and the content is then dropped silently.
                FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(content);
                sw.Close();
            }
            catch(Exception ex )
            {

            }
        }
        //写入日志文件
        public void WriteLogFile(string directoryPath,string content)
        {
            string currentPath = System.Windows.Forms.Application.StartupPath;
            // The relative path is appended as is, so it should start with a backslash: "\log"
            // under "C:\app" gives "C:\app\log".
            directoryPath = currentPath + directoryPath;
            if (!System.IO.Directory.Exists(directoryPath))
            {
                CreateFolder(directoryPath.TrimEnd('\\'));
            }
            try
            {
                // One file per day, named yyyyMMdd.log; the added \r\n plus WriteLine leave a
                // blank line after each time-stamped entry.
                string path = directoryPath + "\\" + DateTime.Now.Date.ToString("yyyyMMdd") + ".log";
                FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                string date = DateTime.Now.ToLocalTime().ToString();
                content = date + ": " + content + "\r\n";
                sw.WriteLine(content);
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {

            }
        }
    }
}
