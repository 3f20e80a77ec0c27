/*
 * A details window that shows one EventItem in a WebTextBrowser filling its whole client area.
 * Item only passes through to that browser, which is the only place the item is held. When the
 * user closes the window it is hidden instead, so the same instance and its item stay alive to be
 * shown again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class EventDetails : System.Windows.Forms.Form
    {
        #region Object model
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private WebTextBrowser m_TextForm;          // Shows the results
        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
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
            this.m_TextForm = new WebTextBrowser();
            this.SuspendLayout();

            this.m_TextForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TextForm.Location = new System.Drawing.Point(0, 0);
            this.m_TextForm.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_TextForm.Name = "m_TextForm";
            this.m_TextForm.Size = new System.Drawing.Size(433, 373);
            this.m_TextForm.TabIndex = 0;

            //
            // EventDetails
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 373);

            this.Controls.Add(this.m_TextForm);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EventDetails";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = Properties.Resources.IDS_EVENT_PROPERTIES;

            this.FormClosing += new FormClosingEventHandler(EventDetails_FormClosing);
            this.ResumeLayout(false);
        }

        public EventDetails()
        {
            // Runs before InitializeComponent, so it comes before any control is built.
            DotNetCSHelpers.Initialize();

            InitializeComponent();
            // Overwrites the title InitializeComponent set from the properties resource, so the
            // window shows the dialog-title resource.
            this.Text = Properties.Resources.IDS_EVENT_DLG_TITLE;
        }

        #endregion

        #region Accessors

        public EventItem Item
        {
            get
            {
                return m_TextForm.Item;
            }
            set
            {
                m_TextForm.Item = value;
            }
        }
        #endregion

        #region Event Handlers

        private void EventDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // User cannot close this window
                // but he can hide it
                this.Hide();
                // Cancelling is what keeps the form from being disposed. Other close reasons are
                // not cancelled, so the form closes.
                e.Cancel = true;
            }
        }
#endregion
    }
}
