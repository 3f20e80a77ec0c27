/*
 * Opens an Excel workbook through COM interop, collects its defined names with the formulas they
 * refer to and its worksheet names, then closes the workbook and quits Excel. Read must run before
 * GetNames or GetSheets, because those copy lists that Read creates; before that the lists are
 * null. Read returns 0 on success and 1 when no Excel instance is obtained or opening or reading
 * fails, showing an error box over the owner window in the latter case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NationalInstruments;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using Microsoft.Office.Interop.Excel;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class ExcelTemplateReader
    {
        /// <summary>
        /// Window handle used only to parent the error message box shown when reading fails.
        /// </summary>
        private IntPtr m_owner = IntPtr.Zero;
        private string m_templatePath = null;
        private List<string> m_names = null;
        /// <summary>
        /// Parallel to m_names: the entry at index i is the RefersTo formula of the name at index
        /// i.
        /// </summary>
        private List<string> m_refees = null;
        private List<string> m_sheetSet = null;

        public ExcelTemplateReader(string templatePath, IntPtr owner)
        {
            m_templatePath = templatePath;
            m_owner = owner;
        }

        public int Read()
        {
            int result = 0;

            Microsoft.Office.Interop.Excel.Application excelApp = ExcelExporter.GetExcelApp();
            if(null == excelApp)
            {
                return 1;
            }

            // Keeping Excel hidden and its alerts off stops it from raising its own dialogs during
            // the automated open and close.
            excelApp.Visible = false;
            excelApp.DisplayAlerts = false;

            _Workbook template = null;

            // The lists are recreated on each Read, so a second call does not append to earlier
            // results; on the early return when no Excel is found they keep their previous
            // contents.
            m_names = new List<string>();
            m_refees = new List<string>();
            m_sheetSet = new List<string>();

            try
            {
                // With a null or empty path nothing is opened, Read returns 0 with empty lists,
                // and Excel is still quit.
                if(null != m_templatePath && 0 < m_templatePath.Length)
                {
                    // Arguments follow Workbooks.Open's positional order: Editable is true,
                    // AddToMru is false so the template is not added to the recent-files list,
                    // Local is true, and all others use Excel's defaults.
                    template = excelApp.Workbooks.Open(m_templatePath, Type.Missing, Type.Missing,Type.Missing, Type.Missing,
                                                       Type.Missing,Type.Missing,Type.Missing,Type.Missing,true,
                                                       Type.Missing,Type.Missing,false,true,Type.Missing);

                    foreach(Name name in template.Names)
                    {
                        string declaredName = name.Name;
                        string callee = name.RefersTo;
                        m_names.Add(declaredName);
                        m_refees.Add(callee);
                    }

                    foreach(Worksheet sheet in template.Worksheets)
                    {
                        m_sheetSet.Add(sheet.Name);
                    }
                }
            }
            catch(Exception e)
            {
                string message = Plugins.Properties.Resources.IDS_EXCEL_TEMPLATE_READ_ERROR + "\n\n" + e.Message.ToString();
                MessageBox.Show(Control.FromHandle(m_owner),
                                message,
                                Plugins.Properties.Resources.IDS_ERROR,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                result = 1;
            }
            finally
            {
                // Runs after success or failure: the workbook is closed without saving and both
                // COM references are released, so the hidden Excel instance is shut down either
                // way.
                if (null != template)
                {
                    template.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(template);
                }

                if (null != excelApp)
                {
                    excelApp.Quit();
                    Marshal.ReleaseComObject(excelApp);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns array copies of the parallel lists, so Names[i] pairs with Refees[i] and
        /// changing the arrays does not affect the reader.
        /// </summary>
        public void GetNames(out string[] Names, out string[] Refees)
        {
            Names = m_names.ToArray();
            Refees = m_refees.ToArray();
        }

        public void GetSheets(out string[] Sheets)
        {
            Sheets = m_sheetSet.ToArray();
        }
    }
}
