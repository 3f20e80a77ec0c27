/*
 * User control that shows a task's channel property bags in one of two tables: a hardware table
 * filtered by view name, or a shared-variable table built on first use. Changing VisibleViewType
 * swaps which of the two is a child control. GenerateTable keeps the full bag list so that later
 * view switches can filter it again, and AvailableViewTypes derives the view choices from the same
 * list. Observer and PropertyGrid live on the hardware table and are copied to the shared-variable
 * table once it exists. Validation, export and import go to whichever table matches the current
 * view.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins.Properties;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class ChannelView : UserControl
    {
        public static string s_SharedVarType = Resources.IDS_SHARED_VAR_VIEW;
        public static string s_HWViewType = Resources.IDS_HW_VIEW;

        /// <summary>
        /// Starts in the hardware view, which matches the table the constructor adds.
        /// </summary>
        string m_ViewType = s_HWViewType;
        PropertyBagTable m_HWTable;
        public PropertyBagTable HWTable
        {
            get { return m_HWTable; }
        }
        SharedVarChannelView m_SharedVarTable;
        mxwTask m_Task;
        List<PropertyBag> m_AllBags = new List<PropertyBag>();
        public mxwTask Task
        {
            get { return m_Task; }
            set { m_Task = value; }
        }
        public SharedVarChannelView SharedVarTable
        {
            get
            {
                // Built on first access with the current Task and Observer; later changes to Task
                // are not passed on to an already built table.
                if (m_SharedVarTable == null)
                {
                    m_SharedVarTable = new SharedVarChannelView(m_Task, Observer);
                    m_SharedVarTable.Dock = DockStyle.Fill;
                    m_SharedVarTable.PropertyGrid = this.PropertyGrid;
                    if (Observer != null)
                    {
                        Observer.SendObjectCreated(m_SharedVarTable);
                    }
                }
                return m_SharedVarTable;
            }
        }

        public List<string> AvailableViewTypes
        {
            get
            {
                List<string> viewType = new List<string>();
                viewType.Add(s_HWViewType);
                viewType.Add(s_SharedVarType);

                // After the two fixed entries, each distinct non-empty owning view name is added
                // in the order it first appears; for bags whose roots name "A", "", "A", "B" the
                // list ends with A then B.
                foreach (PropertyBag bag in m_AllBags)
                {
                    PropertySpec ps = bag.GetRootProperty();
                    if (ps != null && ps.OwningViewName != null && ps.OwningViewName.Length > 0)
                    {
                        if (!viewType.Contains(ps.OwningViewName))
                        {
                            viewType.Add(ps.OwningViewName);
                        }
                    }
                }

                return viewType;
            }
        }
        public string VisibleViewType
        {
            get { return m_ViewType; }
            set
            {
                if (m_ViewType != value)
                {
                    m_ViewType = value;
                    // Any value other than the shared-variable type, including custom view names,
                    // shows the hardware table and filters the stored bags again for that view;
                    // the else branch reads SharedVarTable, so the shared table is built here if
                    // it never was.
                    if (m_ViewType == s_SharedVarType)
                    {
                        Controls.Remove(m_HWTable);
                        Controls.Add(this.SharedVarTable);
                    }
                    else
                    {
                        Controls.Remove(SharedVarTable);
                        Controls.Add(m_HWTable);
                        GenerateTable(m_AllBags);
                    }
                }
            }
        }
        
        public DotNetObserver Observer 
        { 
            get { return m_HWTable.Observer; }
            set
            {
                m_HWTable.Observer = value;
                if(m_SharedVarTable != null)
                {
                    m_SharedVarTable.Observer = value;
                }
            }
        }

        public mxwPropertyGrid PropertyGrid
        {
            get { return m_HWTable.PropertyGrid;  }
            set 
            { 
                m_HWTable.PropertyGrid = value;
                if (m_SharedVarTable != null)
                {
                    m_SharedVarTable.PropertyGrid = value;
                }
            }
        }

        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                if (value != base.Enabled)
                {
                    // Invoke runs the change on the UI thread and waits for it when the setter is
                    // called from another thread.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new Func(() => { SetEnabled(value); }));
                    }
                    else
                    {
                        SetEnabled(value);
                    }
                }
            }
        }

        private void SetEnabled(bool value)
        {
            m_HWTable.Enabled = value;
            base.Enabled = value;
        }

        public ChannelView()
        {
            InitializeComponent();

            m_HWTable = new PropertyBagTable();
            m_HWTable.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(m_HWTable);
        }

        public void ValidateState()
        {
            Func validate = new Func(
                delegate()
                {
                    if (m_ViewType == s_SharedVarType)
                    {
                        SharedVarTable.ValidateState();
                    }
                    else
                    {
                        m_HWTable.ValidateState();
                    }
                });
            // Always goes through Invoke, so the caller blocks until the active table has
            // validated.
            this.Invoke(validate);
        }

        public void ExportToExcel()
        {
            if (m_ViewType == s_SharedVarType)
            {
                SharedVarTable.ExportToExcel();
            }
            else
            {
                m_HWTable.ExportToExcel();
            }
        }

        public void ImportFromExcel()
        {
            if (m_ViewType == s_SharedVarType)
            {
                SharedVarTable.ImportFromExcel();
            }
            else
            {
                m_HWTable.ImportFromExcel();
            }
        }

        delegate void Func();
        public void GenerateTable(List<PropertyBag> list)
        {
            // Stored even in the shared-variable view so that switching back to a hardware or
            // custom view can filter this list.
            m_AllBags = list;

            if (m_ViewType == s_SharedVarType)
            {
                return;
            }

            List<PropertyBag> bags = new List<PropertyBag>();
            foreach (PropertyBag bag in list)
            {
                if (ShowInCurrentView(bag.GetRootProperty()))
                {
                    bags.Add(bag);
                }
            }

            m_HWTable.GenerateTable(bags);
        }

        private bool ShowInCurrentView(PropertySpec ps)
        {
            if (ps == null)
            {
                return false;
            }

            // A bag matches when its root property names the current view; bags with no view name
            // belong to the hardware view. With view "A", a root named "A" shows and one named ""
            // does not; in the hardware view the reverse holds. A null root property never shows.
            if (ps.OwningViewName == m_ViewType || (m_ViewType == s_HWViewType && (ps.OwningViewName == null || ps.OwningViewName.Length == 0)))
            {
                return true;
            }

            return false;
        }      
    }
}
