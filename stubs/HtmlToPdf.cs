// Stands in for Select.HtmlToPdf (SelectPdf.HtmlToPdf and SelectPdf.PdfDocument), which is not
// served here. It renders no HTML: it writes the page's text, tags stripped, on one PDF page.

using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SelectPdf
{
    public class HtmlToPdf
    {
        /// <summary>
        /// Table rows, line breaks, headings and blocks end a line; cells are kept apart by a space.
        /// The title and style blocks are dropped with their tags, and entities are decoded.
        /// </summary>
        public PdfDocument ConvertHtmlString(string htmlString)
        {
            string text = Regex.Replace(htmlString, "<(style|title)[^>]*>.*?</\\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<(br|/?tr|/h[1-6]|/div|/caption)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "</td>", " ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            text = WebUtility.HtmlDecode(text).Replace('\u00A0', ' ');

            var lines = new List<string>();
            foreach (string line in text.Split('\n'))
            {
                string trimmed = Regex.Replace(line, "[ \t\r]+", " ").Trim();
                if (trimmed.Length > 0)
                    lines.Add(trimmed);
            }
            return new PdfDocument(lines);
        }
    }

    public class PdfDocument
    {
        #region Member Variables
        private readonly List<string> lines;
        #endregion

        internal PdfDocument(List<string> lines)
        {
            this.lines = lines;
        }

        /// <summary>
        /// Writes an A4 page with the lines in 8 point Helvetica, top to bottom. Lines past the
        /// bottom of the page are not shown. Text is written in the Windows-1252 code page, which
        /// WinAnsiEncoding reads; other characters come out as '?'.
        /// </summary>
        public void Save(string filename)
        {
            Encoding ansi = Encoding.GetEncoding(1252);

            var content = new StringBuilder();
            content.Append("BT\n/F1 8 Tf\n10 TL\n40 800 Td\n");
            foreach (string line in lines)
            {
                string escaped = line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                content.Append("(" + escaped + ") Tj T*\n");
            }
            content.Append("ET\n");
            byte[] stream = ansi.GetBytes(content.ToString());

            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + stream.Length + " >>\nstream\n"
            };

            using (var file = new MemoryStream())
            {
                var offsets = new List<long>();
                Write(file, ansi, "%PDF-1.4\n");
                for (int i = 0; i < objects.Length; i++)
                {
                    offsets.Add(file.Position);
                    Write(file, ansi, (i + 1) + " 0 obj\n" + objects[i]);
                    if (i == objects.Length - 1)
                    {
                        file.Write(stream, 0, stream.Length);
                        Write(file, ansi, "endstream");
                    }
                    Write(file, ansi, "\nendobj\n");
                }

                long xref = file.Position;
                var trailer = new StringBuilder();
                trailer.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                    trailer.Append(offset.ToString("D10") + " 00000 n \n");
                trailer.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                Write(file, ansi, trailer.ToString());

                File.WriteAllBytes(filename, file.ToArray());
            }
        }

        /// <summary>
        /// Nothing is held open between calls, so there is nothing to release.
        /// </summary>
        public void Close()
        {
        }

        private static void Write(Stream file, Encoding encoding, string text)
        {
            byte[] bytes = encoding.GetBytes(text);
            file.Write(bytes, 0, bytes.Length);
        }
    }
}
