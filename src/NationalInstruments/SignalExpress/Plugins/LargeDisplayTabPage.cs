/*
 * Builds the Misc property page for large displays and keeps it in step with the view's info
 * object, reading and writing that object's properties by name through reflection. Controls stack
 * top-down in m_Panel, and the LED page adds its colour group below them. Each edit goes through
 * SetInfo, which writes one property and then sends the dialog's changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The Misc page of the property dialog for large displays: auto-sized text, or a chosen font.
    /// It edits the AutoSizeText and Font of the view's info.
    /// </summary>
    public class LargeDisplayTabPage : TabPageCommon
    {
        private readonly CheckBox m_AutoSizeText = new CheckBox();
        private readonly Button m_FontButton = new Button();
        private readonly Label m_FontString = new Label();
        private readonly FontDialog m_FontDialog = new FontDialog();
        protected readonly FlowLayoutPanel m_Panel = new FlowLayoutPanel();

        public LargeDisplayTabPage(DataView dataView)
        {
            m_DataView = dataView;
            m_HelpHTML = "Display_Misc_DB.html";
            m_InSetup = true;

            Dock = DockStyle.Fill;
            m_Panel.Dock = DockStyle.Fill;
            m_Panel.FlowDirection = FlowDirection.TopDown;
            m_Panel.Padding = new Padding(10);
            Controls.Add(m_Panel);

            m_AutoSizeText.Text = Properties.Resources.IDS_PROPDLG_AUTOSIZETEXT;
            m_AutoSizeText.AutoSize = true;
            // The handler is attached only after the box is loaded from the info, so loading the
            // starting value does not write it back.
            m_AutoSizeText.Checked = (bool)GetInfo("AutoSizeText");
            m_AutoSizeText.CheckedChanged += new EventHandler(m_AutoSizeText_CheckedChanged);
            m_FontButton.Text = Properties.Resources.IDS_PROPDLG_FONT;
            m_FontButton.Enabled = !m_AutoSizeText.Checked;
            m_FontButton.Click += new EventHandler(m_FontButton_Click);
            m_FontDialog.Font = (Font)GetInfo("Font");
            m_FontString.AutoSize = true;
            ShowFont();
            m_Panel.Controls.AddRange(new Control[] { m_AutoSizeText, m_FontButton, m_FontString });

            m_InSetup = false;
        }

        protected object GetInfo(string name)
        {
            // The runtime type of Info must have a public property with this name; otherwise
            // GetProperty returns null and the call throws.
            return m_DataView.Info.GetType().GetProperty(name).GetValue(m_DataView.Info, null);
        }

        protected void SetInfo(string name, object value)
        {
            m_DataView.Info.GetType().GetProperty(name).SetValue(m_DataView.Info, value, null);
            // Changes are sent after each single write, so each edit on the page is reported on
            // its own.
            SendChangesForPropertyDialog();
        }

        private void ShowFont()
        {
            // Shows the font's name and size, for example "Arial 12 pt" for a 12-point Arial font.
            m_FontString.Text = m_FontDialog.Font.Name + " " + m_FontDialog.Font.Size + " pt";
        }

        /// <summary>
        /// The font is chosen only while the text is not sized to the view.
        /// </summary>
        private void m_AutoSizeText_CheckedChanged(object sender, EventArgs e)
        {
            m_FontButton.Enabled = !m_AutoSizeText.Checked;
            SetInfo("AutoSizeText", m_AutoSizeText.Checked);
        }

        private void m_FontButton_Click(object sender, EventArgs e)
        {
            // Any result other than Cancel is taken as accepting the chosen font.
            if (m_FontDialog.ShowDialog() != DialogResult.Cancel)
            {
                ShowFont();
                SetInfo("Font", m_FontDialog.Font);
            }
        }
    }
}
