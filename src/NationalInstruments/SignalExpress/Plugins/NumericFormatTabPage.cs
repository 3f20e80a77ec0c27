/*
 * Edits how a data view formats its numbers, as one tab of the display property dialog. It works
 * on one of three view-info objects and, for numeric views only, on the autoscale flag and the
 * fixed min/max range. The constructor picks which info object is present. SetupTabPage then fills
 * the type list, splits the stored format into a mode name, a digit count and an exponent flag,
 * and selects the matching row. After that, each edit to type, digits or the multiples-of-3 box
 * goes through ResetFormatMode, which rebuilds the format from the controls, writes it straight
 * into the info object and calls SendChangesForPropertyDialog. The row positions of the type list
 * are shared by SetupTabPage, the selection handler, ResetFormatMode and the owner-draw routine.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.SignalExpress;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class NumericFormatTabPage : TabPageCommon
    {
        /// <summary>
        /// The constructor sets exactly one of these three info references and leaves the other two
        /// null; later code tests them for null to decide where to read and write.
        /// </summary>
        NumericViewInfo m_DataViewInfo;
        LargeDisplayInfo m_LargeDisplayViewInfo;
        TableViewInfo m_TableViewInfo;
        private InfoType m_InfoType;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox typeListBox;
        private System.Windows.Forms.NumericUpDown digitsNumeric;
        private System.Windows.Forms.CheckBox multipleOf3;
        private System.Windows.Forms.CheckBox autoscale;
        private NationalInstruments.UI.WindowsForms.NumericEdit maxVal;
        private NationalInstruments.UI.WindowsForms.NumericEdit minVal;
        private System.Windows.Forms.Label minValLabel;
        private System.Windows.Forms.Label maxValLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label digitsStyleLabel;

        /// <summary>
        /// Records which of the three info references is set, so SetupTabPage reads the format from
        /// the right one.
        /// </summary>
        private enum InfoType
        {
            Numeric = 0,
            Large = 1,
            Table = 2
        }

        /// <summary>
        /// Current format shown by the page. SetupTabPage replaces it from the view's info and
        /// ResetFormatMode rebuilds it, so this initial engineering mode holds only until one of
        /// them runs.
        /// </summary>
        private NumericFormatMode m_FormatMode = NumericFormatMode.CreateEngineeringMode("s");
        private NumericFormatMode m_TestingFormatMode = NumericFormatMode.CreateEngineeringMode("EE4");

        /// <summary>
        /// Constructor.
        /// </summary>
        public NumericFormatTabPage(DataView dataView)
        {
            InitializeComponent();
            m_HelpHTML = "Display_FormPrec_DB.html";
            m_DataView = dataView;
            // Any Info type other than these three throws, so callers may only build this page for
            // numeric, large-display or table views.
            if (dataView.Info is NumericViewInfo)
            {
                m_DataViewInfo = dataView.Info as NumericViewInfo;
                m_InfoType = InfoType.Numeric;
            }
            else if (dataView.Info is LargeDisplayInfo)
            {
                m_LargeDisplayViewInfo = dataView.Info as LargeDisplayInfo;
                m_InfoType = InfoType.Large;
            }
            else if (dataView.Info is TableViewInfo)
            {
                m_TableViewInfo = dataView.Info as TableViewInfo;
                m_InfoType = InfoType.Table;
            }
            else
            {
                throw new Exception("NumericFormatTabPage constructor has invalid dataView.Info detection");
            }
            // Owner drawing sends all painting through listBoxType_DrawItem, which turns the empty
            // rows into divider lines and grays rows 6 and 9.
            typeListBox.DrawMode = DrawMode.OwnerDrawFixed;
            SetupTabPage();
        }
        private void SetupTabPage()
        {
            m_InSetup = true;
            multipleOf3.Text = Resources.IDS_PROPDLG_EXPIN3;
            autoscale.Text = Resources.IDS_PROPDLG_AUTOSCALE;
            minValLabel.Text = Resources.IDS_PROPDLG_MINVALUE;
            maxValLabel.Text = Resources.IDS_PROPDLG_MAXVALUE;

            // add items to type listbox
            typeListBox.Items.Add(Resources.IDS_PROPDLG_FLOATINGPOINT); // 0
            typeListBox.Items.Add(Resources.IDS_PROPDLG_SCIENTIFIC); // 1
            typeListBox.Items.Add(Resources.IDS_PROPDLG_AUTOMATIC); // 2
            typeListBox.Items.Add(Resources.IDS_PROPDLG_SINOTATION); // 3
            // The empty entries at 4 and 8 are dividers. Every switch on SelectedIndex in this
            // class relies on these positions, so inserting a row means renumbering all of them.
            typeListBox.Items.Add(string.Empty); // 4
            typeListBox.Items.Add(Resources.IDS_PROPDLG_HEXADECIMAL); // 5
            typeListBox.Items.Add(Resources.IDS_PROPDLG_OCTAL); // 6
            typeListBox.Items.Add(Resources.IDS_PROPDLG_BINARY); // 7
            typeListBox.Items.Add(string.Empty); // 8
            typeListBox.Items.Add(Resources.IDS_PROPDLG_ABSOLUTETIME); // 9

            // Autoscale and the min/max editors apply only to numeric views. For large-display and
            // table views they are hidden, not removed.
            if (m_DataViewInfo != null)
            {
                autoscale.Checked = m_DataViewInfo.AutoScale;
                if (autoscale.Checked)
                {
                    maxVal.Enabled = false;
                    maxValLabel.Enabled = false;
                    minVal.Enabled = false;
                    minValLabel.Enabled = false;
                }
                else
                {
                    maxVal.Enabled = true;
                    maxValLabel.Enabled = true;
                    minVal.Enabled = true;
                    minValLabel.Enabled = true;
                }
                maxVal.Value = m_DataViewInfo.Range.Maximum;
                minVal.Value = m_DataViewInfo.Range.Minimum;
            }
            else
            {
                autoscale.Hide();
                maxVal.Hide();
                maxValLabel.Hide();
                minVal.Hide();
                minValLabel.Hide();
            }

            switch (m_InfoType)
            {
                case InfoType.Numeric:
                    m_FormatMode = m_DataViewInfo.NumericFormat;
                    break;
                case InfoType.Large:
                    m_FormatMode = m_LargeDisplayViewInfo.NumericFormat;
                    break;
                case InfoType.Table:
                    m_FormatMode = m_TableViewInfo.NumericFormat;
                    break;
            }

            // initialize UI based on view's NumericFormatMode
            string modeString = "";
            bool exponentEnabled = true;
            decimal digits;
            // Splits the stored format into a mode name, a digit count and whether an exponent is
            // shown.
            DataViewInfo.ParseNumericFormatMode(m_FormatMode, out modeString, out digits, out exponentEnabled);
            // Setting Value outside the NumericUpDown's Minimum..Maximum throws
            // ArgumentOutOfRangeException. The designer leaves the defaults of 0 to 100.
            digitsNumeric.Value = digits;
            // When false, the box keeps its designer state of unchecked and disabled; selecting a
            // row below then sets its Enabled state for that row.
            if (exponentEnabled)
            {
                multipleOf3.Enabled = true;
                multipleOf3.Checked = true;
            }
            // Engineering maps to two rows: with an exponent it is the scientific row with
            // multiples of 3 checked, and without one it is SI notation. For example,
            // EngineeringMode with exponentEnabled false selects row 3, and ResetFormatMode
            // rebuilds EngineeringMode with false because row 3 disables the box. Modes not listed
            // leave no row selected.
            switch (modeString)
            {
                case "HexadecimalMode":
                    // Assigning SelectedIndex raises typeListBox_SelectedIndexChanged, so
                    // ResetFormatMode already runs during setup and writes the rebuilt format back
                    // into the info.
                    typeListBox.SelectedIndex = 5;
                    break;
                case "BinaryMode":
                    typeListBox.SelectedIndex = 7;
                    break;
                case "EngineeringMode":
                    if (exponentEnabled)
                        typeListBox.SelectedIndex = 1;
                    else
                        typeListBox.SelectedIndex = 3;
                    break;
                case "GenericFormatMode":
                    typeListBox.SelectedIndex = 2;
                    break;
                case "SimpleDoubleMode":
                    typeListBox.SelectedIndex = 0;
                    break;
                case "ScientificMode":
                    typeListBox.SelectedIndex = 1;
                    break;
                default:
                    break;
            }
            m_InSetup = false;
        }
        /// <summary>
        /// Sets the multiples-of-3 box and the digits label for the chosen row and skips dividers
        /// and unsupported rows by reassigning SelectedIndex. It then rebuilds the format.
        /// </summary>
        private void typeListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListControl listControl = sender as ListControl;
            if (listControl != null)
            {
                switch (listControl.SelectedIndex)
                {
                    case 0: // floating point
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Resources.IDS_PROPDLG_DIGITSOFPRECISION;
                        break;
                    case 1: // scientific
                        multipleOf3.Enabled = true;
                        digitsStyleLabel.Text = Resources.IDS_PROPDLG_DIGITSOFPRECISION;
                        break;
                    case 2: // automatic
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Resources.IDS_PROPDLG_DIGITSOFPRECISION;
                        break;
                    case 3: // SI Notation
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Resources.IDS_PROPDLG_DIGITSOFPRECISION;
                        break;
                    // Reassigning SelectedIndex re-enters this handler for row 5 before the rest
                    // of this case runs, so ResetFormatMode runs once in the nested call and again
                    // below.
                    case 4: // divider - go to next selection
                    case 5: // hexadecimal -
                        if (listControl.SelectedIndex == 4)
                            listControl.SelectedIndex = listControl.SelectedIndex + 1;
                        multipleOf3.Enabled = false;
                        // For hexadecimal and binary, the digits box is labeled as padding instead
                        // of precision.
                        digitsStyleLabel.Text = Resources.IDS_PROPDLG_PADDING;
                        break;
                    case 6: // octal: not supported now.  Go to Binary.
                        listControl.SelectedIndex = 7;
                        break;
                    case 7: // binary
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Resources.IDS_PROPDLG_PADDING;
                        break;
                    // Rows 8 and 9 both fall back to binary, row 7, not to the row after them.
                    case 8: // divider:  go to Binary.
                    case 9: // Absolute time: not supported
                        listControl.SelectedIndex = 7;
                        break;
                }
                ResetFormatMode();
            }
        }

        /// <summary>
        /// Maps the selected row to a mode name and builds a new format from it, the digits value
        /// and the multiples-of-3 flag. It stores the format in whichever info object is set and
        /// notifies the dialog. For example, row 1 with the box checked and enabled gives
        /// CreateFormatMode("EngineeringMode", digits, true).
        /// </summary>
        private void ResetFormatMode()
        {
            string mode = "";
            switch (typeListBox.SelectedIndex)
            {
                case 0: //floating point
                    mode = "SimpleDoubleMode";
                    break;
                case 1: // scientific
                    if (multipleOf3.Checked)
                    {
                        mode = "EngineeringMode";
                    }
                    else
                        mode = "ScientificMode";
                    break;
                case 2: // automatic
                    mode = "GenericFormatMode";
                    break;
                case 3: // SI Notation
                    mode = "EngineeringMode";
                    break;
                case 5: // hexadecimal
                    mode = "HexadecimalMode";
                    break;
                case 7: // binary
                    mode = "BinaryMode";
                    break;
            }
            // When no mode applies (no selection, a divider or an unsupported row), the previous
            // m_FormatMode is kept, and it is still written back and sent below.
            if (mode != "")
            {
                // The exponent flag needs the box to be enabled as well as checked, so a box left
                // checked on the scientific row does not carry over to rows that disable it.
                m_FormatMode = DataViewInfo.CreateFormatMode(mode, digitsNumeric.Value, (multipleOf3.Checked && multipleOf3.Enabled));
            }

            // Store the format in the view's info.
            if (m_DataViewInfo != null)
            {
                m_DataViewInfo.NumericFormat = m_FormatMode;
            }
            else if (m_LargeDisplayViewInfo != null)
            {
                m_LargeDisplayViewInfo.NumericFormat = m_FormatMode;
            }
            else if (m_TableViewInfo != null)
            {
                m_TableViewInfo.NumericFormat = m_FormatMode;
            }

            SendChangesForPropertyDialog();
        }

        /// <summary>
        /// Digits and multiples-of-3 changes both just rebuild the whole format from the current
        /// controls.
        /// </summary>
        private void digitsNumeric_ValueChanged(object sender, EventArgs e)
        {
            ResetFormatMode();
        }

        private void multipleOf3_CheckedChanged(object sender, EventArgs e)
        {
            ResetFormatMode();
        }

        private void uppercase_CheckedChanged(object sender, EventArgs e)
        {
            ResetFormatMode();
        }

        /// <summary>
        /// Writes and notifies only when the checkbox differs from the stored flag, so SetupTabPage
        /// assigning the stored value sends nothing.
        /// </summary>
        private void autoscale_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_DataViewInfo.AutoScale != autoscale.Checked)
            {
                m_DataViewInfo.AutoScale = autoscale.Checked;
                SendChangesForPropertyDialog();
            }
            if (autoscale.Checked)
            {
                maxVal.Enabled = false;
                maxValLabel.Enabled = false;
                minVal.Enabled = false;
                minValLabel.Enabled = false;
            }
            else
            {
                maxVal.Enabled = true;
                maxValLabel.Enabled = true;
                minVal.Enabled = true;
                minValLabel.Enabled = true;
                // Unchecking reloads the stored range into the editors so they show the current
                // fixed limits.
                maxVal.Value = m_DataViewInfo.Range.Maximum;
                minVal.Value = m_DataViewInfo.Range.Minimum;
            }
        }

        private void minVal_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            // Both editors are read together, so a change to either one stores the full minimum
            // and maximum pair.
            m_DataViewInfo.Range = new Range(minVal.Value, maxVal.Value);
            SendChangesForPropertyDialog();
        }

        private void maxVal_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            m_DataViewInfo.Range = new Range(minVal.Value, maxVal.Value);
            SendChangesForPropertyDialog();
        }

        /// <summary>
        /// Paints one list row. Rows 4 and 8 get a horizontal line at mid-height over their empty
        /// text, and rows 6 and 9 are drawn in the inactive caption color. Only the other rows get
        /// a focus rectangle.
        /// </summary>
        private void listBoxType_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            Brush brush;
            int index = e.Index;
            switch (index)
            {
                //line with type "string.Empty"
                case 4:
                case 8:
                    brush = new SolidBrush(SystemColors.InactiveCaption);
                    Point start = new Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height / 2);
                    Point end = new Point(e.Bounds.X + e.Bounds.Size.Width, e.Bounds.Y + e.Bounds.Height / 2);
                    e.Graphics.DrawLine(new Pen(brush), start, end);
                    break;
                //unsupported types
                case 6:
                case 9:
                    brush = new SolidBrush(SystemColors.InactiveCaption);
                    break;
                default: //other types
                    brush = new SolidBrush(e.ForeColor);
                    e.DrawFocusRectangle();
                    break;
            }

            e.Graphics.DrawString(typeListBox.Items[e.Index].ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
            // A new brush is made for each row, so it is disposed once the text is drawn.
            brush.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.typeListBox = new System.Windows.Forms.ListBox();
            this.digitsNumeric = new System.Windows.Forms.NumericUpDown();
            this.multipleOf3 = new System.Windows.Forms.CheckBox();
            this.autoscale = new System.Windows.Forms.CheckBox();
            this.maxVal = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.minVal = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.minValLabel = new System.Windows.Forms.Label();
            this.maxValLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.digitsStyleLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.digitsNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minVal)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // typeListBox
            // 
            this.typeListBox.FormattingEnabled = true;
            this.typeListBox.Location = new System.Drawing.Point(17, 41);
            this.typeListBox.Name = "typeListBox";
            this.typeListBox.Size = new System.Drawing.Size(154, 147);
            this.typeListBox.TabIndex = 0;
            this.typeListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxType_DrawItem);
            this.typeListBox.SelectedIndexChanged += new System.EventHandler(this.typeListBox_SelectedIndexChanged);
            // 
            // digitsNumeric
            // 
            this.digitsNumeric.Location = new System.Drawing.Point(184, 41);
            this.digitsNumeric.Name = "digitsNumeric";
            this.digitsNumeric.Size = new System.Drawing.Size(47, 20);
            this.digitsNumeric.TabIndex = 1;
            this.digitsNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.digitsNumeric.ValueChanged += new System.EventHandler(this.digitsNumeric_ValueChanged);
            // 
            // multipleOf3
            // 
            this.multipleOf3.AutoSize = true;
            this.multipleOf3.Enabled = false;
            this.multipleOf3.Location = new System.Drawing.Point(184, 73);
            this.multipleOf3.Name = "multipleOf3";
            this.multipleOf3.Size = new System.Drawing.Size(119, 17);
            this.multipleOf3.TabIndex = 14;
            this.multipleOf3.Text = "Exp in multiples of 3";
            this.multipleOf3.UseVisualStyleBackColor = true;
            this.multipleOf3.CheckedChanged += new System.EventHandler(this.multipleOf3_CheckedChanged);
            // 
            // autoscale
            // 
            this.autoscale.AutoSize = true;
            this.autoscale.Location = new System.Drawing.Point(184, 97);
            this.autoscale.Name = "autoscale";
            this.autoscale.Size = new System.Drawing.Size(73, 17);
            this.autoscale.TabIndex = 15;
            this.autoscale.Text = "Autoscale";
            this.autoscale.UseVisualStyleBackColor = true;
            this.autoscale.CheckedChanged += new System.EventHandler(this.autoscale_CheckedChanged);
            // 
            // maxVal
            // 
            this.maxVal.Enabled = false;
            this.maxVal.Location = new System.Drawing.Point(288, 134);
            this.maxVal.Name = "maxVal";
            this.maxVal.Size = new System.Drawing.Size(55, 20);
            this.maxVal.TabIndex = 16;
            this.maxVal.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.maxVal_AfterChangeValue);
            // 
            // minVal
            // 
            this.minVal.Enabled = false;
            this.minVal.Location = new System.Drawing.Point(218, 134);
            this.minVal.Name = "minVal";
            this.minVal.Size = new System.Drawing.Size(55, 20);
            this.minVal.TabIndex = 16;
            this.minVal.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.minVal_AfterChangeValue);
            // 
            // minValLabel
            // 
            this.minValLabel.AutoSize = true;
            this.minValLabel.Enabled = false;
            this.minValLabel.Location = new System.Drawing.Point(215, 117);
            this.minValLabel.Name = "minValLabel";
            this.minValLabel.Size = new System.Drawing.Size(42, 13);
            this.minValLabel.TabIndex = 17;
            this.minValLabel.Text = "Min Val";
            // 
            // maxValLabel
            // 
            this.maxValLabel.AutoSize = true;
            this.maxValLabel.Enabled = false;
            this.maxValLabel.Location = new System.Drawing.Point(285, 117);
            this.maxValLabel.Name = "maxValLabel";
            this.maxValLabel.Size = new System.Drawing.Size(45, 13);
            this.maxValLabel.TabIndex = 18;
            this.maxValLabel.Text = "Max Val";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.digitsStyleLabel);
            this.groupBox1.Controls.Add(this.maxValLabel);
            this.groupBox1.Controls.Add(this.minValLabel);
            this.groupBox1.Controls.Add(this.minVal);
            this.groupBox1.Controls.Add(this.maxVal);
            this.groupBox1.Controls.Add(this.autoscale);
            this.groupBox1.Controls.Add(this.multipleOf3);
            this.groupBox1.Controls.Add(this.digitsNumeric);
            this.groupBox1.Controls.Add(this.typeListBox);
            this.groupBox1.Location = new System.Drawing.Point(16, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 282);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            // 
            // digitsStyleLabel
            // 
            this.digitsStyleLabel.AutoSize = true;
            this.digitsStyleLabel.Location = new System.Drawing.Point(237, 43);
            this.digitsStyleLabel.Name = "digitsStyleLabel";
            this.digitsStyleLabel.Size = new System.Drawing.Size(101, 13);
            this.digitsStyleLabel.TabIndex = 19;
            this.digitsStyleLabel.Text = "<-- thingy desciption";
            // 
            // NumericFormatTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Name = "NumericFormatTabPage";
            this.Size = new System.Drawing.Size(456, 347);
            ((System.ComponentModel.ISupportInitialize)(this.digitsNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minVal)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
