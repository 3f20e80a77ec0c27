namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    partial class TestSharedVar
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "TestSharedVar";
            this.m_SharedVarView = new mxwSharedVariableView();
            this.SuspendLayout();
            // 
            // m_SharedVarView
            // 
            this.m_SharedVarView.Location = new System.Drawing.Point(0, 1);
            this.m_SharedVarView.Name = "m_SharedVarView";
            this.m_SharedVarView.Size = new System.Drawing.Size(697, 460);
            this.m_SharedVarView.TabIndex = 0;
            // 
            // TestSharedVar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(696, 461);
            this.Controls.Add(this.m_SharedVarView);
            this.ResumeLayout(false);
        }

        #endregion

        private mxwSharedVariableView m_SharedVarView;
    }
}
