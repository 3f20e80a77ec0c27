/*
 * User control for editing a list of network shared variable paths and a sample period. Paths
 * typed into the combo box (Enter or Add) or picked in the network variable browser all go through
 * doAdd, which skips empty and duplicate paths and keeps the combo box as a most-recent-first
 * history. Delete or Remove drops the selected paths. The sample period box is filtered keystroke
 * by keystroke, repaired in validateView, and compared against m_OldUpdateRateValue, so ApplyEvent
 * fires only on a real change. Adding, removing or renaming a path also raises ApplyEvent, and
 * hovering a wired control raises MouseEnterEvent with that control's Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class mxwSharedVariableView : UserControl
    {
        public mxwSharedVariableView()
        {
            // Initialize .Net Compact Suite Project Helper Dlls
            // Due to manifest generation bug, all Dlls must be read into memory directly
            DotNetCSHelpers.Initialize();

            InitializeComponent();
            m_UpdateRateTextbox.Text = "0";
            // The baseline matches the shown text, so no ApplyEvent fires until the value actually
            // changes.
            m_OldUpdateRateValue = "0";
            m_OldNetworkPath = "";

            // Localized labels overwrite the designer's English text.
            SetLocalizedText();

            // Automation support
            m_OpenNetworkBrowserButton.Name = "Browse";
            m_AddButton.Name = "Add";
            m_LocationComboBox.Name = "Network path";
            // These Names are also what Ctrl_MouseEnter passes to MouseEnterEvent; the label and
            // the text box share one name, so both report the same string.
            m_RefreshRateLabel.Name = "Sample period (s)";
            m_UpdateRateTextbox.Name = "Sample period (s)";
            m_VariablesListView.Name = "Network Paths";
            m_PathGroupBox.Name = "Network Paths";
            m_RemoveButton.Name = "Remove path";
            m_LocationComboBox.TextChanged += new EventHandler(m_LocationComboBox_TextChanged);

            // Mouse-Enter for controls
            m_RemoveButton.MouseEnter += new System.EventHandler(Ctrl_MouseEnter);
            m_AddButton.MouseEnter += new System.EventHandler(Ctrl_MouseEnter);
            m_LocationComboBox.MouseEnter += new System.EventHandler(Ctrl_MouseEnter);
            m_VariablesListView.MouseEnter += new System.EventHandler(Ctrl_MouseEnter);
            m_OpenNetworkBrowserButton.MouseEnter += new System.EventHandler(Ctrl_MouseEnter);
            m_UpdateRateTextbox.MouseEnter += new System.EventHandler(Ctrl_MouseEnter);
            m_RefreshRateLabel.MouseEnter += new System.EventHandler(Ctrl_MouseEnter);
            m_UpdateRateTextbox.LostFocus += new System.EventHandler(m_UpdateRateTextbox_LostFocus);

            // Only direct children get this handler; the two labels sit inside group boxes, so
            // they are wired separately below.
            foreach (Control ctrl in Controls)
            {
                ctrl.Click += new System.EventHandler(OnClick);
            }
            m_LocationLabel.Click += new System.EventHandler(OnClick);
            m_RefreshRateLabel.Click += new System.EventHandler(OnClick);
            Click += new System.EventHandler(OnClick);
        }


        public double RefreshRate
        {
            get
            {
                // Empty text is written back as "0" and reads as 0; any other text goes straight
                // to Double.Parse, which throws on text that does not parse.
                if (m_UpdateRateTextbox.Text.Equals(""))
                {
                    m_UpdateRateTextbox.Text = "0";
                    return 0;
                }
                return Double.Parse(m_UpdateRateTextbox.Text);
            }
            set
            {
                m_UpdateRateTextbox.Text = value.ToString();
                // Setting the value also moves the baseline, so a programmatic set does not
                // trigger ApplyEvent at the next validation.
                m_OldUpdateRateValue = m_UpdateRateTextbox.Text;
            }
        }

        /// <summary>
        /// Get builds a new list from the list view texts in display order; set replaces both the
        /// list view and the combo box history.
        /// </summary>
        public List<string> NetworkPathList
        {
            get
            {
                return GetStringListFromListView();
            }
            set
            {
                SetListViewFromStringList(value);
            }
        }



        //*************************** Public Event Handling Variables and Functions ********************************//

        public delegate void MouseEnterEventHandler(object sender, string s);

        public event MouseEnterEventHandler MouseEnterEvent;

        public event System.EventHandler ApplyEvent;


        public void validateView()
        {
            // Repairs the text before comparing: empty becomes "0", an out-of-range number becomes
            // Double.MaxValue in round-trip format, and anything else that does not parse becomes
            // "0".
            if (m_UpdateRateTextbox.Text.Equals(""))
            {
                m_UpdateRateTextbox.Text = "0";
            }
            try
            {
                Double.Parse(m_UpdateRateTextbox.Text);
            }
            catch (OverflowException)
            {
                m_UpdateRateTextbox.Text = Double.MaxValue.ToString("R");
            }
            catch (FormatException)
            {
                m_UpdateRateTextbox.Text = "0";
            }
            // ApplyEvent fires only when the repaired text differs from the last applied text; the
            // baseline then updates so the same value is not applied twice.
            if (ApplyEvent != null && !m_UpdateRateTextbox.Text.Equals(m_OldUpdateRateValue))
                ApplyEvent(this, EventArgs.Empty);
            m_OldUpdateRateValue = m_UpdateRateTextbox.Text;
        }


        /// <summary>
        /// Validation runs before the base call, so LostFocus listeners see the repaired value.
        /// </summary>
        protected override void OnLostFocus(System.EventArgs e)
        {
            validateView();
            base.OnLostFocus(e);
        }


        //****************************** Miscellaneous Helpers *****************************************************//

        private void SetLocalizedText()
        {
            m_LocationLabel.Text = Properties.Resources.IDS_NETWORK_PATH;
            m_SharedVariableGroupBox.Text = Properties.Resources.IDS_SHARED_VAR_GROUPBOX;
            m_AddButton.Text = Properties.Resources.IDS_ADD;
            m_RefreshRateLabel.Text = Properties.Resources.IDS_UPDATE_RATE;
            m_StepConfigGroupBox.Text = Properties.Resources.IDS_STEP_CONFIG;
            m_PathColumn.Text = Properties.Resources.IDS_NETWORK_PATH;
            m_PathGroupBox.Text = Properties.Resources.IDS_NETWORK_PATHS;
            m_RemoveButton.Text = Properties.Resources.IDS_REMOVE_PATH;
            m_OpenNetworkBrowserButton.Text = Properties.Resources.IDS_BROWSE;
        }


        private List<string> GetStringListFromListView()
        {
            List<string> theList = new List<string>();
            foreach (ListViewItem item in m_VariablesListView.Items)
            {
                theList.Add(item.Text);
            }
            return theList;
        }

        private void SetListViewFromStringList(List<string> theList)
        {
            m_VariablesListView.Items.Clear();
            m_LocationComboBox.Items.Clear();
            foreach (string listItem in theList)
            {
                // Each path serves as both key and text, which doAdd's duplicate check relies on.
                m_VariablesListView.Items.Add(listItem, listItem, "");
                m_LocationComboBox.Items.Add(listItem);
            }
        }

        private void openNetworkBrowserButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Remember the last path, a bug in the NV Browser (315998) prevents this.
                String prevPath = m_NetworkVariableBrowserDialog.SelectedLocation;
                // MultipleSelect and the saved location are set again after Reset, so both
                // assignments must stay after that call.
                m_NetworkVariableBrowserDialog.Reset();
                m_NetworkVariableBrowserDialog.MultipleSelect = true;
                m_NetworkVariableBrowserDialog.SelectedLocation = prevPath;
                DialogResult result = m_NetworkVariableBrowserDialog.ShowDialog();

                // Process the results after the dialog is closed.
                if (result == DialogResult.OK)
                    foreach (string path in m_NetworkVariableBrowserDialog.SelectedLocations)
                        doAdd(path);
            }
            catch (NationalInstruments.NetworkVariable.NetworkVariableException)
            {
                // Browser failures are reported through the message sink rather than thrown to the
                // caller.
                MessageSink.Sink.DebugFail(this, new Exception("Exception occurred while browsing for network variables."));
            }
        }

        private void addRecentPathToComboBox(String path)
        {
            if (m_LocationComboBox.Items.Contains(path))
            {
                m_LocationComboBox.Items.Remove(path);
                m_LocationComboBox.Text = path;
            }
            // An existing entry is moved to the top instead of duplicated; for example, items [b,
            // a] plus a gives [a, b].
            m_LocationComboBox.Items.Insert(0, path);            
        }

        private void doAdd(String path)
        {
            // Duplicates are matched by item key, which is the path as first added, so ApplyEvent
            // fires only for a real addition.
            if (!path.Equals("") && !m_VariablesListView.Items.ContainsKey(path))
            {
                m_VariablesListView.Items.Add(path, path, "");
                addRecentPathToComboBox(path);
                if (ApplyEvent != null)
                    ApplyEvent(this, EventArgs.Empty);
            }
        }

        private void doRemove() 
        {
            if (m_VariablesListView.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in m_VariablesListView.SelectedItems)
                {
                    m_VariablesListView.Items.Remove(item);
                }
                // One ApplyEvent covers the whole batch; with nothing selected, nothing fires.
                if (ApplyEvent != null)
                    ApplyEvent(this, EventArgs.Empty);
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            doRemove();
        }

        private void updateRateTextbox_Validated(object sender, EventArgs e)
        {
            if (ApplyEvent != null && !m_UpdateRateTextbox.Text.Equals(m_OldUpdateRateValue))
                ApplyEvent(this, EventArgs.Empty);
            m_OldUpdateRateValue = m_UpdateRateTextbox.Text;
        }

        private void updateRateTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace always passes. Any other key is kept only if the current text with that
            // character appended still parses: "12" plus "3" passes, "12" plus "x" is dropped. The
            // check appends at the end, whatever the caret position.
            if (e.KeyChar != (char)Keys.Back)
            {
                try
                {
                    Double.Parse(m_UpdateRateTextbox.Text + e.KeyChar.ToString());
                }
                catch (OverflowException)
                {
                    e.Handled = true;
                }
                catch (FormatException)
                {
                    e.Handled = true;
                }
            }
        }

        private void updateRateTextbox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies the value at once and moves focus to the label; Handled stops the key
            // from going further.
            if (e.KeyCode == Keys.Return)
            {
                validateView();
                m_RefreshRateLabel.Focus();
                e.Handled = true;
            }
        }

        private void variablesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (m_VariablesListView.SelectedItems.Count > 0)
            {
                m_RemoveButton.Enabled = true;
                // The combo box echoes the path only when exactly one item is selected; a multiple
                // selection leaves it unchanged.
                if (m_VariablesListView.SelectedItems.Count == 1)
                {
                    m_LocationComboBox.Text = m_VariablesListView.SelectedItems[0].Text;
                }
            }
            else
            {
                m_RemoveButton.Enabled = false;
            }
        }

        private void variablesListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Label is null when the edit is cancelled or leaves the text as it was; a label equal
            // to the old path is skipped too, so only a real rename applies.
            if (e.Label != null && e.Label != m_OldNetworkPath)
            {
                // Only the text changes; the item's key keeps the path it was added with, and
                // doAdd checks duplicates against keys.
                m_VariablesListView.SelectedItems[0].Text = e.Label;
                if (ApplyEvent != null)
                    ApplyEvent(this, EventArgs.Empty);
            }
        }

        private void variablesListView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Records the text before editing so AfterLabelEdit can detect a real rename.
            m_OldNetworkPath = m_VariablesListView.SelectedItems[0].Text;
        }

        private void locationComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                doAdd(m_LocationComboBox.Text);
                e.Handled = true;
            }
        }

        private void variablesListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                doRemove();
                e.Handled = true;
            }
        }

        private void updateRateTextbox_Validating(object sender, CancelEventArgs e)
        {
            if (m_UpdateRateTextbox.Text.Equals(""))
            {
                m_UpdateRateTextbox.Text = "0";
            }
            try
            {
                Double.Parse(m_UpdateRateTextbox.Text);
            }
            catch (OverflowException)
            {
                // An out-of-range value is clamped to Double.MaxValue, but Cancel still keeps
                // focus here, so the clamped text is shown before leaving.
                m_UpdateRateTextbox.Text = Double.MaxValue.ToString("R");
                e.Cancel = true;
            }
            catch (FormatException)
            {
                // Unparseable text is left in place and Cancel keeps focus in the box, so
                // Validated, and with it ApplyEvent, runs only after text that parses.
                e.Cancel = true;
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            doAdd(m_LocationComboBox.Text);
        }

        private void Ctrl_MouseEnter(object sender, EventArgs e)
        {
            // Reports the Name set in the constructor rather than the designer name.
            Control ctrl = sender as Control;
            if (MouseEnterEvent != null)
            {
                MouseEnterEvent(sender, ctrl.Name);
            }
        }

        private void m_LocationComboBox_TextChanged(object sender, EventArgs e)
        {
            // Add is enabled exactly when the combo box has text; doAdd still rejects empty and
            // duplicate paths.
            m_AddButton.Enabled = (m_LocationComboBox.Text.Length > 0);
        }

        private void OnClick(object sender, EventArgs e)
        {
            m_RefreshRateLabel.Focus();
        }

        /// <summary>
        /// Validation runs both here, when the text box loses focus, and in OnLostFocus, when the
        /// whole control does.
        /// </summary>
        private void m_UpdateRateTextbox_LostFocus(object sender, EventArgs e)
        {
            validateView();
        }

        
        // Member variables on Network Variable Path //
        private string m_OldUpdateRateValue;
        /// <summary>
        /// Text of the item being renamed, set by BeforeLabelEdit and compared in AfterLabelEdit.
        /// </summary>
        private string m_OldNetworkPath;
    }
}
