// Stand-in for the spreadsheet program reached through Microsoft.Office.Interop.Excel, beside the
// two interfaces of src/Microsoft/Office/Interop/Excel/ExcelObjectModel.cs that it implements. It
// keeps workbooks, sheets, names and cells in memory and writes on the console what it is given:
// sheets and their names, cell addresses and values, pasted text. It reads no files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application
    {
    }

    public interface _Application
    {
        string Version { get; }
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        bool ScreenUpdating { get; set; }
        Workbooks Workbooks { get; }

        /// <summary>
        /// Range["A1:B2", Missing], Range["Sheet1!A1"], or Range[name] on the active workbook.
        /// </summary>
        RangeAccessor Range { get; }

        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks m_Workbooks;

        public ApplicationClass()
        {
            m_Workbooks = new Workbooks(this);
            Console.WriteLine("Excel: started");
        }

        /// <summary>
        /// Always "16.0" here, whereas Excel reports its own installed version.
        /// </summary>
        public string Version { get { return "16.0"; } }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public bool ScreenUpdating { get; set; }
        public Workbooks Workbooks { get { return m_Workbooks; } }
        public RangeAccessor Range { get { return new RangeAccessor(this); } }

        internal Workbook ActiveWorkbook { get; set; }

        /// <summary>
        /// Only writes a line, unlike Excel, where Quit closes the application.
        /// </summary>
        public void Quit()
        {
            Console.WriteLine("Excel: quit");
        }
    }

    public class RangeAccessor
    {
        private readonly ApplicationClass m_App;

        internal RangeAccessor(ApplicationClass app)
        {
            m_App = app;
        }

        /// <summary>
        /// cell2 is ignored, so only cell1 names the block, whereas Excel's Range[cell1, cell2]
        /// spans from one to the other.
        /// </summary>
        public Range this[object cell1, object cell2]
        {
            get
            {
                if (m_App.ActiveWorkbook == null)
                    throw new COMException("No workbook is open.");
                return m_App.ActiveWorkbook.ResolveRange((string)cell1);
            }
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly ApplicationClass m_App;
        private readonly List<Workbook> m_Books = new List<Workbook>();

        internal Workbooks(ApplicationClass app)
        {
            m_App = app;
        }

        /// <summary>
        /// A new workbook with one worksheet; a template path only names it.
        /// </summary>
        public _Workbook Add(object template)
        {
            Workbook book = new Workbook("Book" + (m_Books.Count + 1));
            Console.WriteLine("Excel: new workbook " + book.Name + (template is string ? " from template " + template : ""));
            book.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            m_Books.Add(book);
            m_App.ActiveWorkbook = book;
            return book;
        }

        /// <summary>
        /// No file is read and every argument but filename is ignored: the result is a new empty
        /// workbook, as from Add, whereas Excel loads the file's sheets and data.
        /// </summary>
        public _Workbook Open(object filename, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            Console.WriteLine("Excel: open " + filename);
            return Add(filename);
        }

        public IEnumerator GetEnumerator()
        {
            return m_Books.GetEnumerator();
        }
    }

    public class Workbook : _Workbook
    {
        private readonly Sheets m_Worksheets;
        private readonly Sheets m_Charts;
        private readonly Names m_Names;

        internal Workbook(string name)
        {
            Name = name;
            m_Worksheets = new Sheets(this, false);
            m_Charts = new Sheets(this, true);
            m_Names = new Names();
        }

        public string Name { get; private set; }
        public Sheets Sheets { get { return m_Worksheets; } }
        public Sheets Worksheets { get { return m_Worksheets; } }
        public Sheets Charts { get { return m_Charts; } }
        public Names Names { get { return m_Names; } }

        internal Worksheet ActiveSheet { get; set; }

        /// <summary>
        /// Only writes a line: all arguments are ignored, nothing is saved, and the book stays in
        /// Workbooks and stays active. In Excel, Close closes the workbook and saves it when
        /// saveChanges asks for that.
        /// </summary>
        public void Close(object saveChanges, object filename, object routeWorkbook)
        {
            Console.WriteLine("Excel: close " + Name);
        }

        internal Worksheet FindSheet(string name)
        {
            foreach (object sheet in m_Worksheets)
            {
                Worksheet ws = sheet as Worksheet;
                if (ws != null && string.Equals(ws.Name, name, StringComparison.OrdinalIgnoreCase))
                    return ws;
            }
            return null;
        }

        internal Range ResolveRange(string text)
        {
            int bang = text.IndexOf('!');
            if (bang >= 0)
            {
                Worksheet sheet = FindSheet(text.Substring(0, bang).Trim('\''));
                if (sheet == null)
                    throw new COMException("No sheet " + text.Substring(0, bang));
                return sheet.Range(text.Substring(bang + 1));
            }
            Name name = m_Names.Find(text);
            if (name != null)
                return name.RefersToRange;
            return ActiveSheet.Range(text);
        }
    }

    /// <summary>
    /// The worksheets, or the chart sheets, of a workbook; indexed from 1 or by name.
    /// </summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook m_Book;
        private readonly bool m_Charts;
        private readonly List<object> m_Sheets = new List<object>();

        internal Sheets(Workbook book, bool charts)
        {
            m_Book = book;
            m_Charts = charts;
        }

        public int Count { get { return m_Sheets.Count; } }

        /// <summary>
        /// before, after, count and type are ignored, so exactly one sheet is added, at the end.
        /// Excel puts a new sheet before the active one by default and adds count sheets.
        /// </summary>
        public object Add(object before, object after, object count, object type)
        {
            object sheet;
            if (m_Charts)
            {
                sheet = new Chart("Chart" + (m_Sheets.Count + 1));
            }
            else
            {
                string name = "Sheet1";
                for (int i = 1; m_Book.FindSheet(name) != null; i++)
                    name = "Sheet" + i;
                Worksheet ws = new Worksheet(m_Book, name);
                m_Book.ActiveSheet = ws;
                sheet = ws;
            }
            m_Sheets.Add(sheet);
            Console.WriteLine("Excel: new sheet " + sheet);
            return sheet;
        }

        public dynamic this[object index]
        {
            get
            {
                if (index is string)
                {
                    foreach (object sheet in m_Sheets)
                        if (string.Equals(sheet.ToString(), (string)index, StringComparison.OrdinalIgnoreCase))
                            return sheet;
                    throw new COMException("No sheet " + index);
                }
                int i = Convert.ToInt32(index, CultureInfo.InvariantCulture);
                if (i < 1 || i > m_Sheets.Count)
                    throw new COMException("Sheet index " + i + " is out of range.");
                return m_Sheets[i - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_Sheets.GetEnumerator();
        }
    }

    public class Worksheet : _Worksheet
    {
        private readonly Workbook m_Book;
        private readonly Dictionary<string, object> m_Cells = new Dictionary<string, object>();
        private readonly ChartObjects m_ChartObjects = new ChartObjects();
        private string m_Name;

        internal Worksheet(Workbook book, string name)
        {
            m_Book = book;
            m_Name = name;
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                Worksheet other = m_Book.FindSheet(value);
                if (other != null && other != this)
                    throw new COMException("A sheet named " + value + " exists already.");
                Console.WriteLine("Excel: sheet " + m_Name + " renamed " + value);
                m_Name = value;
            }
        }

        /// <summary>
        /// The values of the sheet's cells by address, e.g. "B3".
        /// </summary>
        public IDictionary<string, object> Cells { get { return m_Cells; } }

        public Range Range(string address)
        {
            return Excel.Range.Parse(this, address);
        }

        internal void SetCell(int row, int column, object value)
        {
            string address = Excel.Range.Address(row, column);
            m_Cells[address] = value;
            Console.WriteLine("Excel: " + m_Name + "!" + address + " = " + value);
        }

        /// <summary>
        /// index is ignored and the whole collection always comes back, whereas Excel given an
        /// index returns that one ChartObject.
        /// </summary>
        public object ChartObjects(object index)
        {
            return m_ChartObjects;
        }

        /// <summary>
        /// Puts the clipboard's text in the cells from the destination's first cell, or from A1:
        /// a line per row, tabs between the columns.
        /// </summary>
        public void Paste(object destination, object link)
        {
            // Only clipboard text is read, and each field is stored as a string, whereas Excel
            // converts numbers as it pastes.
            Range at = destination as Range ?? Range("A1");
            string text = Clipboard.GetText();
            Console.WriteLine("Excel: paste into " + m_Name + "!" + at.FirstAddress + ":\n" + text);
            string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            for (int r = 0; r < lines.Length; r++)
            {
                string[] cells = lines[r].Split('\t');
                for (int c = 0; c < cells.Length; c++)
                {
                    if (cells[c].Length > 0)
                        SetCell(at.Row + r, at.Column + c, cells[c]);
                }
            }
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    /// <summary>
    /// A block of cells of one sheet.
    /// </summary>
    public class Range
    {
        private readonly Worksheet m_Sheet;
        private readonly int m_Row, m_Column, m_Rows, m_Columns;

        internal Range(Worksheet sheet, int row, int column, int rows, int columns)
        {
            m_Sheet = sheet;
            m_Row = row;
            m_Column = column;
            m_Rows = rows;
            m_Columns = columns;
        }

        internal int Row { get { return m_Row; } }
        internal int Column { get { return m_Column; } }
        internal string FirstAddress { get { return Address(m_Row, m_Column); } }

        public Worksheet Worksheet { get { return m_Sheet; } }

        public Range Cells { get { return this; } }

        /// <summary>
        /// A range over the rows of this one: its Count is the number of rows.
        /// </summary>
        public Range Rows { get { return new Range(m_Sheet, m_Row, m_Column, m_Rows, 1); } }

        public Range Columns { get { return new Range(m_Sheet, m_Row, m_Column, 1, m_Columns); } }

        public int Count { get { return m_Rows * m_Columns; } }

        /// <summary>
        /// The cell at a row and column counted from 1 inside this range.
        /// </summary>
        public object this[object rowIndex, object columnIndex]
        {
            get
            {
                object value;
                m_Sheet.Cells.TryGetValue(Address(m_Row + Convert.ToInt32(rowIndex) - 1, m_Column + Convert.ToInt32(columnIndex) - 1), out value);
                return value;
            }
            set { m_Sheet.SetCell(m_Row + Convert.ToInt32(rowIndex) - 1, m_Column + Convert.ToInt32(columnIndex) - 1, value); }
        }

        /// <summary>
        /// Sets every cell of the range.
        /// </summary>
        public object Value
        {
            set
            {
                for (int r = 0; r < m_Rows; r++)
                    for (int c = 0; c < m_Columns; c++)
                        m_Sheet.SetCell(m_Row + r, m_Column + c, value);
            }
        }

        internal static string Address(int row, int column)
        {
            string letters = "";
            for (int c = column; c > 0; c = (c - 1) / 26)
                letters = (char)('A' + (c - 1) % 26) + letters;
            return letters + row.ToString(CultureInfo.InvariantCulture);
        }

        internal static Range Parse(Worksheet sheet, string address)
        {
            // Only the forms A1 and A1:B2 are accepted, with $ signs dropped. Whole columns or
            // rows such as "A:A" or "1:3" throw here, though Excel accepts them.
            Match m = Regex.Match(address.Replace("$", ""), @"^([A-Za-z]+)(\d+)(?::([A-Za-z]+)(\d+))?$");
            if (!m.Success)
                throw new COMException("Not a cell address: " + address);
            int row1 = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), col1 = ColumnNumber(m.Groups[1].Value);
            int row2 = m.Groups[3].Success ? int.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture) : row1;
            int col2 = m.Groups[3].Success ? ColumnNumber(m.Groups[3].Value) : col1;
            return new Range(sheet, Math.Min(row1, row2), Math.Min(col1, col2), Math.Abs(row2 - row1) + 1, Math.Abs(col2 - col1) + 1);
        }

        private static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant())
                n = n * 26 + (ch - 'A' + 1);
            return n;
        }
    }

    /// <summary>
    /// The defined names of a workbook: none, as the stand-in reads no workbook files.
    /// </summary>
    public class Names : IEnumerable
    {
        private readonly List<Name> m_Names = new List<Name>();

        public Name Item(object index, object nameLocal, object refersTo)
        {
            Name name = Find((string)index);
            if (name == null)
                throw new COMException("No name " + index);
            return name;
        }

        internal Name Find(string text)
        {
            return m_Names.Find(delegate(Name n) { return string.Equals(n.Name, text, StringComparison.OrdinalIgnoreCase); });
        }

        public IEnumerator GetEnumerator()
        {
            return m_Names.GetEnumerator();
        }
    }

    /// <summary>
    /// A defined name of a workbook.
    /// </summary>
    public interface Name
    {
        string Name { get; }

        /// <summary>
        /// The formula of the name, e.g. "=Sheet1!$A$1:$A$10".
        /// </summary>
        string RefersTo { get; }

        Range RefersToRange { get; }
    }

    public enum XlChartType
    {
        xlLine = 4,
    }

    public class ChartObjects
    {
        private int m_Count;

        /// <summary>
        /// Position and size are ignored, so the chart has no place or size, unlike Excel, which
        /// puts it there.
        /// </summary>
        public ChartObject Add(double left, double top, double width, double height)
        {
            return new ChartObject(new Chart("Chart " + (++m_Count)));
        }
    }

    public class ChartObject
    {
        internal ChartObject(Chart chart)
        {
            Chart = chart;
        }

        public Chart Chart { get; private set; }
    }

    public class Chart
    {
        internal Chart(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// Only writes a line: nothing is drawn, and every argument but source and gallery is
        /// ignored, whereas Excel builds and formats the chart from them.
        /// </summary>
        public void ChartWizard(object source, object gallery, object format, object plotBy, object categoryLabels,
            object seriesLabels, object hasLegend, object title, object categoryTitle, object valueTitle, object extraTitle)
        {
            Range range = source as Range;
            Console.WriteLine("Excel: chart " + Name + " of " + (range == null ? "" : range.Worksheet.Name + "!" + range.FirstAddress)
                + " as " + gallery);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
