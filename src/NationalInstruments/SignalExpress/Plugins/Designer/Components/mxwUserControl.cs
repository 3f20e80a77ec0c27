using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;

using NationalInstruments.SignalExpress.Plugins.Properties;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// Design-time parent for all mxwControl(s)
    /// </summary>
    public class mxwUserControl : UserControl, ImxwDesignerControl
    {
        private ImxwDesignerManager m_Mgr;
        private IContainer components = null;

        #region Task

        private mxwTask m_Task;

        /// <summary>
        /// Gets or sets the task.
        /// </summary>
        /// <value>The task.</value>
        [Browsable(false)]
        public mxwTask Task
        {
            get
            {
                return m_Task;
            }
            set
            {
                m_Task = value;
            }
        }
        #endregion

        #region Properties
        internal mxwUserControlProperties Properties
        {
            get
            {
                return m_Properties;
            }
        }
        /// <summary>
        /// Created once in the constructor and never replaced.
        /// </summary>
        private mxwUserControlProperties m_Properties;

        /// <summary>
        /// Gets or sets the internal name. This is the name that should be used by the plugin inside the setter
        /// </summary>
        /// <value>The internal name.</value>
        [Browsable(false)]
        public string InternalName
        {
            get
            {
                // Hidden from the grid. It forwards to the Name setter, so writes made through it
                // also raise TitleChanged.
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // TitleChanged fires only on a real change. Setting the same name again raises
                // nothing.
                if (base.Name != value)
                {
                    base.Name = value;

                    // Notify title changed                    
                    if (TitleChanged != null)
                        TitleChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        /// <summary>
        /// Occurs when [title changed].
        /// </summary>
        public event EventHandler TitleChanged;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="mxwUserControl"/> class.
        /// </summary>
        public mxwUserControl()
        {
            // Set before InitializeComponent, while no handler can be attached yet, so
            // TitleChanged cannot reach anyone for this first name.
            Name = Resources.IDS_OPERATOR_INTERFACE;

            InitializeComponent();
            // Wraps this instance. Its properties read from and write to this control.
            m_Properties = new mxwUserControlProperties(this);

            // This label is hidden and placed at (-1000, -1000), so it never appears. OnClick
            // makes it the active control.
            m_ClickLabel = new System.Windows.Forms.Label();
            m_ClickLabel.Visible = false;
            m_ClickLabel.Location = new Point(-1000, -1000);
            Controls.Add(m_ClickLabel);
        }


        #region Support code for binding IO to Block Parameters


        /// <summary>
        /// Gets the bound parameters.
        /// </summary>
        /// <value>The bound parameters.</value>
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            // Returns a new empty collection on every get. Anything added to it is lost.
            get { return new mxwProgrammaticParameterBindingCollection(); }
        }

        /// <summary>
        /// Inits the specified task.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="mgr">The MGR.</param>
        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            m_Task = task;
            m_Mgr = mgr;

            // Only direct children are visited. A child passes Init further down only if its own
            // Init does so.
            foreach (Control control in Controls)
            {
                ImxwDesignerControl ctrl = control as ImxwDesignerControl;

                // Children that are not designer controls, such as the hidden click label, are
                // skipped.
                if (ctrl != null)
                    ctrl.Init(m_Task, mgr);
            }
        }

        /// <summary>
        /// finalize.
        /// </summary>
        public void mxwFinalize()
        {
            // Visits the same direct children as Init.
            foreach (Control control in Controls)
            {
                ImxwDesignerControl ctrl = control as ImxwDesignerControl;

                if (ctrl != null)
                    ctrl.mxwFinalize();
            }
        }

        /// <summary>
        /// Components changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        public void ComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs args)
        {
        }
        #endregion

        /// <summary>
        /// A drag over the screen point and a drop there, so that the designer ends a move at the
        /// point.
        /// </summary>
        internal void DropAt(Point screen)
        {
            DragEventArgs e = new DragEventArgs(new DataObject(), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move);
            OnDragOver(e);
            OnDragDrop(e);
        }

        private System.Windows.Forms.Label m_ClickLabel;
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Click" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Clicking the empty background moves ActiveControl from whichever child had it to the
            // hidden label.
            ActiveControl = m_ClickLabel;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.GotFocus" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> containing the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.LostFocus" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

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
        /// AutoScroll with a 5-pixel margin lets the screen scroll to controls placed beyond its
        /// visible area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // mxwUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AllowDrop = true;
            this.DoubleBuffered = true;
            this.AutoScroll = true;
            this.AutoScrollMargin = new Size(5, 5);
            this.Size = new Size(526, 451);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// mxw user control properties.
        /// </summary>
        [TypeDescriptionProvider(typeof(mxwUserControlTypeDescriptionProvider))]
        internal class mxwUserControlProperties : IFilterProperties
        {
            #region Methods

            private mxwUserControl m_Owner;

            internal mxwUserControlProperties(mxwUserControl owner)
            {
                // Every property of this wrapper reads from and writes to this owner.
                m_Owner = owner;
            }

            #endregion

            /// <summary>
            /// Gets or sets the back color.
            /// </summary>
            /// <value>The color of the back.</value>
            [DefaultValue(typeof(Color), "Control"),
            Category("Appearance")]
            public Color BackColor
            {
                get
                {
                    return m_Owner.BackColor;
                }
                set
                {
                    // Writes go through DesignUtility by property name; reads go straight to the
                    // owner.
                    DesignUtility.SetPropertyValue(m_Owner, "BackColor", value);
                }
            }

            /// <summary>
            /// Gets or sets the color of the fore.
            /// </summary>
            /// <value>The color of the fore.</value>
            [DefaultValue(typeof(Color), "ControlText"),
            Category("Appearance")]
            public Color ForeColor
            {
                get
                {
                    return m_Owner.ForeColor;
                }
                set
                {
                    // Writes go through DesignUtility by property name, the same way as BackColor.
                    DesignUtility.SetPropertyValue(m_Owner, "ForeColor", value);
                }
            }

            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            /// <value>The name.</value>
            [Category("Appearance"),
            DefaultValue("mxwUserControl")]
            public string Name
            {
                get
                {
                    return m_Owner.Name;
                }
                set
                {
                    // Targets InternalName on the owner. That forwards to the owner's Name setter,
                    // which raises TitleChanged when the name changes.
                    DesignUtility.SetPropertyValue(m_Owner, "InternalName", value);
                }
            }

            #region IFilterProperties Members

            /// <summary>
            /// Removes some property (that are useless in this context) from a given collection.
            /// </summary>
            /// <param name="props">The property descriptor collection to filter.</param>
            public void FilterProperties(PropertyDescriptorCollection props)
            {
            }

            /// <summary>
            /// Gets the help path of this item.
            /// </summary>
            /// <param name="path">When this method returns, a path to this item's help page.</param>
            /// <returns>
            /// true if a path was returned, false if not.
            /// </returns>
            public bool GetHelpPath(out string path)
            {
                // The screen container uses its own help path prefix, separate from the one labels
                // return.
                path = "OI_Main_";
                return true;
            }

            #endregion
        }

        /// <summary>
        /// mxw user control type description provider.
        /// </summary>
        public class mxwUserControlTypeDescriptionProvider : LocalizedTypeDescriptionProvider
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="mxwUserControlTypeDescriptionProvider"/> class.
            /// </summary>
            public mxwUserControlTypeDescriptionProvider()
                : base(typeof(Components.mxwUserControl.mxwUserControlProperties))
            {
                // Only these three properties of mxwUserControlProperties are shown. Each listed
                // name must match a property of that class.
                VisibleAttributes.Add("BackColor");
                VisibleAttributes.Add("ForeColor");
                VisibleAttributes.Add("Name");
            }
        }

        /// <summary>
        /// Gets the type of the data associated with this control.
        /// </summary>
        /// <value>The type of the data.</value>
        public Guid DataType
        {
            // Reports Guid.Empty as its data type, the same as Label.
            get { return Guid.Empty; }
        }
    }
}
