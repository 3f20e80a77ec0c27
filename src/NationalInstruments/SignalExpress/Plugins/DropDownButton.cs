/*
 * A checkbox drawn as a push button that, while IsDropDown is true, opens a context menu below
 * itself on click and paints a Webdings glyph near its right edge. Clicking sets Checked so the
 * button looks pressed, and the menu's Closed event clears it, so the pressed look lasts exactly
 * as long as the menu is open. Menu item clicks are re-raised through ItemClicked; with IsDropDown
 * false it behaves as a plain button with centered text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins
{
  public class DropDownButton : CheckBox
  {
    private ContextMenuStrip m_DropDown;
    private bool m_IsDropDown;
    private System.ComponentModel.IContainer components;

    public DropDownButton()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      IsDropDown = true;
      Appearance = Appearance.Button;
      // AutoCheck is off, so clicks never toggle Checked; only OnClick and the menu's Closed
      // handler change it.
      AutoCheck = false;
      m_DropDown.Closed += m_DropDown_Closed;
      m_DropDown.ItemClicked += m_DropDown_ItemClicked;
    }

    public bool IsDropDown
    {
      get
      {
        return m_IsDropDown;
      }
      set
      {
        m_IsDropDown = value;
        if (value)
          TextAlign = ContentAlignment.MiddleLeft;
        else
          TextAlign = ContentAlignment.MiddleCenter;
        Invalidate();
      }
    }

    public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
    {
      Size s = base.GetPreferredSize(proposedSize);
      // Adds 10 pixels to the base width; for example, a base preferred size of 75 by 23 becomes
      // 85 by 23.
      s.Width += 10;
      return s;
    }

    /* the items of the drop down list */
    public ToolStripItemCollection Items
    {
      get
      {
        return m_DropDown.Items;
      }
    }

    public event ToolStripItemClickedEventHandler ItemClicked;

    void m_DropDown_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      // Re-raised with the menu strip as sender, not this button; nothing is raised if no handler
      // is attached.
      if (ItemClicked != null)
        ItemClicked(sender, e);
    }

    void m_DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      Checked = false;
    }

    protected override void OnClick(EventArgs e)
    {
      // Calling the base class OnClick
      base.OnClick(e);
      if (IsDropDown)
      {
        Checked = true;
        m_DropDown.Show(this, ClientRectangle.Left, ClientRectangle.Bottom);
      }
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
      // Calling the base class OnPaint
      base.OnPaint(pevent);
      if (IsDropDown)
      {
        Font wingdingFont = new Font("Webdings", 9f,
           FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(2)));
        Brush brush = Brushes.Black;
        // Placed 18 pixels left of the clip rectangle's right edge and 2 pixels below its top.
        Point point = new Point(pevent.ClipRectangle.Right - 18,
           pevent.ClipRectangle.Top + 2);
        pevent.Graphics.DrawString("6", wingdingFont, brush, point);
      }
    }

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.m_DropDown = new System.Windows.Forms.ContextMenuStrip(components);
      this.SuspendLayout();
      // 
      // m_DropDown
      // 
      this.m_DropDown.Name = "contextMenuStrip1";
      this.m_DropDown.Size = new System.Drawing.Size(61, 4);
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
