/*
 * Unpacks a zip archive into a folder, recreating each entry's relative path and overwriting
 * existing files. Failure is reported through a -1 return and a message instead of an exception.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace DordaVik.Variables
{
    public class Tools
    {
        /// <summary>
        /// 解压文件到指定目录（覆盖同名文件）
        /// </summary>
        public int ExtractFile(string zipPath, string extractPath, out string msg)
        {
            msg = "";
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(zipPath))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string dest = Path.Combine(extractPath, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(dest));
                        // Entries with an empty Name are folder entries, and for them the
                        // directory created above is all that is needed.
                        if (entry.Name != "") entry.ExtractToFile(dest, true);
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                msg = "解压文件异常：" + ex.Message;
                return -1;
            }
        }
    }
}
