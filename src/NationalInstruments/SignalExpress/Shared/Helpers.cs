using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Resources = NationalInstruments.SignalExpress.Plugins.Properties.Resources;

namespace NationalInstruments.SignalExpress.Shared
{
    /// <summary>
    /// Process-wide helpers of the plug-ins: the data type ids, the language, help paths, event
    /// raising, the clipboard and the spreadsheet export, value coercion and binary serialization.
    /// </summary>
    public static class Helpers
    {
        public static readonly Guid g_LVDoubleType = new Guid("164fd50b-4059-43b2-b87b-ab4bb33a7fa3");
        public static readonly Guid g_LVBooleanType = new Guid("88e14053-4005-4abf-8c51-4fc15c35c153");
        public static readonly Guid g_LVStringType = new Guid("46ff5f40-b40a-47f9-a3ad-7e14acdc6a27");
        public static readonly Guid g_LVDoubleArrayType = new Guid("39a2b455-124a-44e2-8c76-7a3efbc47591");
        public static readonly Guid g_LVWaveformType = new Guid("03e70836-b096-4f0b-a500-745008097553");
        public static readonly Guid g_LVWaveformArrayType = new Guid("b0aabe8d-1e5a-495e-994d-8ce2a057e946");
        public static readonly Guid g_LVU32Type = new Guid("dc7d6798-cbb1-4666-a551-c2b5d0256fc9");
        public static readonly Guid g_LVTimestampType = new Guid("192c413a-acec-419f-98d3-c5f511a04974");
        public static readonly Guid g_LVTimestampArrayType = new Guid("17d0d282-4db4-4fac-8e64-835657f0b6d8");
        public static readonly Guid g_LVEnumType = new Guid("78dc3df6-d74e-4a22-ba91-9309211a59ee");

        private const ulong EnglishLangID = 9;
        private static ulong s_LangID = EnglishLangID;

        /// <summary>
        /// Where the host's measurement configuration program is installed.
        /// </summary>
        public static string MAXPath;

        /// <summary>
        /// The folder of the help files: the program's own folder.
        /// </summary>
        public static string HelpDir = System.Windows.Forms.Application.StartupPath;

        public static void Initialize(ulong langID)
        {
            s_LangID = langID;
        }

        /// <summary>
        /// The culture of the language id given to Initialize; 9 is English.
        /// </summary>
        public static CultureInfo GetCulture()
        {
            return CultureInfo.GetCultureInfo((int)s_LangID);
        }

        /// <summary>
        /// A help file name for the current language: English names stay as they are, others get
        /// the language's two letters appended.
        /// </summary>
        public static string AppendLang(string name)
        {
            if (s_LangID == EnglishLangID)
                return name;
            return name + GetCulture().TwoLetterISOLanguageName;
        }

        public static void SendEvent(EventHandler handler, object sender)
        {
            SendEvent(handler, sender, EventArgs.Empty);
        }

        public static void SendEvent(EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
                handler(sender, e);
        }

        public static void SendEvent(MouseEventHandler handler, object sender, MouseEventArgs e)
        {
            if (handler != null)
                handler(sender, e);
        }

        public static void SendEvent<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            if (handler != null)
                handler(sender, e);
        }

        public static void CopyToClipboard(IWin32Window owner, string str)
        {
            // A clipboard failure is reported to the user in a message box instead of being
            // thrown.
            try
            {
                Clipboard.SetText(str);
            }
            catch (Exception)
            {
                MessageBox.Show(owner, Resources.IDS_COPY_CLIPBOARD_ERROR, Resources.IDS_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each title over its value, one column per pair, in a new sheet.
        /// </summary>
        public static void CopyToExcel(IWin32Window owner, string[] data, string[] titles)
        {
            CopyToExcel(owner, string.Join("\t", titles) + "\r\n" + string.Join("\t", data) + "\r\n", null);
        }

        /// <summary>
        /// Pastes tab-separated text into a new sheet of a new workbook, named sheetName, or
        /// sheetName and a number when the name is taken.
        /// </summary>
        public static void CopyToExcel(IWin32Window owner, string text, string sheetName)
        {
            // The sheet takes the text from the clipboard.
            CopyToClipboard(owner, text);
            try
            {
                Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                excel.Visible = true;
                _Workbook book = excel.Workbooks.Add(Type.Missing);
                _Worksheet sheet = (_Worksheet)book.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                sheet.Paste(Type.Missing, Type.Missing);

                string name = sheetName;
                for (int y = 1; name != null && y < 20; y++)
                {
                    try
                    {
                        sheet.Name = name;
                        break;
                    }
                    catch (Exception)
                    {
                        name = sheetName + " " + y;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(owner, Resources.IDS_COPY_EXCEL_ERROR, Resources.IDS_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Converts obj to type t. Returns false and leaves obj as it is when t is null or the value
        /// does not convert.
        /// </summary>
        public static bool CoerceValueToType(Type t, ref object obj)
        {
            if (t == null || obj == null)
                return false;
            if (t.IsInstanceOfType(obj))
                return true;
            try
            {
                obj = Convert.ChangeType(obj, t);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clamps a number to [min, max], keeping its type. Other values are left alone.
        /// </summary>
        public static void CoerceValueToRange(ref object obj, double min, double max)
        {
            if (obj == null || obj is bool || obj is string || !(obj is IConvertible))
                return;
            double v;
            try
            {
                v = Convert.ToDouble(obj);
            }
            catch (Exception)
            {
                return;
            }
            if (v < min)
                obj = Convert.ChangeType(min, obj.GetType());
            else if (v > max)
                obj = Convert.ChangeType(max, obj.GetType());
        }

        public static MemoryStream SerializeBinary(object obj)
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, obj);
            return stream;
        }

        public static object DeSerializeBinary(MemoryStream stream, StreamingContext context)
        {
            return new BinaryFormatter(null, context).Deserialize(stream);
        }

        /// <summary>
        /// Places the form in the middle of the parent window, or of the screen when the handle is
        /// not a window of this program.
        /// </summary>
        public static void CenterParent(Form form, IWin32Window parent)
        {
            Control parentCtrl = parent == null ? null : Control.FromHandle(parent.Handle);
            Rectangle bounds = parentCtrl != null
                ? parentCtrl.RectangleToScreen(parentCtrl.ClientRectangle)
                : Screen.PrimaryScreen.WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(bounds.Left + (bounds.Width - form.Width) / 2,
                bounds.Top + (bounds.Height - form.Height) / 2);
        }

        /// <summary>
        /// Stretches the list's last column across the width the other columns leave. The width
        /// is worked out here, because a list in virtual mode cannot be measured by
        /// AutoResizeColumn on every platform.
        /// </summary>
        public static void FillLastColumn(ListView list)
        {
            int width = list.ClientSize.Width;
            for (int i = 0; i < list.Columns.Count - 1; i++)
            {
                width -= list.Columns[i].Width;
            }
            list.Columns[list.Columns.Count - 1].Width = Math.Max(width, 50);
        }
    }
}
