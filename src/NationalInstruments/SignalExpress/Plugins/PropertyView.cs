/*
 * Shows a property grid above a help pane in a horizontal split, and the help pane shows the
 * description of the selected property. The grid is not created here: RegisterWithTask creates one
 * per task and stores it in the task's service container. Init then takes that grid and docks it
 * in the top panel, so RegisterWithTask must run for the task before Init. ViewPropertyBag and
 * Observer both use the grid, so they need Init to have run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;


namespace NationalInstruments.SignalExpress.Plugins
{
    public class PropertyView : UserControl
    {
        private mxwPropertyGrid m_PropertyGrid = null;
		private SplitContainer m_SplitContainer;
		private WebTextBrowser m_HelpWnd;
        private System.ComponentModel.IContainer components = null;

        public PropertyView()
        {
            InitializeComponent();
			// This replaces the designer's distance of 243. Because Panel2 is fixed, the help pane
			// keeps its height when the control is resized.
			m_SplitContainer.SplitterDistance = 150;

			m_HelpWnd = new WebTextBrowser();
			m_HelpWnd.Dock = DockStyle.Fill;
			m_SplitContainer.Panel2.Controls.Add(m_HelpWnd);
			m_SplitContainer.FixedPanel = FixedPanel.Panel2;
        }

        public void Init(long taskPtr)
        {
            mxwTask t = TaskManager.Manager.GetTask(taskPtr);
            // If RegisterWithTask has not run for this task, GetService returns null and the Init
            // call below throws.
            m_PropertyGrid = (mxwPropertyGrid) t.ServiceContainer.GetService(typeof(PropertyGrid));

			m_PropertyGrid.Init(t);
            m_PropertyGrid.Dock = DockStyle.Fill;
            m_PropertyGrid.Name = "m_PropertyView";
            m_PropertyGrid.TabIndex = 0;

			// Every change of selection refreshes the help pane through this handler.
			m_PropertyGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(m_PropertyGrid_SelectedGridItemChanged);
            m_SplitContainer.Panel1.Controls.Add(m_PropertyGrid);
        }

		public void ViewPropertyBag(PropertyBag bag)
		{
			Func t = delegate
			{
				m_PropertyGrid.SelectedObject = bag;
			};

			// Invoke runs the delegate on the control's thread and waits for it to finish, so
			// callers on other threads block until the selection is made.
			Invoke(t);
		}

        /// <summary>
        /// Calling this again for the same task finds the grid already registered and changes
        /// nothing.
        /// </summary>
        public static void RegisterWithTask(long taskPtr)
        {
            mxwTask t = TaskManager.Manager.GetTask(taskPtr);
            mxwPropertyGrid pg = (mxwPropertyGrid)t.ServiceContainer.GetService(typeof(PropertyGrid));

            if (pg == null)
            {
                pg = new mxwPropertyGrid();
                pg.Init(t);
                t.ServiceContainer.AddService(typeof(PropertyGrid), pg);
            }
        }

        /// <summary>
        /// This is null until Init has run.
        /// </summary>
        public mxwPropertyGrid PropertyGrid
        {
            get
            {
                return m_PropertyGrid;
            }
        }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public DotNetObserver Observer 
		{
			get
			{
				return m_PropertyGrid.Observer;
			}
			set
			{
				m_PropertyGrid.Observer = value;
			}
		}

		void m_PropertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
		{
			PropertySpec spec = null;
			// Properties from a PropertyBag carry their PropertySpec directly. For other
			// descriptors, the spec is looked up by label in the first selected bag.
			PropertyBag.PropertySpecDescriptor descr = e.NewSelection.PropertyDescriptor as PropertyBag.PropertySpecDescriptor;
			if (descr != null)
			{
				spec = descr.GetPropertySpec();
			}
			else
			{
				if (m_PropertyGrid.SelectedObjects.Length > 0)
				{
					PropertyBag bag = m_PropertyGrid.SelectedObjects[0] as PropertyBag;
					if (bag != null)
					{
						spec = bag.Properties.Find(e.NewSelection.Label);
					}
				}
			}

			// A description is shown as an HTML file when it ends in ".html", as text otherwise. If
			// no description is found, the pane keeps its previous content.
			if (spec != null || e.NewSelection.PropertyDescriptor != null)
			{
				string desc = spec != null ? spec.Description : e.NewSelection.PropertyDescriptor.Description;
				if (desc == null)
				{
					// When no description is set, the first DescriptionAttribute on the descriptor
					// is used instead.
					foreach (Attribute attr in e.NewSelection.PropertyDescriptor.Attributes)
					{
						if (attr.TypeId == DescriptionAttribute.Default.TypeId)
						{
							desc = ((DescriptionAttribute)attr).Description;
							break;
						}
					}
				}
				if (desc != null)
				{
					if (desc.EndsWith(".html"))
					{
						m_HelpWnd.ShowHTMLFile(desc);
						return;
					}
					else
					{
						m_HelpWnd.ShowRichText(desc);
						return;
					}
				}
			}
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.m_SplitContainer = new System.Windows.Forms.SplitContainer();
			this.m_SplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_SplitContainer
			// 
			this.m_SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_SplitContainer.Location = new System.Drawing.Point(0, 0);
			this.m_SplitContainer.Name = "m_SplitContainer";
			this.m_SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_SplitContainer.Size = new System.Drawing.Size(276, 314);
			this.m_SplitContainer.SplitterDistance = 243;
			this.m_SplitContainer.TabIndex = 0;
			// 
			// PropertyView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_SplitContainer);
			this.Name = "PropertyView";
			this.Size = new System.Drawing.Size(276, 314);
			this.m_SplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// ViewPropertyBag uses this parameterless delegate to pass its work to Invoke.
		/// </summary>
		private delegate void Func();
        #endregion
    }
}
