// Stand-in for the FastReport reporting library: PDF export, a hand-written PDF 1.4 of the text
// pages (Helvetica, A4, one PDF page per report page).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FastReport.Export.Pdf
{
    /// <summary>PDF 导出</summary>
    public class PDFExport
    {
        /// <summary>写出 PDF；返回时文件已写完并关闭</summary>
        internal void Write(IList<string> pages, string fileName)
        {
            // Only plain text lines in Helvetica are written. FastReport's PDF export draws the
            // report's own objects with their fonts and page sizes.
            List<string> objects = new List<string>();
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
                kids.Append(4 + 2 * i).Append(" 0 R ");
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                StringBuilder content = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
                foreach (string line in pages[i].Split(new[] { "\r\n" }, System.StringSplitOptions.None))
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }

            // 全部为 ASCII，字符位置即字节偏移
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllBytes(fileName, Encoding.ASCII.GetBytes(pdf.ToString()));
        }

        /// <summary>PDF 字符串转义；Latin-1 用八进制，其余非 ASCII 字符写作 ?</summary>
        static string Escape(string line)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in line)
            {
                if (c == '\\' || c == '(' || c == ')')
                    sb.Append('\\').Append(c);
                else if (c >= 32 && c <= 126)
                    sb.Append(c);
                else if (c >= 160 && c <= 255)
                    sb.Append('\\').Append(System.Convert.ToString(c, 8));
                else
                    sb.Append('?');
            }
            return sb.ToString();
        }
    }
}
