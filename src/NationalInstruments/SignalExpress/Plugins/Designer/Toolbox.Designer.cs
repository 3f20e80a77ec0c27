namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    partial class Toolbox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Toolbox = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            ((System.ComponentModel.ISupportInitialize)(this.m_Toolbox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Toolbox
            // 
            this.m_Toolbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Toolbox.Location = new System.Drawing.Point(0, 0);
            this.m_Toolbox.Name = "m_Toolbox";
            this.m_Toolbox.ShowDefaultContextMenu = false;
            this.m_Toolbox.Size = new System.Drawing.Size(333, 379);
            this.m_Toolbox.TabIndex = 0;
            // 
            // Toolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Toolbox);
            this.Name = "Toolbox";
            this.Size = new System.Drawing.Size(333, 379);
            ((System.ComponentModel.ISupportInitialize)(this.m_Toolbox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar m_Toolbox;
    }
}
