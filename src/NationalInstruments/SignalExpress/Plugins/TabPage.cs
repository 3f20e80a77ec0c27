using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Shared state for the property-dialog pages. Each constructor sets m_DataView and m_HelpHTML,
    /// and each SetupTabPage surrounds its control loading with m_InSetup.
    /// </summary>
    public class TabPageCommon : UserControl
    {
        // This is just the TabPageCommon for a (slightly) more sophisticated notion of what "common" means, but currently its the same (i.e. not common)
        // for the two objects we have here

        // all the tab pages have a dataview
        protected DataView m_DataView;
        // this is a local thing to stop infinite loops when we click buttons or otherwise change UI elements that have
        // event handlers that we actually register
        protected bool m_InSetup;
        /// <summary>
        /// GetHTMLHelpFile returns this for any page whose constructor leaves it unset.
        /// </summary>
        protected string m_HelpHTML = "not implemented";

        public virtual string GetHTMLHelpFile()
        {
            // not implemented -- this happens to be the only function that theses things have in common
            return m_HelpHTML;
        }

        /// <summary>
        /// Change events are dropped while m_InSetup is true, so loading controls from the view
        /// does not report the view's own values back as edits. m_DataView must be set before the
        /// first call.
        /// </summary>
        protected virtual void SendChangesForPropertyDialog()
        {
            // if we are not in the setup phase, then actually send the changes
            if(!m_InSetup)
            {
                m_DataView.Observer.SendChangesEventForPropertyDialog();
            }
        }
    }


    // there's two examples here -- I've designed these two to be very different (in case thats how we want to proceed) because
    // it seemed much easier (and certainly faster) but in point of fact, this design/pattern/thing is pretty screwed up,
    // i.e. its convoluted, & unclear, and doesn't obviously make sense so its probably not what we actually want to do.
    public class TitleTabPage : TabPageCommon
    {
    
        // this class doesn't use an Impl
        private DataViewInfo m_DataViewInfo;

        // This is just the designer-generated UI stuff -- with some additions
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox displayTitle;
        private System.Windows.Forms.TextBox dataViewTitle;
        private System.Windows.Forms.Label displayTitleLabel;
        private System.Windows.Forms.Label dataViewTitleLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        // ctor
        public TitleTabPage(DataView dataView)
        {
            InitializeComponent();  // this is generated

            // rather than making this virtual and doing some serialization junk
            // we create a member/variable (which can be accessed whenever the control is needed
            // if we make an UI structure for each dataview, this would probably 
            // change to a virtual function and the extracted value would be updated when
            // necessary
            m_HelpHTML = "Display_Title_DB.html";

            m_DataView = dataView;

            // Info is required because the page reads and writes the titles on it directly. A null
            // Info throws here rather than later in SetupTabPage.
            if (dataView.Info != null)
            {
                m_DataViewInfo = dataView.Info;
            }
            else
            {
                throw new System.Exception("TitleTabPage dataView.Info is invalid");
            }

            // part of the Dataview setup...
            SetupTabPage();
        }

        /// <summary>
        /// Setting Text here raises no LostFocus, so loading the titles never writes them back or
        /// reports a change.
        /// </summary>
        private void SetupTabPage()
        {
            // this just ensures that we don't enter an infinite loops
            m_InSetup = true;

            // for nationalization
            this.displayTitleLabel.Text = Properties.Resources.IDS_PROPDLG_DISPTITLE;
            this.dataViewTitleLabel.Text = Properties.Resources.IDS_PROPDLG_DATAVIEWTITLE;

            // set up all the things that all types of Scalars have
            displayTitle.Text = m_DataViewInfo.DisplayTitle;
            dataViewTitle.Text = m_DataViewInfo.DataViewTitle;
            // turn off the bool and send everying through
            m_InSetup = false;            

        }

        /// <summary>
        /// This runs on every focus loss, even when the text is unchanged, so each exit from the
        /// box writes the title and sends a change event.
        /// </summary>
        private void displayTitle_LostFocus(object sender, EventArgs e)
        {
            m_DataViewInfo.DisplayTitle = displayTitle.Text;
            SendChangesForPropertyDialog();
        }

        /// <summary>
        /// Same rule as displayTitle: every focus loss writes the title and reports a change.
        /// </summary>
        private void dataViewTitle_LostFocus(object sender, EventArgs e)
        {
            m_DataViewInfo.DataViewTitle = dataViewTitle.Text;
            SendChangesForPropertyDialog();
        }


        // All of this code (this is the rest of the file) is generated or automatically written by the
        // IDE (tool for creating winform user-interface - save for some bits of code that I added
        #region WinForm Code
        #region Component Designer generated code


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
            this.displayTitle = new System.Windows.Forms.TextBox();
            this.dataViewTitle = new System.Windows.Forms.TextBox();
            this.displayTitleLabel = new System.Windows.Forms.Label();
            this.dataViewTitleLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // displayTitle
            // 
            this.displayTitle.Location = new System.Drawing.Point(20, 37);
            this.displayTitle.Name = "displayTitle";
            this.displayTitle.Size = new System.Drawing.Size(247, 20);
            this.displayTitle.TabIndex = 0;
            this.displayTitle.LostFocus += new System.EventHandler(this.displayTitle_LostFocus);
            // 
            // dataViewTitle
            // 
            this.dataViewTitle.Location = new System.Drawing.Point(15, 38);
            this.dataViewTitle.Name = "dataViewTitle";
            this.dataViewTitle.Size = new System.Drawing.Size(247, 20);
            this.dataViewTitle.TabIndex = 0;
            this.dataViewTitle.LostFocus += new System.EventHandler(this.dataViewTitle_LostFocus);
            // 
            // displayTitleLabel
            // 
            this.displayTitleLabel.AutoSize = true;
            this.displayTitleLabel.Location = new System.Drawing.Point(17, 20);
            this.displayTitleLabel.Name = "displayTitleLabel";
            this.displayTitleLabel.Size = new System.Drawing.Size(64, 13);
            this.displayTitleLabel.TabIndex = 1;
            this.displayTitleLabel.Text = "Display Title";
            // 
            // dataViewTitleLabel
            // 
            this.dataViewTitleLabel.AutoSize = true;
            this.dataViewTitleLabel.Location = new System.Drawing.Point(12, 21);
            this.dataViewTitleLabel.Name = "dataViewTitleLabel";
            this.dataViewTitleLabel.Size = new System.Drawing.Size(79, 13);
            this.dataViewTitleLabel.TabIndex = 1;
            this.dataViewTitleLabel.Text = "Data View Title";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.displayTitleLabel);
            this.groupBox1.Controls.Add(this.displayTitle);
            this.groupBox1.Location = new System.Drawing.Point(16, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 167);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dataViewTitleLabel);
            this.groupBox2.Controls.Add(this.dataViewTitle);
            this.groupBox2.Location = new System.Drawing.Point(16, 207);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 112);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // TitleTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "TitleTabPage";
            this.Size = new System.Drawing.Size(456, 347);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #endregion WinForm code

    }


    // For this one, because it operates on something (selection list) that needs to be serialized
    // to a position value rather than a string, the list needs to be represented as a different object
    // and when the GetMethods finally get called from code that tries to save to disk, the list is then converted from a list
    // of strings (the way we work with them in C# UI) to an associated list of positions. This needs to happen because things
    // like using the actual signal name in the list wouldn't work if we (for example) loaded up old configurations (where the displayed,
    // UI designed names may have changed and may not map to the program name
    public class SignalOrderTabPage : TabPageCommon
    {
 
        /// <summary>
        /// This is the Info's signal list. Moves reorder it, UpdateLayout assigns it back to
        /// Info.Signals.List, and the list box is always rebuilt from it, so a list index and a
        /// list box index name the same signal.
        /// </summary>
        private List<mxwData> m_SignalList;
        /// <summary>
        /// True when there are fewer than two signals. It stops signalsListBox_SelectedIndexChanged
        /// from changing the buttons; otherwise a single item at index 0 would enable Move Backward
        /// and Move to Back.
        /// </summary>
        private bool m_Locked;  // disables a list when it doesn't make sense to move (i.e. no signals)

        #region WinForm designer Generated UI Code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox signalsListBox;
        private System.Windows.Forms.Label listBoxLabel;
        private System.Windows.Forms.Button moveForwardButton;
        private System.Windows.Forms.Button moveBackwardButton;
        private System.Windows.Forms.Button moveToFrontButton;
        private System.Windows.Forms.Button moveToBackButton;
        #endregion

        // ctor
        public SignalOrderTabPage(DataView dataView)
        {
            InitializeComponent();

            m_HelpHTML = "Display_SignalOrder_DB.html";

            m_DataView = dataView;

            // the underlying list is modifiable in-place
            m_SignalList = dataView.Info.Signals.List;

            // setup the page
            SetupTabPage();
        }

        private void SetupTabPage()
        {
            // this just ensures that we don't enter an infinite loops
            m_InSetup = true;

            this.listBoxLabel.Text = Properties.Resources.IDS_PROPDLG_SIGNALSLABEL;
            this.moveForwardButton.Text = Properties.Resources.IDS_PROPDLG_MOVEFORWARD;
            this.moveBackwardButton.Text = Properties.Resources.IDS_PROPDLG_MOVEBACKWARD;
            this.moveToFrontButton.Text = Properties.Resources.IDS_PROPDLG_MOVETOFRONT;
            this.moveToBackButton.Text = Properties.Resources.IDS_PROPDLG_MOVETOBACK;

            // setup the signal list 
            // from the original C++ code:
            // items that come out here are e.g. "gr/dis10 sin_2" so need to handle cases where these come our differently
            foreach (mxwData data in m_SignalList)
            {
                // Each entry shows GetName(0) of its signal, and UpdateLayout builds the entries
                // the same way.
                string text = data.GetName(0);
                // add the item -- I didn't have to send mxwData, it could be any datatype including nothing, but its kind of a convenient handle for the future
                signalsListBox.Items.Add(text);
            }

            // disable all the buttons if less than two signals are in the list
            if (signalsListBox.Items.Count == 0 || signalsListBox.Items.Count == 1)
            {
                // With zero or one signal there is nothing to move, so all four buttons stay
                // disabled.
                moveForwardButton.Enabled = false;
                moveBackwardButton.Enabled = false;
                moveToFrontButton.Enabled = false;
                moveToBackButton.Enabled = false;
                m_Locked = true;
            }

            // always sets the selection to the first space of the list whenever a sing;e
            // item is in the list
            if (signalsListBox.Items.Count >= 1)
            {
                // Selecting the first item fires signalsListBox_SelectedIndexChanged, which is not
                // gated by m_InSetup. That sets the initial button states, with Forward and Front
                // disabled at the top.
                signalsListBox.SelectedIndex=0;
            }

            // turn off setup
            m_InSetup = false;
        }

        // unlike the other pages, where an action tends to mean that something happens in the UI with immediate effect
        // this tab page is designed to do operations inside the list and then have the button call functions (which is kind of unintuitive
        // but seems to be what is required here
        private void moveForwardButton_Click(object sender, EventArgs e)
        {
            // get the index of the selected signal
            int currentIndex = signalsListBox.SelectedIndex;
            // insert item here
            m_SignalList.Reverse(currentIndex-1, 2);
            // Reversing two items swaps the selection with its predecessor. For A,B,C with C
            // selected, Reverse(1, 2) gives A,C,B and selects index 1. The button is disabled at
            // index 0, which keeps the start index at 0 or above.
            UpdateLayout(currentIndex-1);
        }

        /// <summary>
        /// This swaps the selection with its successor. For A,B,C with A selected, Reverse(0, 2)
        /// gives B,A,C and selects index 1. The button is disabled on the last item, so the
        /// two-item range always fits.
        /// </summary>
        private void moveBackwardButton_Click(object sender, EventArgs e)
        {
            // get the index of the selected signal
            int currentIndex = signalsListBox.SelectedIndex;
            // insert item here
            m_SignalList.Reverse(currentIndex, 2);
            UpdateLayout(currentIndex+1);
        }

        /// <summary>
        /// For A,B,C,D with C selected, the list becomes C,A,B,D and index 0 is selected.
        /// </summary>
        private void moveToFrontButton_Click(object sender, EventArgs e)
        {
            // get the index of the selected signal
            int currentIndex = signalsListBox.SelectedIndex;
            // save it
            mxwData tempObj = m_SignalList[currentIndex];
            m_SignalList.RemoveAt(currentIndex);
            m_SignalList.Insert(0,tempObj);
            UpdateLayout(0);
        }

        /// <summary>
        /// For A,B,C,D with B selected, the list becomes A,C,D,B. The list box still holds the old
        /// four entries at this point, so Items.Count - 1 is the new last index, 3.
        /// </summary>
        private void moveToBackButton_Click(object sender, EventArgs e)
        {
            // get the index of the selected signal
            int currentIndex = signalsListBox.SelectedIndex;
            // save it
            mxwData tempObj = m_SignalList[currentIndex];
            m_SignalList.RemoveAt(currentIndex);
            // add to back
            m_SignalList.Add(tempObj);
            // passing in items.count - 1 allows the UpdateLayout to select
            // the list box index at the end of the list.
            UpdateLayout(signalsListBox.Items.Count-1);
        }


        // the list of signals is refreshed and updated (so that the key member, m_SignalList, is sent back up
        // and set in the DataView awaiting more UI calls or final save)
        private void UpdateLayout(int index)
        {
            // save the list back to the DataTag
            m_DataView.Info.Signals.List = m_SignalList;
            // clear the list
            signalsListBox.Items.Clear();
            // now add the items back to the list
            foreach (mxwData data in m_SignalList)
            {
                // The entries are rebuilt in m_SignalList order. Setting SelectedIndex afterwards
                // fires signalsListBox_SelectedIndexChanged, which refreshes the buttons for the
                // moved item's new position.
                string text = data.GetName(0);
                // add the item -- I didn't have to send mxwData, it could be any datatype including nothing, but its kind of a convenient handle for the future
                signalsListBox.Items.Add(text);
            }
            // set the selected index back to what it was
            signalsListBox.SelectedIndex = index;
            // get things moving back up in the interface
            SendChangesForPropertyDialog();
            
        }

        // This just controls the enabled/disabled property of the buttons depending on where the current item is in the list
        private void signalsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With fewer than two signals, the buttons keep the disabled state SetupTabPage gave
            // them.
            if (!m_Locked)
            {
                // top of the list
                if (signalsListBox.SelectedIndex == 0)
                {
                    // Nothing can move further forward from the top. A middle index enables all
                    // four buttons.
                    moveForwardButton.Enabled = false;
                    moveBackwardButton.Enabled = true;
                    moveToFrontButton.Enabled = false;
                    moveToBackButton.Enabled = true;

                }
                else if (signalsListBox.SelectedIndex == signalsListBox.Items.Count - 1)// last
                {
                    moveForwardButton.Enabled = true;
                    moveBackwardButton.Enabled = false;
                    moveToFrontButton.Enabled = true;
                    moveToBackButton.Enabled = false;
                }
                else // somewhere in the middle
                {
                    moveForwardButton.Enabled = true;
                    moveBackwardButton.Enabled = true;
                    moveToFrontButton.Enabled = true;
                    moveToBackButton.Enabled = true;
                }
            }
        }

        #region WinForm Designer Generated Code

        #region Component Designer generated code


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
            this.signalsListBox = new System.Windows.Forms.ListBox();
            this.listBoxLabel = new System.Windows.Forms.Label();
            this.moveForwardButton = new System.Windows.Forms.Button();
            this.moveBackwardButton = new System.Windows.Forms.Button();
            this.moveToFrontButton = new System.Windows.Forms.Button();
            this.moveToBackButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // signalsListBox
            // 
            this.signalsListBox.FormattingEnabled = true;
            this.signalsListBox.Location = new System.Drawing.Point(15, 43);
            this.signalsListBox.Name = "signalsListBox";
            this.signalsListBox.ScrollAlwaysVisible = true;
            this.signalsListBox.Size = new System.Drawing.Size(283, 264);
            this.signalsListBox.TabIndex = 0;
            this.signalsListBox.SelectedIndexChanged += new System.EventHandler(this.signalsListBox_SelectedIndexChanged);
            // 
            // listBoxLabel
            // 
            this.listBoxLabel.AutoSize = true;
            this.listBoxLabel.Location = new System.Drawing.Point(12, 24);
            this.listBoxLabel.Name = "listBoxLabel";
            this.listBoxLabel.Size = new System.Drawing.Size(41, 13);
            this.listBoxLabel.TabIndex = 1;
            this.listBoxLabel.Text = "Signals";
            // 
            // moveForwardButton
            // 
            this.moveForwardButton.Location = new System.Drawing.Point(304, 43);
            this.moveForwardButton.Name = "moveForwardButton";
            this.moveForwardButton.Size = new System.Drawing.Size(138, 27);
            this.moveForwardButton.TabIndex = 2;
            this.moveForwardButton.Text = "Move Forward";
            this.moveForwardButton.UseVisualStyleBackColor = true;
            this.moveForwardButton.Click += new System.EventHandler(this.moveForwardButton_Click);
            // 
            // moveBackwardButton
            // 
            this.moveBackwardButton.Location = new System.Drawing.Point(304, 76);
            this.moveBackwardButton.Name = "moveBackwardButton";
            this.moveBackwardButton.Size = new System.Drawing.Size(138, 27);
            this.moveBackwardButton.TabIndex = 2;
            this.moveBackwardButton.Text = "Move Backward";
            this.moveBackwardButton.UseVisualStyleBackColor = true;
            this.moveBackwardButton.Click += new System.EventHandler(this.moveBackwardButton_Click);
            // 
            // moveToFrontButton
            // 
            this.moveToFrontButton.Location = new System.Drawing.Point(304, 131);
            this.moveToFrontButton.Name = "moveToFrontButton";
            this.moveToFrontButton.Size = new System.Drawing.Size(138, 27);
            this.moveToFrontButton.TabIndex = 2;
            this.moveToFrontButton.Text = "Move to Front";
            this.moveToFrontButton.UseVisualStyleBackColor = true;
            this.moveToFrontButton.Click += new System.EventHandler(this.moveToFrontButton_Click);
            // 
            // moveToBackButton
            // 
            this.moveToBackButton.Location = new System.Drawing.Point(304, 164);
            this.moveToBackButton.Name = "moveToBackButton";
            this.moveToBackButton.Size = new System.Drawing.Size(138, 27);
            this.moveToBackButton.TabIndex = 2;
            this.moveToBackButton.Text = "Move to Back";
            this.moveToBackButton.UseVisualStyleBackColor = true;
            this.moveToBackButton.Click += new System.EventHandler(this.moveToBackButton_Click);
            // 
            // SignalOrderTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.moveToBackButton);
            this.Controls.Add(this.moveToFrontButton);
            this.Controls.Add(this.moveBackwardButton);
            this.Controls.Add(this.moveForwardButton);
            this.Controls.Add(this.listBoxLabel);
            this.Controls.Add(this.signalsListBox);
            this.Name = "SignalOrderTabPage";
            this.Size = new System.Drawing.Size(456, 347);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
        #endregion
    }
}
