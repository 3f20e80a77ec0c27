/*
 * Dialog that hosts a read-only property table filled by its owner grid during an import. Done
 * stays disabled from the moment the dialog is shown until the owner raises AfterImport; clicking
 * it then clears the table and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class ImportProgress : Form
    {
        public ImportProgress(mxwDataGrid owner)
        {
            InitializeComponent();
            m_Owner = owner;
            m_Owner.AfterImport += new EventHandler(m_Owner_AfterImport);
            m_ImportTable.EnableEditing = false;
            // The table reports through the observer of the task kept under key -1, which
            // TaskManager creates if absent.
            mxwTask task = TaskManager.Manager.GetTask(-1);
            m_ImportTable.Observer = task.Observer;

            this.m_Done.Click +=new EventHandler(m_Done_Click);

            m_ImportInfo.Text = Properties.Resources.IDS_IMPORT_INFO;
            m_Done.Text = Properties.Resources.IDS_DONE;

            this.Text = Properties.Resources.IDS_IMPORT_TITLE; 
        }

        void m_Done_Click(object sender, EventArgs e)
        {
            // Clears the table rows before closing.
            m_ImportTable.GenerateTable(new List<PropertyBag>());
            this.Close();
        }

        void m_Owner_AfterImport(object sender, EventArgs e)
        {
            m_Done.Enabled = true;
        }

        mxwDataGrid m_Owner;
        public PropertyBagTable ImportTable
        {
            get { return m_ImportTable; }
        }

        protected override void OnShown(EventArgs e)
        {
            m_Done.Enabled = false;
            base.OnShown(e);
        }
    }
}
