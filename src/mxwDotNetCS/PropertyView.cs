/*
 * A user control wraps an mxwPropertyGrid that fills it. It exposes ViewPropertyBag, which shows a
 * bag in the grid, and Observer, which passes straight through to the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS
{
    public class PropertyView : System.Windows.Forms.UserControl
    {
        private delegate void Func();

        public PropertyView()
        {
            // The helper setup runs before the designer code creates the grid.
            mxwDotNetCS.Helpers.DotNetCSHelpers.Initialize();
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

        }

        public void ViewPropertyBag(PropertyBag bag)
        {
            Func invoker = new Func(delegate
            {
                this.m_PropertyView.SelectedObject = bag;
            });
            
            // Invoke runs the assignment on the thread that owns the control's handle and blocks
            // until it is done, so callers on other threads can use this method; the handle must
            // already exist.
            this.Invoke(invoker);
           
        }

        /// <summary>
        /// Hidden from the designer, from code serialization and from editor browsing; it only
        /// forwards to the grid.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DotNetObserver Observer
        {
            get { return this.m_PropertyView.Observer; }
            set { this.m_PropertyView.Observer = value; }
        }

        #region Windows Form Designer generated code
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PropertyView = new mxwDotNetCS.mxwPropertyGrid();
            this.SuspendLayout();
            // 
            // m_PropertyView
            // 
            this.m_PropertyView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PropertyView.Location = new System.Drawing.Point(0, 0);
            this.m_PropertyView.Name = "m_PropertyView";
            this.m_PropertyView.Size = new System.Drawing.Size(276, 314);
            this.m_PropertyView.TabIndex = 0;
            // 
            // PropertyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_PropertyView);
            this.Name = "PropertyView";
            this.Size = new System.Drawing.Size(276, 314);
            this.ResumeLayout(false);

        }
        #endregion

        private IContainer components;
        private mxwPropertyGrid m_PropertyView;

    }
}
