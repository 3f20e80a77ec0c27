/*
 * Test form that hosts one mxwSharedVariableView at a fixed position and size; the view is not
 * docked, so it does not follow when the form is resized.
 */
using mxwDotNetCS;
using System.Windows.Forms;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Standalone_Tests
{
    public class TestSharedVar : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private mxwSharedVariableView m_SharedVarView;
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the components container; the view, as a child in Controls, is disposed by the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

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

        #region Construction and Destruction

        public TestSharedVar()
        {
            InitializeComponent();
        }

        #endregion


    }
}
