/*
 * MyStepTreeItem is a record of a step's name, icon, path and Guid. MyStepTest is a small form
 * whose two buttons drive AddMyStepDlg and ManageMyStepsDlg against one shared list of those
 * items: Add appends a new item when its dialog returns OK, and Manage replaces the list with the
 * dialog's result. StringEventArgs carries a single string for event handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins
{
    #region Tree Item For Manage Applications Dialog

    public class MyStepTreeItem
    {
        private String m_StepName;
        public String StepName
        {
            get { return m_StepName; }
            set { m_StepName = value; }
        }

        private System.Drawing.Icon m_Icon;
        public System.Drawing.Icon Icon
        {
            get { return m_Icon; }
            set { m_Icon = value; }
        }
        
        private String m_StepPath;
        public String StepPath
        {
            get { return m_StepPath; }
            set { m_StepPath = value; }
        }

        System.Guid m_ID;
        public System.Guid ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        
        /// <summary>
        /// Stores the values as given, with no checks for null or duplicates.
        /// </summary>
        public MyStepTreeItem(String name, 
                              System.Drawing.Icon icon, 
                              String path,
                              System.Guid id)
        {
            m_StepName = name;
            m_Icon = icon;
            m_StepPath = path;
            m_ID = id;
        }
    }

    #endregion // Tree Item For Manage Applications Dialog

    #region MyStepTest
    public class MyStepTest : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared by both dialogs; Manage swaps in a different list object rather than editing this
        /// one.
        /// </summary>
        private List<MyStepTreeItem> items = new List<MyStepTreeItem>();

        public MyStepTest()
        {
            System.Windows.Forms.Button btn = new System.Windows.Forms.Button();
            btn.Text = "Add";
            btn.Click += AddClick;
            Controls.Add(btn);
            
            btn = new System.Windows.Forms.Button();
            btn.Text = "Manage";
            // Offset so this button does not overlap the Add button, which stays at the default
            // location (0, 0).
            btn.Location = new Point(50, 50);
            btn.Click += manage_Click;
            Controls.Add(btn);
        }

        void AddClick(object sender, EventArgs e)
        {
            AddMyStepDlg dlg = new AddMyStepDlg();
            dlg.Init(items, "NewStep");

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Each added item gets a fresh Guid, so items remain distinct even with equal
                // names and paths; the icon is always the IDI_SHARED_VAR resource.
                System.Guid guid = Guid.NewGuid();
                MyStepTreeItem item = new MyStepTreeItem( dlg.StepName,
                    NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_SHARED_VAR, dlg.StepPath, guid);
                items.Add(item);
            }
        }

        void manage_Click(object sender, EventArgs e)
        {
            ManageMyStepsDlg dlg = new ManageMyStepsDlg();
            dlg.Init(items);

            // The dialog result is ignored: the list is replaced by dlg.Items whether the user
            // confirms or cancels.
            dlg.ShowDialog();
            items.Clear();
            items = dlg.Items;
        }
    }
    #endregion // MyStepTest
    /// <summary>
    /// Wraps one string that handlers can read and also overwrite.
    /// </summary>
    public class StringEventArgs : EventArgs
    {
        private string m_String;

        public string String
        {
            get{ return m_String; }
            set{ m_String = value; }
        }

        public StringEventArgs(string str)
        {
            m_String = str;
        }
    }
}
