using System.Windows.Forms;
namespace NationalInstruments.SignalExpress.Plugins
{
    partial class RenameDlg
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
            this.m_Name = new System.Windows.Forms.TextBox();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_Name
            // 
            this.m_Name.Location = new System.Drawing.Point(13, 33);
            this.m_Name.MaxLength = 64;
            this.m_Name.Name = "m_Name";
            this.m_Name.Size = new System.Drawing.Size(224, 20);
            this.m_Name.TabIndex = 0;
            // 
            // m_OK
            // 
            this.m_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OK.Location = new System.Drawing.Point(42, 70);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(75, 23);
            this.m_OK.TabIndex = 1;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_Cancel.Location = new System.Drawing.Point(123, 70);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_Label
            // 
            this.m_Label.AutoSize = true;
            this.m_Label.Location = new System.Drawing.Point(13, 14);
            this.m_Label.Name = "m_Label";
            this.m_Label.Size = new System.Drawing.Size(118, 13);
            this.m_Label.TabIndex = 2;
            this.m_Label.Text = "Enter Data View Name:";
            this.m_Label.UseMnemonic = false;
            // 
            // RenameDlg
            // 
            this.AcceptButton = this.m_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_Cancel;
            this.ClientSize = new System.Drawing.Size( 249, 105);
            this.ControlBox = false;
            this.Controls.Add(this.m_Label);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RenameDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RenameDlg";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private TextBox m_Name;
        private Button m_OK;
        private Button m_Cancel;
        private Label m_Label;
    }
}
