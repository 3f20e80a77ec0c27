namespace NationalInstruments.SignalExpress.Plugins
{
    partial class OptionsDlg
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Button m_Cancel;
        private mxwPropertyGrid m_PropertyGrid;
        private System.Windows.Forms.TreeView m_TreeView;
        private System.Windows.Forms.Button m_RestoreDefaults;
        private System.Windows.Forms.Button m_Help;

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
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_TreeView = new System.Windows.Forms.TreeView();
            this.m_RestoreDefaults = new System.Windows.Forms.Button();
            this.m_PropertyGrid = new mxwPropertyGrid();
            this.m_Help = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.AutoSize = true;
            this.m_OK.Location = new System.Drawing.Point(478, 431);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(80, 25);
            this.m_OK.TabIndex = 0;
            this.m_OK.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_OK;
            this.m_OK.UseVisualStyleBackColor = true;
            this.m_OK.Click += new System.EventHandler(this.m_OK_Click);
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.AutoSize = true;
            this.m_Cancel.Location = new System.Drawing.Point(564, 431);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(80, 25);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_CANCEL;
            this.m_Cancel.UseVisualStyleBackColor = true;
            this.m_Cancel.Click += new System.EventHandler(this.m_Cancel_Click);
            // 
            // m_TreeView
            // 
            this.m_TreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.m_TreeView.HideSelection = false;
            this.m_TreeView.Location = new System.Drawing.Point(13, 12);
            this.m_TreeView.Name = "m_TreeView";
            this.m_TreeView.Size = new System.Drawing.Size(179, 409);
            this.m_TreeView.TabIndex = 4;
            this.m_TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_TreeView_AfterSelect);
            // 
            // m_RestoreDefaults
            // 
            this.m_RestoreDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RestoreDefaults.AutoSize = true;
            this.m_RestoreDefaults.Location = new System.Drawing.Point(347, 431);
            this.m_RestoreDefaults.Name = "m_RestoreDefaults";
            this.m_RestoreDefaults.Size = new System.Drawing.Size(125, 25);
            this.m_RestoreDefaults.TabIndex = 5;
            this.m_RestoreDefaults.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_RESTORE_DEFAULTS;
            this.m_RestoreDefaults.UseVisualStyleBackColor = true;
            this.m_RestoreDefaults.Click += new System.EventHandler(this.RestoreDefaults_Click);
            // 
            // m_PropertyGrid
            // 
            this.m_PropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PropertyGrid.HelpVisible = false;
            this.m_PropertyGrid.Location = new System.Drawing.Point(203, 12);
            this.m_PropertyGrid.Name = "m_PropertyGrid";
            this.m_PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.m_PropertyGrid.Size = new System.Drawing.Size(527, 409);
            this.m_PropertyGrid.TabIndex = 2;
            this.m_PropertyGrid.ToolbarVisible = false;
            // 
            // m_Help
            // 
            this.m_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Help.AutoSize = true;
            this.m_Help.Location = new System.Drawing.Point(650, 431);
            this.m_Help.Name = "m_Help";
            this.m_Help.Size = new System.Drawing.Size(80, 25);
            this.m_Help.TabIndex = 6;
            this.m_Help.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_HELP;
            this.m_Help.UseVisualStyleBackColor = true;
            this.m_Help.Click += new System.EventHandler(this.m_Help_Click);
            // 
            // OptionsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 466);
            this.Controls.Add(this.m_Help);
            this.Controls.Add(this.m_RestoreDefaults);
            this.Controls.Add(this.m_TreeView);
            this.Controls.Add(this.m_PropertyGrid);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsDlg_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
