/*
 * Writes log rows to a file as tab-separated text, semicolon CSV or an HTML table. Save picks a
 * WriteCallBack, and SaveText calls it once with no row to open the output. It then calls it once
 * per row, and once with finish set to close. All text is buffered and written to the file in one
 * go.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.IO;
using AldaVio.Startup.Resources;

namespace AldaVio.Logging
{
    internal sealed class SaveHelper
    {
        private FileInfo file;
        private IEnumerable<DataGridViewRow> rows;
        /// <summary>
        /// True while an HTML row holding an entry's continuation lines is still open.
        /// </summary>
        private bool lastLong;

        public SaveHelper(FileInfo file, IEnumerable<DataGridViewRow> rows)
        {
            this.file = file;
            this.rows = rows;
        }

        public void Save(LogSaveType type)
        {
            WriteCallBack cb = null;
            switch (type)
            {
                case LogSaveType.CommaDelimited: cb = new WriteCallBack(WriteCsv); break;
                case LogSaveType.Html: cb = new WriteCallBack(WriteHtml); break;
                // Any type other than CommaDelimited or Html is saved tab-separated.
                default : cb = new WriteCallBack(WriteTab); break;
            }

            SaveText(cb);
        }

        private void SaveText(WriteCallBack callBack)
        {
            StringBuilder sb = new StringBuilder();
            callBack(null, sb, false);
            // FileInfo.Create overwrites an existing file.
            using (StreamWriter sw = new StreamWriter(file.Create()))
            {
                foreach (DataGridViewRow tr in rows)
                {
                    callBack(tr, sb, false);
                }
                callBack(null, sb, true);
                sw.Write(sb.ToString());
            }
        }

        private void WriteCsv(DataGridViewRow tr, StringBuilder sb, bool finish)
        {
            // Fields are separated by semicolons and wrapped in quotes. Quotes in the message are
            // doubled.
            if (tr != null)
                sb.AppendFormat("\"{0}\";\"{1}\";\"{2}\";\"{3}\"\r\n", tr.Cells[0].Value as string, tr.Cells[1].Value as string, tr.Cells[2].Value as string, (tr.Cells[3].Value as string).TrimStart(new char[] { }).Replace("\"", "\"\""));
        }

        private void WriteTab(DataGridViewRow tr, StringBuilder sb, bool finish)
        {
            // TrimStart with an empty array trims leading whitespace, which drops the four-space
            // indent GridLog gives continuation lines.
            if (tr != null)
                sb.AppendFormat("{0}\t{1}\t{2}\t{3}\r\n", tr.Cells[0].Value as string, tr.Cells[1].Value as string, tr.Cells[2].Value as string, (tr.Cells[3].Value as string).TrimStart(new char[] { }));
        }

        private void WriteHtml(DataGridViewRow tr, StringBuilder sb, bool finish)
        {
            // Calls without a row are the header and footer. With finish false the table head is
            // written; with finish true the table is closed, along with any open continuation
            // cell.
            if (tr == null && !finish)
                sb.AppendFormat("<html><body><table border=1><tr><th>{0}</th><th>{1}</th><th>{2}</th><th>{3}</th></tr>", StringTable.GetString("Log.Number"), StringTable.GetString("Log.Date"), StringTable.GetString("Log.Time"), StringTable.GetString("Log.Message"));
            else if (tr == null && finish)
                sb.Append((lastLong ? "</td></tr>" : "") + "</table></body></html>");
            else
            {
                string number = tr.Cells[0].Value as string;
                // The message is HTML-encoded, so its markup characters show as text.
                string value = System.Net.WebUtility.HtmlEncode((tr.Cells[3].Value as string).TrimStart(new char[] { }));

                // A row with no number is a continuation line. The first one opens a row with
                // three blank columns, and later ones are appended to it with <br>. Rows 1 "H",
                // then "a" and "b", then 2 "x" give one row for H, one row holding a and b, and a
                // row for x.
                if (string.IsNullOrEmpty(number) && !lastLong)
                {
                    lastLong = true;
                    sb.AppendFormat("<tr><td colspan=3>&nbsp;</td><td>{0}<br>\r\n", value);
                }
                else if (string.IsNullOrEmpty(number) && lastLong)
                    sb.AppendFormat("{0}<br>", value);
                else
                {
                    // A numbered row closes any open continuation row first.
                    if (lastLong)
                        sb.Append("</td></tr>");
                    sb.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>\r\n", number, tr.Cells[1].Value as string, tr.Cells[2].Value as string, value);
                    lastLong = false;
                }
            }
        }
    }
}
