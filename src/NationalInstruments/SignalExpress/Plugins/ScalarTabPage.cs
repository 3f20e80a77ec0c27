using NationalInstruments.SignalExpress.Shared;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    // This class defines the "implementation" (i.e. a bridge) for each DataView scalar type.
    // Note that we don't do an actual inheritance here (since its a C-like interface bridge for DISetup)
    // but because its easier and more type-safe for DESetup, we do that in C#
    // at a later time, we could refactor this file into separate files instead of all together in one file
    // but given the small size of the implementations, I think it actually tends to keep is easier for maintenance
    // that everything is in the same file.  This is not the normal coding style though c.f. the TSG
    public abstract class ScalarTabPageImpl
    {
        // These functions are common to all types of ScalarTypePageImpl objects
        // they are not in the TabPageCommon object since they are accessed from this object
        protected ScalarTabPageImpl() { }
        /// <summary>
        /// Every concrete impl passes these straight to its own ViewInfo object. Nothing is cached
        /// here, so the ViewInfo is the only place these settings live.
        /// </summary>
        public abstract void SetFont(Font font);
        public abstract Font GetFont();
        public abstract void SetShowSignalName(bool val);
        public abstract bool GetShowSignalName();
        /// <summary>
        /// On every ViewInfo, "signal value" maps to ShowNumericValue.
        /// </summary>
        public abstract void SetShowSignalValue(bool val);
        public abstract bool GetShowSignalValue();
        public abstract string GetHelpHTMLFile();

        // functions specific to types Tank and Slider
        public virtual void SetOrientation(Orientation orientation)
        {
            // Only the slider impl overrides the orientation pair, so for every other type these
            // throw. Callers must reach them only for SlideViewInfo, as ScalarTabPage does.
            throw new System.Exception("The method SetOrientation is not implemented.");
        }
        public virtual Orientation GetOrientation()
        {
            throw new System.Exception("The method GetOrientation is not implemented.");
        }

    }
    /// <summary>
    /// The gauge, meter, tank and thermometer impls are identical except for the ViewInfo type they
    /// cast to.
    /// </summary>
    public class ScalarTabPageImpl_Gauge : ScalarTabPageImpl
    {
        // Note that these various object were converted from the C++ version of DESetup, but their
        // purpose is exactly the same as in the C++ code
        private GaugeViewInfo m_DataViewInfo;
        private string m_HelpHTML;
		
        // ctor
        public ScalarTabPageImpl_Gauge(DataView dataView)
        {
            // ScalarTabPage builds this impl only after an "is GaugeViewInfo" check, so the cast
            // succeeds there. Any other Info gives null, and the first member call then throws
            // NullReferenceException.
            m_DataViewInfo = dataView.Info as GaugeViewInfo;
            m_HelpHTML = "Display_Misc_DB.html";
        }

        public override void SetFont(Font font)
        {
            // set the view info to use what the dialog is passing in
            m_DataViewInfo.Font = font;
        }

        public override Font GetFont()
        {
            return m_DataViewInfo.Font;
        }

        public override void SetShowSignalName(bool val)
        {
            m_DataViewInfo.ShowSignalName = val;
        }

        public override bool GetShowSignalName()
        {
            return m_DataViewInfo.ShowSignalName;
        }

        public override void SetShowSignalValue(bool val)
        {
            m_DataViewInfo.ShowNumericValue = val;
        }

        public override bool GetShowSignalValue()
        {
            return m_DataViewInfo.ShowNumericValue;
        }

        public override string GetHelpHTMLFile()
        {
            return m_HelpHTML;
        }
    }

    public class ScalarTabPageImpl_Meter : ScalarTabPageImpl
    {
        // Note that these various object were converted from the C++ version of DESetup, but their
        // purpose is exactly the same as in the C++ code
        private MeterViewInfo m_DataViewInfo;
        private string m_HelpHTML;

        // ctor
        public ScalarTabPageImpl_Meter(DataView dataView)
        {
            // Same cast rule as the gauge impl: it is built only after a matching is-check.
            m_DataViewInfo = dataView.Info as MeterViewInfo;
            m_HelpHTML = "Display_Misc_DB.html";
        }

        public override void SetFont(Font font)
        {
            // set the view info to use what the dialog is passing in
            m_DataViewInfo.Font = font;
        }

        public override Font GetFont()
        {
            return m_DataViewInfo.Font;
        }

        public override void SetShowSignalName(bool val)
        {
            m_DataViewInfo.ShowSignalName = val;
        }

        public override bool GetShowSignalName()
        {
            return m_DataViewInfo.ShowSignalName;
        }

        public override void SetShowSignalValue(bool val)
        {
            m_DataViewInfo.ShowNumericValue = val;
        }

        public override bool GetShowSignalValue()
        {
            return m_DataViewInfo.ShowNumericValue;
        }

        public override string GetHelpHTMLFile()
        {
            return m_HelpHTML;
        }
    }

    public class ScalarTabPageImpl_Slider : ScalarTabPageImpl
    {
        // Note that these various object were converted from the C++ version of DESetup, but their
        // purpose is exactly the same as in the C++ code
        private SlideViewInfo m_DataViewInfo;
        private string m_HelpHTML;

        // ctor
        public ScalarTabPageImpl_Slider(DataView dataView)
        {
            // Same cast rule as the gauge impl: it is built only after a matching is-check.
            m_DataViewInfo = dataView.Info as SlideViewInfo;
            m_HelpHTML = "Display_Misc_DB.html";
        }

        public override void SetFont(Font font)
        {
            // set the view info to use what the dialog is passing in
            m_DataViewInfo.Font = font;
        }

        public override Font GetFont()
        {
            return m_DataViewInfo.Font;
        }

        public override void SetShowSignalName(bool val)
        {
            m_DataViewInfo.ShowSignalName = val;
        }

        public override bool GetShowSignalName()
        {
            return m_DataViewInfo.ShowSignalName;
        }

        public override void SetShowSignalValue(bool val)
        {
            m_DataViewInfo.ShowNumericValue = val;
        }

        public override bool GetShowSignalValue()
        {
            return m_DataViewInfo.ShowNumericValue;
        }

        public override string GetHelpHTMLFile()
        {
            return m_HelpHTML;
        }

        /// <summary>
        /// These overrides are why the orientation list is shown only when Info is a SlideViewInfo.
        /// </summary>
        public override void SetOrientation(Orientation orientation)
        {
            m_DataViewInfo.Orientation = orientation;
        }
        public override Orientation GetOrientation()
        {
            return m_DataViewInfo.Orientation;
        }
    }

    public class ScalarTabPageImpl_Tank : ScalarTabPageImpl
    {
        // Note that these various object were converted from the C++ version of DESetup, but their
        // purpose is exactly the same as in the C++ code
        private TankViewInfo m_DataViewInfo;
        private string m_HelpHTML;

        // ctor
        public ScalarTabPageImpl_Tank(DataView dataView)
        {
            // Same cast rule as the gauge impl: it is built only after a matching is-check.
            m_DataViewInfo = dataView.Info as TankViewInfo;
            m_HelpHTML = "Display_Misc_DB.html";
        }

        public override void SetFont(Font font)
        {
            // set the view info to use what the dialog is passing in
            m_DataViewInfo.Font = font;
        }

        public override Font GetFont()
        {
            return m_DataViewInfo.Font;
        }

        public override void SetShowSignalName(bool val)
        {
            m_DataViewInfo.ShowSignalName = val;
        }

        public override bool GetShowSignalName()
        {
            return m_DataViewInfo.ShowSignalName;
        }

        public override void SetShowSignalValue(bool val)
        {
            m_DataViewInfo.ShowNumericValue = val;
        }

        public override bool GetShowSignalValue()
        {
            return m_DataViewInfo.ShowNumericValue;
        }

        public override string GetHelpHTMLFile()
        {
            return m_HelpHTML;
        }
    }

    public class ScalarTabPageImpl_Thermometer : ScalarTabPageImpl
    {
        // Note that these various object were converted from the C++ version of DESetup, but their
        // purpose is exactly the same as in the C++ code
        private ThermometerViewInfo m_DataViewInfo;
        private string m_HelpHTML;

        // ctor
        public ScalarTabPageImpl_Thermometer(DataView dataView)
        {
            // Same cast rule as the gauge impl: it is built only after a matching is-check.
            m_DataViewInfo = dataView.Info as ThermometerViewInfo;
            m_HelpHTML = "Display_Misc_DB.html";
        }

        public override void SetFont(Font font)
        {
            // set the view info to use what the dialog is passing in
            m_DataViewInfo.Font = font;
        }

        public override Font GetFont()
        {
            return m_DataViewInfo.Font;
        }

        public override void SetShowSignalName(bool val)
        {
            m_DataViewInfo.ShowSignalName = val;
        }

        public override bool GetShowSignalName()
        {
            return m_DataViewInfo.ShowSignalName;
        }

        public override void SetShowSignalValue(bool val)
        {
            m_DataViewInfo.ShowNumericValue = val;
        }

        public override bool GetShowSignalValue()
        {
            return m_DataViewInfo.ShowNumericValue;
        }

        public override string GetHelpHTMLFile()
        {
            return m_HelpHTML;
        }
    }
    // The user interface for the tab page for the scalar DataViews
    // This is implemented for each DataView, and specifically used inside whatever C++ object
    // created this C# object using the DISetup interfaces. 
    public class ScalarTabPage : TabPageCommon
    {
        // the scalar interface is actually just an impl that belongs to this UI class (i.e a bridge)
        // this can be done cleaner and wasn't explicitly done just because of the tools for form creation
        // but that could change if/when we we add new features to the dataviews and we'd like to refactor
        private ScalarTabPageImpl m_Impl; 

        // ctor
        public ScalarTabPage(DataView dataView)
        {
            // This is the generated code that creates all the UI stuff 
            // associated with the UserContorl
            InitializeComponent();

            //m_HelpHTML will be passed back up through the stack
            m_HelpHTML = "Display_Misc_DB.html";

            // This must be set before SetupTabPage, which reads m_DataView.Info, and before any
            // change can reach SendChangesForPropertyDialog.
            m_DataView = dataView;

            // initialize the (bridging) Impl
            // we do this because we want the user controls to be common
            // but pretty much all of the functionality to be specific to the DataView obj here
            if (dataView.Info is GaugeViewInfo)
            {
                // Only these five Info types are handled; for any other, m_Impl stays null and
                // SetupTabPage fails on its first m_Impl call. The impl must exist before
                // SetupTabPage, because setting the controls there fires the change handlers that
                // call into it.
                m_Impl = new ScalarTabPageImpl_Gauge(dataView);
            }
            else if (dataView.Info is MeterViewInfo)
            {
                m_Impl = new ScalarTabPageImpl_Meter(dataView);
            }
            else if (dataView.Info is TankViewInfo)
            {
                m_Impl = new ScalarTabPageImpl_Tank(dataView);
            }
            else if (dataView.Info is ThermometerViewInfo)
            {
                m_Impl = new ScalarTabPageImpl_Thermometer(dataView);
            }
            else if (dataView.Info is SlideViewInfo)
            {
                m_Impl = new ScalarTabPageImpl_Slider(dataView);
            }

            // part of the Dataview setup...
            SetupTabPage();            
        }

        /// <summary>
        /// Loads the controls from the impl while m_InSetup is true. Assigning Checked and
        /// SelectedIndex here fires the CheckedChanged and SelectedIndexChanged handlers, which
        /// write the same values back into the ViewInfo but send no change event.
        /// </summary>
        private void SetupTabPage()
        {
            // this just ensures that we don't enter an infinite loops
            m_InSetup = true;

            // for nationalization
            this.fontButton.Text = Properties.Resources.IDS_PROPDLG_FONT;
            this.showSignalName.Text = Properties.Resources.IDS_PROPDLG_SHOWSIGNALNAME;
            this.showSignalValue.Text = Properties.Resources.IDS_PROPDLG_SHOWSIGNALVALUE;
            this.orientationLabel.Text = Properties.Resources.IDS_PROPDLG_ORIENTATION;
            this.textFormattingLabel.Text = Properties.Resources.IDS_PROPDLG_TEXTFORMATTING;

            // some items are only specific to particular DataView types
            // so we'll likely get into the impl object, to see what the object is
            if ( m_DataView.Info is SlideViewInfo) // the orientation list box is specific to the slider and tank types, i.e. its not a DataView common property
            {
                // The designer creates these two controls disabled, so they have to be enabled
                // here for the slider.
                this.orientationLabel.Enabled = true;
                this.orientationListBox.Enabled = true;
                // im not sure if we are using this design pattern anywhere else, but theres no good way
                // with the current form design to do this other than replacing concrete data to objects their pase
                // i.e. I could either remove the listbox & lable on the form for the types that don't need this, or I could replace the item with
                // the corresponding items that appropriate (this is how its done in C++)
                // or I could add all the items to the form and just toggle the enabled in the setting code (not doing this either)
                orientationListBox.Items.Add(Properties.Resources.IDS_PROPDLG_ORIENTATION_VERTICAL);
                // The item order is the mapping: index 0 is Vertical and index 1 is Horizontal,
                // matching orientationListBox_SelectedIndexChanged. Change both together.
                orientationListBox.Items.Add(Properties.Resources.IDS_PROPDLG_ORIENTATION_HORIZONTAL);
                // we read the current state of the item
                if (m_Impl.GetOrientation() == Orientation.Vertical)
                {
                    orientationListBox.SelectedIndex = 0;
                }
                else
                {
                    // Any orientation other than Vertical is shown as Horizontal.
                    orientationListBox.SelectedIndex = 1;
                }
            }
            else
            {
                // Hiding the group and its controls keeps the orientation handler, and with it the
                // throwing base SetOrientation, out of reach for the other types.
                this.groupBox2.Hide();
                this.orientationLabel.Hide();
                this.orientationListBox.Hide();
            }

            // Set up all the things that all types of Scalars have (i.e. generic Impls)
            showSignalName.Checked = m_Impl.GetShowSignalName();
            showSignalValue.Checked = m_Impl.GetShowSignalValue();
            // The font dialog opens on the view's current font, so a Cancel in fontButton_Click
            // leaves the shown text still matching the view.
            fontDialog.Font = m_Impl.GetFont();
            // This just presents the data, the font selection UI already exists with the fontDialog control
            // before it was just this long string to represent the font information
            fontString.Text = fontDialog.Font.Name + " " + fontDialog.Font.Size + " pt";
            
            // turn off the bool and send everying through
            m_InSetup = false;

        }
        /// <summary>
        /// This overrides the base, so callers get the impl's help file, not this page's
        /// m_HelpHTML.
        /// </summary>
        public override string GetHTMLHelpFile()
        {
            return m_Impl.GetHelpHTMLFile();
        }

        // the handlers get called when the items are checked (i.e. when the whole page is first setup) so
        // the InitSetup bool is used to avoid infinite loops here

        // Note that many of these call the m_impl, which sometimes has its own virtual functions, but in many cases
        // like in case of the fontButton_Click, by virtue of calling the SetFont through both the function
        // down to the C++ DISetup, we propogate the information


        private void fontButton_Click(object sender, EventArgs e)
        {
            // Any result other than Cancel applies the font; Cancel leaves both the view and the
            // text untouched.
            if  (fontDialog.ShowDialog() != DialogResult.Cancel) // cancel
            {
                // For a font named Arial with Size 8.25 this shows "Arial 8.25 pt". The number
                // follows the current culture's decimal format.
                fontString.Text = fontDialog.Font.Name + " " + fontDialog.Font.Size + " pt";
                // The ViewInfo is updated before the change event is sent, so the dialog is
                // notified only once the ViewInfo holds the new font.
                m_Impl.SetFont(fontDialog.Font);
                SendChangesForPropertyDialog();
            }
            
        }

        private void showSignalName_CheckedChanged(object sender, EventArgs e)
        {
            // the checked state has already been changed
            m_Impl.SetShowSignalName(showSignalName.Checked);
            // Outside setup every toggle is reported at once; during SetupTabPage, m_InSetup
            // suppresses the report.
            SendChangesForPropertyDialog();
        }

        private void showSignalValue_CheckedChanged(object sender, EventArgs e)
        {
            // the checked state has already been changed
            m_Impl.SetShowSignalValue(showSignalValue.Checked);
            SendChangesForPropertyDialog();
        }

        /// <summary>
        /// This also fires from SetupTabPage when SelectedIndex is first set. Index 0 means
        /// Vertical and anything else Horizontal, following the item order added in SetupTabPage.
        /// </summary>
        private void orientationListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // the selected index has already been changed
            // theres only two items, so this is not particularly interesting
            if ((sender as ListControl).SelectedIndex.Equals(0))
            {
                m_Impl.SetOrientation(Orientation.Vertical);
            }
            else
            {
                m_Impl.SetOrientation(Orientation.Horizontal);
            }
            SendChangesForPropertyDialog();
        }

        // All of this code (this is the rest of the file) is generated or automatically written by the
        // IDE (tool for creating winform user-interface - save for some bits of code that I added
        #region Winform Code
        #region Component Designer generated code


        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fontButton = new System.Windows.Forms.Button();
            this.fontString = new System.Windows.Forms.TextBox();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.showSignalName = new System.Windows.Forms.CheckBox();
            this.showSignalValue = new System.Windows.Forms.CheckBox();
            this.orientationLabel = new System.Windows.Forms.Label();
            this.orientationListBox = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textFormattingLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // fontButton
            // 
            this.fontButton.Location = new System.Drawing.Point(20, 37);
            this.fontButton.Name = "fontButton";
            this.fontButton.Size = new System.Drawing.Size(75, 23);
            this.fontButton.TabIndex = 1;
            this.fontButton.Text = "Font";
            this.fontButton.UseVisualStyleBackColor = true;
            this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
            // 
            // fontString
            // 
            this.fontString.BackColor = System.Drawing.SystemColors.Window;
            this.fontString.Enabled = false;
            this.fontString.Location = new System.Drawing.Point(101, 39);
            this.fontString.Name = "fontString";
            this.fontString.Size = new System.Drawing.Size(174, 20);
            this.fontString.TabIndex = 3;
            // 
            // showSignalName
            // 
            this.showSignalName.AutoSize = true;
            this.showSignalName.Location = new System.Drawing.Point(20, 76);
            this.showSignalName.Name = "showSignalName";
            this.showSignalName.Size = new System.Drawing.Size(122, 17);
            this.showSignalName.TabIndex = 5;
            this.showSignalName.Text = "Show Signal Name?";
            this.showSignalName.UseVisualStyleBackColor = true;
            this.showSignalName.CheckedChanged += new System.EventHandler(this.showSignalName_CheckedChanged);
            // 
            // showSignalValue
            // 
            this.showSignalValue.AutoSize = true;
            this.showSignalValue.Location = new System.Drawing.Point(20, 99);
            this.showSignalValue.Name = "showSignalValue";
            this.showSignalValue.Size = new System.Drawing.Size(121, 17);
            this.showSignalValue.TabIndex = 6;
            this.showSignalValue.Text = "Show Signal Value?";
            this.showSignalValue.UseVisualStyleBackColor = true;
            this.showSignalValue.CheckedChanged += new System.EventHandler(this.showSignalValue_CheckedChanged);
            // 
            // orientationLabel
            // 
            this.orientationLabel.AutoSize = true;
            this.orientationLabel.Enabled = false;
            this.orientationLabel.Location = new System.Drawing.Point(17, 0);
            this.orientationLabel.Name = "orientationLabel";
            this.orientationLabel.Size = new System.Drawing.Size(58, 13);
            this.orientationLabel.TabIndex = 8;
            this.orientationLabel.Text = "Orientation";
            // 
            // orientationListBox
            // 
            this.orientationListBox.Enabled = false;
            this.orientationListBox.FormattingEnabled = true;
            this.orientationListBox.Location = new System.Drawing.Point(20, 43);
            this.orientationListBox.Name = "orientationListBox";
            this.orientationListBox.Size = new System.Drawing.Size(101, 30);
            this.orientationListBox.TabIndex = 7;
            this.orientationListBox.SelectedIndexChanged += new System.EventHandler(this.orientationListBox_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textFormattingLabel);
            this.groupBox1.Controls.Add(this.showSignalValue);
            this.groupBox1.Controls.Add(this.showSignalName);
            this.groupBox1.Controls.Add(this.fontString);
            this.groupBox1.Controls.Add(this.fontButton);
            this.groupBox1.Location = new System.Drawing.Point(16, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 167);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // textFormattingLabel
            // 
            this.textFormattingLabel.AutoSize = true;
            this.textFormattingLabel.Location = new System.Drawing.Point(17, 0);
            this.textFormattingLabel.Name = "textFormattingLabel";
            this.textFormattingLabel.Size = new System.Drawing.Size(80, 13);
            this.textFormattingLabel.TabIndex = 11;
            this.textFormattingLabel.Text = "Text Formatting";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.orientationLabel);
            this.groupBox2.Controls.Add(this.orientationListBox);
            this.groupBox2.Location = new System.Drawing.Point(16, 211);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 122);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            // 
            // ScalarTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ScalarTabPage";
            this.Size = new System.Drawing.Size(456, 347);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button fontButton;
        private System.Windows.Forms.TextBox fontString;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.CheckBox showSignalName;
        private System.Windows.Forms.CheckBox showSignalValue;
        private System.Windows.Forms.Label orientationLabel;
        private System.Windows.Forms.ListBox orientationListBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label textFormattingLabel;
        #endregion
        #endregion Winform code
    }
}
