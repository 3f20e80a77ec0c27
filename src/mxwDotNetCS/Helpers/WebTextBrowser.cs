/*
 * Shows an item's Details either in an embedded web browser or in a read-only rich text box,
 * depending on the item's MsgType. Both controls are docked to fill the same area, so only their
 * Visible flags decide which one the user sees; the text box starts hidden. Setting Item first
 * blanks the browser document, then loads the new content and swaps visibility.
 */
using System;
using System.Windows.Forms;

#pragma warning disable 1591

namespace mxwDotNetCS.Helpers
{
	/// <summary>
	/// This control provides a control that you can feed with text (html or plain text)
	/// and it will display it without any justification.
	/// </summary>
	public class WebTextBrowser : UserControl
	{
		#region Member Variables
		private EventItem m_Item;
		#endregion 

		#region Properties
		public EventItem Item
		{
			get { return m_Item; }
			set { 
				// Blanking first means a null item or an unhandled type never leaves the previous
				// item's HTML showing in the browser.
				m_WebBrowser.DocumentText = "";
				m_Item = value;
                if (m_Item != null)
                {
                    switch (m_Item.MsgType)
                    {
                        case MsgType.mxwMsgTypeHTMLFile:
                            // Details is treated as an address here; a string the Uri constructor
                            // rejects throws before the visibility changes.
                            m_WebBrowser.Url = new System.Uri(m_Item.Details);
                            m_WebBrowser.Visible = true;
                            m_TextBox.Visible = false;
                            break;
                        case MsgType.mxwMsgTypeHTMLString:
                            m_WebBrowser.Visible = true;
                            m_TextBox.Visible = false;
                            m_WebBrowser.DocumentText = m_Item.Details;
                            break;
                        case MsgType.mxwMsgTypeTextString:
                            m_TextBox.Text = m_Item.Details;
                            m_WebBrowser.Visible = false;
                            m_TextBox.Visible = true;
                            break;
                        // Other types change neither visibility nor the text box, so a previously
                        // shown plain text stays visible.
                        default:
                            break;
                    }
                }
                else
                {
                    // A null item empties both controls but leaves whichever one was visible still
                    // visible.
                    m_TextBox.Text =  "";
                    m_WebBrowser.DocumentText = "";
                }
            }
		}
		#endregion
		#region Windows Form Designer generated code	

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser m_WebBrowser;
        private RichTextBox m_TextBox;

        public WebTextBrowser()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
		#endregion

        private void InitializeComponent()
        {
            this.m_WebBrowser = new System.Windows.Forms.WebBrowser();
            this.m_TextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_WebBrowser
            // 
            this.m_WebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_WebBrowser.Location = new System.Drawing.Point(0, 0);
            this.m_WebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_WebBrowser.Name = "m_WebBrowser";
            this.m_WebBrowser.Size = new System.Drawing.Size(284, 232);
            this.m_WebBrowser.TabIndex = 0;
            // 
            // m_TextBox
            // 
            this.m_TextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TextBox.Location = new System.Drawing.Point(0, 0);
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.ReadOnly = true;
            this.m_TextBox.Size = new System.Drawing.Size(284, 232);
            this.m_TextBox.TabIndex = 1;
            this.m_TextBox.Text = "";
            this.m_TextBox.Visible = false;
            // 
            // WebTextBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_WebBrowser);
            this.Controls.Add(this.m_TextBox);
            this.Name = "WebTextBrowser";
            this.Size = new System.Drawing.Size(284, 232);
            this.ResumeLayout(false);

        }
	}
}
#pragma warning restore 1591
