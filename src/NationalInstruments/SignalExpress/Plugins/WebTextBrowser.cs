using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins
{
	/// <summary>
	/// Shows HTML, from a file or a string, in a web browser, or plain text in a read-only rich
	/// text box. Both are docked to fill the control, and each Show method makes exactly one of
	/// them visible.
	/// </summary>
	public class WebTextBrowser : System.Windows.Forms.UserControl
	{
    private System.Windows.Forms.WebBrowser m_WebBrowser;
    private System.Windows.Forms.RichTextBox m_TextBox;
    private EventItem m_Item = null;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Constructor
    /// </summary>
    public WebTextBrowser()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    /// <summary>
    /// Show an HTML discription given a file
    /// </summary>
    /// <param name="fileName">The file name</param>
    public void ShowHTMLFile(string fileName)
    {
      // A path containing "::" is taken as a topic inside a compiled help file and opened through
      // the ms-its: protocol. This matches descriptions built as file.chm::topic.html.
      if (fileName.Contains("::"))
      {
        fileName = "ms-its:" + fileName;
      }
      // Requires a non-null path that forms an absolute URI. Relative paths make the Uri
      // constructor throw.
      m_WebBrowser.Url = new Uri(fileName);
      m_WebBrowser.Visible = true;
      m_TextBox.Visible = false;
    }

    /// <summary>
    /// Show HTML as a string.  Does not work for help inside of a chm
    /// </summary>
    /// <param name="htmlString">The HTML string</param>
    public void ShowHTMLString(string htmlString)
    {
      m_WebBrowser.Visible = true;
      m_TextBox.Visible = false;
      m_WebBrowser.DocumentText = htmlString;
    }

    /// <summary>
    /// Show text in the rtf control
    /// </summary>
    /// <param name="text">The text</param>
    public void ShowRichText(string text)
    {
      m_TextBox.Text = text;
      m_WebBrowser.Visible = false;
      m_TextBox.Visible = true;
    }

    /// <summary>
    /// Get or set the message to be displayed.
    /// </summary>
    public EventItem Item
    {
      get
      {
        return m_Item;
      }
      set
      {
        // Clears the browser before switching, so an earlier page is not left behind when the new
        // item is plain text.
        m_WebBrowser.DocumentText = "";
        m_Item = value;
        if (m_Item != null)
        {
          // Message types other than these three only clear the page and leave visibility as it
          // was.
          switch (m_Item.MsgType)
          {
            case MsgType.mxwMsgTypeHTMLFile:
              ShowHTMLFile(m_Item.Details);
              break;
            case MsgType.mxwMsgTypeHTMLString:
              ShowHTMLString(m_Item.Details);
              break;
            case MsgType.mxwMsgTypeTextString:
              ShowRichText(m_Item.Details);
              break;
          }
        }
        else
        {
          // A null item clears both views but keeps the current one visible.
          m_TextBox.Text = "";
          m_WebBrowser.DocumentText = "";
        }
      }
    }

    #region Component Designer generated code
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

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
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
      this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_WebBrowser);
      this.Controls.Add(this.m_TextBox);
      this.Name = "WebTextBrowser";
      this.Size = new System.Drawing.Size(284, 232);
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
