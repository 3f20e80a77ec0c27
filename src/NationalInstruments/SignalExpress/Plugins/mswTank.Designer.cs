namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class mswTank : NumericDataView
    {
        private NationalInstruments.UI.WindowsForms.Tank m_Tank;

        private void InitializeComponent()
        {
            this.m_Tank = new NationalInstruments.UI.WindowsForms.Tank();
            ((System.ComponentModel.ISupportInitialize)(this.m_Tank)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Tank
            // 
            this.m_Tank.CaptionVisible = false;
            this.m_Tank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Tank.Location = new System.Drawing.Point(0, 13);
            this.m_Tank.Name = "m_Gauge";
            this.m_Tank.Size = new System.Drawing.Size(75, 175);
            this.m_Tank.TabIndex = 0;
            this.m_Tank.MajorDivisions.LabelFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Engineering, "s0");
            this.m_Tank.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            // 
            // mswTank
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Tank);
            this.MinimumSize = new System.Drawing.Size(75, 175);
            this.Name = "mswTank";
            this.Size = new System.Drawing.Size(75, 175);
            ((System.ComponentModel.ISupportInitialize)(this.m_Tank)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
