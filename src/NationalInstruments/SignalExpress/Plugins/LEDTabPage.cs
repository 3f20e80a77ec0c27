using System;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The Misc page of the property dialog for LEDs: the text settings of the large display page,
    /// and the colours of the on and off states (the info's TrueColor and FalseColor).
    /// </summary>
    public class LEDTabPage : LargeDisplayTabPage
    {
        public LEDTabPage(DataView dataView)
            : base(dataView)
        {
            m_InSetup = true;
            GroupBox colors = new GroupBox();
            colors.Text = Properties.Resources.IDS_PROPDLG_BOOLEANCOLOR;
            colors.Size = new Size(260, 90);
            AddColorButton(colors, Properties.Resources.IDS_PROPDLG_ONCOLOR, "TrueColor", 20);
            AddColorButton(colors, Properties.Resources.IDS_PROPDLG_OFFCOLOR, "FalseColor", 50);
            m_Panel.Controls.Add(colors);
            m_InSetup = false;
        }

        /// <summary>
        /// A button that picks the colour of the info's property, and a swatch showing it.
        /// </summary>
        private void AddColorButton(GroupBox group, string text, string property, int top)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(10, top);
            button.Width = 120;
            Panel swatch = new Panel();
            swatch.Location = new Point(140, top);
            swatch.Size = new Size(40, 23);
            swatch.BorderStyle = BorderStyle.FixedSingle;
            swatch.BackColor = (Color)GetInfo(property);
            button.Click += delegate
            {
                using (ColorDialog dialog = new ColorDialog())
                {
                    dialog.Color = swatch.BackColor;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        swatch.BackColor = dialog.Color;
                        SetInfo(property, dialog.Color);
                    }
                }
            };
            group.Controls.Add(button);
            group.Controls.Add(swatch);
        }
    }
}
