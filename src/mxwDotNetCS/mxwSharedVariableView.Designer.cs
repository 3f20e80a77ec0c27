namespace NationalInstruments.SignalExpress.Plugins
{
    partial class mxwSharedVariableView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mxwSharedVariableView));
            this.m_NetworkVariableBrowserDialog = new NationalInstruments.NetworkVariable.WindowsForms.NetworkVariableBrowserDialog(this.components);
            this.m_OpenNetworkBrowserButton = new System.Windows.Forms.Button();
            this.m_LocationLabel = new System.Windows.Forms.Label();
            this.m_SharedVariableGroupBox = new System.Windows.Forms.GroupBox();
            this.m_AddButton = new System.Windows.Forms.Button();
            this.m_LocationComboBox = new System.Windows.Forms.ComboBox();
            this.m_PictureBox = new System.Windows.Forms.PictureBox();
            this.m_StepConfigGroupBox = new System.Windows.Forms.GroupBox();
            this.m_UpdateRateTextbox = new System.Windows.Forms.TextBox();
            this.m_RefreshRateLabel = new System.Windows.Forms.Label();
            this.m_VariablesListView = new System.Windows.Forms.ListView();
            this.m_PathColumn = new System.Windows.Forms.ColumnHeader();
            this.m_PathGroupBox = new System.Windows.Forms.GroupBox();
            this.m_RemoveButton = new System.Windows.Forms.Button();
            this.m_SharedVariableGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
            this.m_StepConfigGroupBox.SuspendLayout();
            this.m_PathGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_NetworkVariableBrowserDialog
            // 
            this.m_NetworkVariableBrowserDialog.MultipleSelect = true;
            // 
            // m_OpenNetworkBrowserButton
            // 
            this.m_OpenNetworkBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OpenNetworkBrowserButton.AutoSize = true;
            this.m_OpenNetworkBrowserButton.Location = new System.Drawing.Point(416, 48);
            this.m_OpenNetworkBrowserButton.Name = "m_OpenNetworkBrowserButton";
            this.m_OpenNetworkBrowserButton.Size = new System.Drawing.Size(75, 23);
            this.m_OpenNetworkBrowserButton.TabIndex = 1;
            this.m_OpenNetworkBrowserButton.Text = "Browse";
            this.m_OpenNetworkBrowserButton.UseVisualStyleBackColor = true;
            this.m_OpenNetworkBrowserButton.Click += new System.EventHandler(this.openNetworkBrowserButton_Click);
            // 
            // m_LocationLabel
            // 
            this.m_LocationLabel.AutoSize = true;
            this.m_LocationLabel.Location = new System.Drawing.Point(16, 28);
            this.m_LocationLabel.Name = "m_LocationLabel";
            this.m_LocationLabel.Size = new System.Drawing.Size(146, 13);
            this.m_LocationLabel.TabIndex = 3;
            this.m_LocationLabel.Text = "Network shared variable path";
            // 
            // m_SharedVariableGroupBox
            // 
            this.m_SharedVariableGroupBox.Controls.Add(this.m_AddButton);
            this.m_SharedVariableGroupBox.Controls.Add(this.m_LocationComboBox);
            this.m_SharedVariableGroupBox.Controls.Add(this.m_LocationLabel);
            this.m_SharedVariableGroupBox.Controls.Add(this.m_OpenNetworkBrowserButton);
            this.m_SharedVariableGroupBox.Location = new System.Drawing.Point(13, 104);
            this.m_SharedVariableGroupBox.Name = "m_SharedVariableGroupBox";
            this.m_SharedVariableGroupBox.Size = new System.Drawing.Size(512, 120);
            this.m_SharedVariableGroupBox.TabIndex = 1;
            this.m_SharedVariableGroupBox.TabStop = false;
            this.m_SharedVariableGroupBox.Text = "Network Shared Variables";
            // 
            // m_AddButton
            // 
            this.m_AddButton.Enabled = false;
            this.m_AddButton.Location = new System.Drawing.Point(416, 83);
            this.m_AddButton.Name = "m_AddButton";
            this.m_AddButton.Size = new System.Drawing.Size(75, 23);
            this.m_AddButton.TabIndex = 2;
            this.m_AddButton.Text = "Add";
            this.m_AddButton.UseVisualStyleBackColor = true;
            this.m_AddButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // m_LocationComboBox
            // 
            this.m_LocationComboBox.FormattingEnabled = true;
            this.m_LocationComboBox.Location = new System.Drawing.Point(17, 49);
            this.m_LocationComboBox.Name = "m_LocationComboBox";
            this.m_LocationComboBox.Size = new System.Drawing.Size(381, 21);
            this.m_LocationComboBox.TabIndex = 0;
            this.m_LocationComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.locationComboBox_KeyDown);
            // 
            // m_PictureBox
            // 
            this.m_PictureBox.Image = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.LV_shared_variable_icon;
            this.m_PictureBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("m_PictureBox.InitialImage")));
            this.m_PictureBox.Location = new System.Drawing.Point(13, 3);
            this.m_PictureBox.Name = "m_PictureBox";
            this.m_PictureBox.Size = new System.Drawing.Size(365, 87);
            this.m_PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_PictureBox.TabIndex = 5;
            this.m_PictureBox.TabStop = false;
            // 
            // m_StepConfigGroupBox
            // 
            this.m_StepConfigGroupBox.Controls.Add(this.m_UpdateRateTextbox);
            this.m_StepConfigGroupBox.Controls.Add(this.m_RefreshRateLabel);
            this.m_StepConfigGroupBox.Location = new System.Drawing.Point(384, 3);
            this.m_StepConfigGroupBox.Name = "m_StepConfigGroupBox";
            this.m_StepConfigGroupBox.Size = new System.Drawing.Size(141, 87);
            this.m_StepConfigGroupBox.TabIndex = 0;
            this.m_StepConfigGroupBox.TabStop = false;
            this.m_StepConfigGroupBox.Text = "Step Configuration";
            // 
            // m_UpdateRateTextbox
            // 
            this.m_UpdateRateTextbox.Location = new System.Drawing.Point(28, 48);
            this.m_UpdateRateTextbox.Name = "m_UpdateRateTextbox";
            this.m_UpdateRateTextbox.Size = new System.Drawing.Size(72, 20);
            this.m_UpdateRateTextbox.TabIndex = 0;
            this.m_UpdateRateTextbox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_UpdateRateTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.updateRateTextbox_KeyPress);
            this.m_UpdateRateTextbox.Validated += new System.EventHandler(this.updateRateTextbox_Validated);
            this.m_UpdateRateTextbox.Validating += new System.ComponentModel.CancelEventHandler(this.updateRateTextbox_Validating);
            this.m_UpdateRateTextbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.updateRateTextbox_KeyDown);
            // 
            // m_RefreshRateLabel
            // 
            this.m_RefreshRateLabel.Location = new System.Drawing.Point(25, 16);
            this.m_RefreshRateLabel.Name = "m_RefreshRateLabel";
            this.m_RefreshRateLabel.Size = new System.Drawing.Size(110, 29);
            this.m_RefreshRateLabel.TabIndex = 0;
            this.m_RefreshRateLabel.Text = "Sample period (s)";
            this.m_RefreshRateLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_VariablesListView
            // 
            this.m_VariablesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_PathColumn});
            this.m_VariablesListView.LabelEdit = true;
            this.m_VariablesListView.Location = new System.Drawing.Point(10, 26);
            this.m_VariablesListView.Name = "m_VariablesListView";
            this.m_VariablesListView.Size = new System.Drawing.Size(491, 141);
            this.m_VariablesListView.TabIndex = 0;
            this.m_VariablesListView.UseCompatibleStateImageBehavior = false;
            this.m_VariablesListView.View = System.Windows.Forms.View.Details;
            this.m_VariablesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.variablesListView_KeyDown);
            this.m_VariablesListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.variablesListView_ItemSelectionChanged);
            this.m_VariablesListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.variablesListView_AfterLabelEdit);
            this.m_VariablesListView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.variablesListView_BeforeLabelEdit);
            // 
            // m_PathColumn
            // 
            this.m_PathColumn.Text = "Network Path";
            this.m_PathColumn.Width = 353;
            // 
            // m_PathGroupBox
            // 
            this.m_PathGroupBox.Controls.Add(this.m_RemoveButton);
            this.m_PathGroupBox.Controls.Add(this.m_VariablesListView);
            this.m_PathGroupBox.Location = new System.Drawing.Point(13, 230);
            this.m_PathGroupBox.Name = "m_PathGroupBox";
            this.m_PathGroupBox.Size = new System.Drawing.Size(522, 217);
            this.m_PathGroupBox.TabIndex = 2;
            this.m_PathGroupBox.TabStop = false;
            this.m_PathGroupBox.Text = "Network Paths";
            // 
            // m_RemoveButton
            // 
            this.m_RemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RemoveButton.AutoSize = true;
            this.m_RemoveButton.Enabled = false;
            this.m_RemoveButton.Location = new System.Drawing.Point(416, 173);
            this.m_RemoveButton.Name = "m_RemoveButton";
            this.m_RemoveButton.Size = new System.Drawing.Size(83, 25);
            this.m_RemoveButton.TabIndex = 1;
            this.m_RemoveButton.Text = "Remove path";
            this.m_RemoveButton.UseVisualStyleBackColor = true;
            this.m_RemoveButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // mxwSharedVariableView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_PathGroupBox);
            this.Controls.Add(this.m_StepConfigGroupBox);
            this.Controls.Add(this.m_PictureBox);
            this.Controls.Add(this.m_SharedVariableGroupBox);
            this.Name = "mxwSharedVariableView";
            this.Size = new System.Drawing.Size(540, 450);
            this.m_SharedVariableGroupBox.ResumeLayout(false);
            this.m_SharedVariableGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
            this.m_StepConfigGroupBox.ResumeLayout(false);
            this.m_StepConfigGroupBox.PerformLayout();
            this.m_PathGroupBox.ResumeLayout(false);
            this.m_PathGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private NationalInstruments.NetworkVariable.WindowsForms.NetworkVariableBrowserDialog m_NetworkVariableBrowserDialog;
        private System.Windows.Forms.Button m_OpenNetworkBrowserButton;
        private System.Windows.Forms.Label m_LocationLabel;
        private System.Windows.Forms.GroupBox m_SharedVariableGroupBox;
        private System.Windows.Forms.PictureBox m_PictureBox;
        private System.Windows.Forms.ComboBox m_LocationComboBox;
        private System.Windows.Forms.Button m_AddButton;
        private System.Windows.Forms.GroupBox m_StepConfigGroupBox;
        private System.Windows.Forms.ListView m_VariablesListView;
        private System.Windows.Forms.ColumnHeader m_PathColumn;
        private System.Windows.Forms.GroupBox m_PathGroupBox;
        private System.Windows.Forms.Button m_RemoveButton;
        private System.Windows.Forms.TextBox m_UpdateRateTextbox;
        private System.Windows.Forms.Label m_RefreshRateLabel;

    }
}
