/*
 * Builds the properties dialog for a data view: a tab control whose pages are chosen from the type
 * of the view's Info, each page holding one editor control for that view. A Title tab always comes
 * first and a Signal Order tab always last, with type-specific tabs in between. The Help button
 * asks the visible page's editor for its topic and opens it in the compiled help file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress;
using NationalInstruments.SignalExpress.Plugins.Properties;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class PropertyDlg : Form
    {
        /// <summary>
        /// Hidden form used as the owner window when help is shown; it lives as long as the dialog.
        /// </summary>
        Form m_HelpForm;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TabControl propertyTabControl;

        public PropertyDlg(DataView dataView)
        {
            InitializeComponent();

            SetupDialog(dataView);

            // CreateControl makes sure the window handle exists before Help.ShowHelp uses the
            // form.
            m_HelpForm = new Form();  // Create a dummy window for the Help to hang off of.
            m_HelpForm.CreateControl();
        }

        /// <summary>
        /// Views that match none of the branches below get only the Title and Signal Order tabs.
        /// </summary>
        private void SetupDialog(DataView dataView)
        {
            // Immutables
            this.Text = Resources.IDS_PROPDLG_TITLE;
            okButton.Text = Resources.IDS_OK;
            helpButton.Text = Resources.IDS_HELP;
            // With no control box, the dialog closes through the OK button. The numeric format
            // page pushes each edit as it is made, so OK only has to close.
            ControlBox = false;

            // title tab
            System.Windows.Forms.TabPage titleTabPage = new System.Windows.Forms.TabPage(Resources.IDS_PROPDLG_TITLETAB);
            titleTabPage.BackColor = SystemColors.Control;
            titleTabPage.Controls.Add(new TitleTabPage(dataView));
            propertyTabControl.TabPages.Add(titleTabPage);

            // Slide, tank, thermometer, meter and gauge views share a numeric format tab plus a
            // misc ScalarTabPage. NumericFormatTabPage's constructor throws unless the Info is a
            // NumericViewInfo, LargeDisplayInfo or TableViewInfo.
            if (dataView.Info is SlideViewInfo ||
                dataView.Info is TankViewInfo ||
                dataView.Info is ThermometerViewInfo ||
                dataView.Info is MeterViewInfo ||
                dataView.Info is GaugeViewInfo)
            {
                System.Windows.Forms.TabPage numericFormatPage = new System.Windows.Forms.TabPage(Resources.IDS_PROPDLG_NUMERICFORMATTAB);
                numericFormatPage.BackColor = SystemColors.Control;
                numericFormatPage.Controls.Add(new NumericFormatTabPage(dataView));
                propertyTabControl.TabPages.Add(numericFormatPage);

                // The titleTabPage variable is reused for each later tab; the Title tab is already
                // in the collection, so reassigning the variable loses nothing.
                titleTabPage = new System.Windows.Forms.TabPage(Resources.IDS_PROPDLG_MISCTAB);
                titleTabPage.BackColor = SystemColors.Control;
                titleTabPage.Controls.Add(new ScalarTabPage(dataView));
                propertyTabControl.TabPages.Add(titleTabPage);
            }
            else if (dataView.Info is TableViewInfo)
            {
                System.Windows.Forms.TabPage numericFormatPage = new System.Windows.Forms.TabPage(Resources.IDS_PROPDLG_NUMERICFORMATTAB);
                numericFormatPage.BackColor = SystemColors.Control;
                numericFormatPage.Controls.Add(new NumericFormatTabPage(dataView));
                propertyTabControl.TabPages.Add(numericFormatPage);
            }
            else if (dataView.Info is LargeDisplayInfo)
            {
                System.Windows.Forms.TabPage numericFormatPage = new System.Windows.Forms.TabPage(Resources.IDS_PROPDLG_NUMERICFORMATTAB);
                numericFormatPage.BackColor = SystemColors.Control;
                numericFormatPage.Controls.Add(new NumericFormatTabPage(dataView));
                propertyTabControl.TabPages.Add(numericFormatPage);

                titleTabPage = new System.Windows.Forms.TabPage(Resources.IDS_PROPDLG_MISCTAB);
                titleTabPage.BackColor = SystemColors.Control;
                titleTabPage.Controls.Add(new LargeDisplayTabPage(dataView));
                propertyTabControl.TabPages.Add(titleTabPage);
            }
            else if (dataView.Info is LEDInfo)
            {
                // LED views get only a misc tab and no numeric format tab.
                titleTabPage = new System.Windows.Forms.TabPage(Resources.IDS_PROPDLG_MISCTAB);
                titleTabPage.BackColor = SystemColors.Control;
                titleTabPage.Controls.Add(new LEDTabPage(dataView));
                propertyTabControl.TabPages.Add(titleTabPage);
            }

            titleTabPage = new System.Windows.Forms.TabPage(Resources.IDS_PROPDLG_SIGNALORDERTAB);
            titleTabPage.BackColor = SystemColors.Control;
            titleTabPage.Controls.Add(new SignalOrderTabPage(dataView));
            propertyTabControl.TabPages.Add(titleTabPage);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            // Takes the help topic from the first control on the selected tab. This relies on
            // every tab built in SetupDialog holding its editor, a TabPageCommon, as that first
            // control.
            string helpURL = (this.propertyTabControl.TabPages[this.propertyTabControl.SelectedIndex].Controls[0] as TabPageCommon).GetHTMLHelpFile();
            string helpFile = Helpers.HelpDir + Helpers.AppendLang(@"\expresswb") + ".chm";
            // HelpNavigator.Topic opens the given topic inside the .chm file, with the hidden form
            // as owner instead of this dialog.
            Help.ShowHelp(m_HelpForm, helpFile, HelpNavigator.Topic, helpURL);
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
            this.helpButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.propertyTabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // helpButton
            // 
            this.helpButton.Location = new System.Drawing.Point(381, 385);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(85, 22);
            this.helpButton.TabIndex = 1;
            this.helpButton.Text = "Help";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(285, 385);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 22);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // propertyTabControl
            // 
            this.propertyTabControl.Location = new System.Drawing.Point(3, 3);
            this.propertyTabControl.Name = "propertyTabControl";
            this.propertyTabControl.SelectedIndex = 0;
            this.propertyTabControl.Size = new System.Drawing.Size(464, 373);
            this.propertyTabControl.TabIndex = 2;
            // 
            // PropertyDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 413);
            this.Controls.Add(this.propertyTabControl);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.helpButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PropertyDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Display Properties";
            this.ResumeLayout(false);
        }
    }
}
