namespace NationalInstruments.SignalExpress.Plugins
{
    partial class DataView1OrN
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_HScrollbar = new System.Windows.Forms.HScrollBar();
            this.m_VScrollbar = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // m_HScrollbar
            // 
            this.m_HScrollbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_HScrollbar.Location = new System.Drawing.Point(0, 139);
            this.m_HScrollbar.Name = "m_HScrollbar";
            this.m_HScrollbar.Size = new System.Drawing.Size(239, 17);
            this.m_HScrollbar.TabIndex = 0;
            this.m_HScrollbar.Visible = false;
            // 
            // m_VScrollbar
            // 
            this.m_VScrollbar.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_VScrollbar.Location = new System.Drawing.Point(239, 0);
            this.m_VScrollbar.Name = "m_VScrollbar";
            this.m_VScrollbar.Size = new System.Drawing.Size(17, 25);
            this.m_VScrollbar.TabIndex = 0;
            this.m_VScrollbar.Visible = false;
            // 
            // DataView1OrN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_HScrollbar);
            this.Controls.Add(this.m_VScrollbar);
            this.AutoScroll = true;
            this.DoubleBuffered = true;
            this.Name = "DataView1OrN";
            this.Size = new System.Drawing.Size(256, 156);
            this.ResumeLayout(false);

        }

        #endregion

        System.Windows.Forms.HScrollBar m_HScrollbar;
        System.Windows.Forms.VScrollBar m_VScrollbar;
    }

    
}
