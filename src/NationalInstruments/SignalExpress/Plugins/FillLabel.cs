using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins
{
	/// <summary>
	/// Label that auto resizes font to fill container
	/// </summary>
    public class FillLabel : Label
	{
    private bool m_AutoFont = true;
    /// <summary>
    /// Guards against re-entry. Assigning Text inside UpdateLabel calls the Text override, which
    /// calls UpdateLabel again.
    /// </summary>
    private bool m_InFontChange = false;
    private Control m_Parent = null;

    /// <summary>
    /// Gets or sets the boolean that indicates if the font changes automatically when resizing the label
    /// </summary>
    [Category("Appearance")]
    [Description("Boolean indicating that the font changes automatically when resizing.")]
    public bool AutoFont
    {
      set
      {
        if (m_AutoFont != value)
        {
          m_AutoFont = value;
          UpdateLabel();
        }
      }
      get
      {
        return m_AutoFont;
      }
    }

    /// <summary>
    /// Gets or sets the text to be displayed in the label
    /// </summary>
    [Category("Appearance")]
    [Description("Text to be displayed.")]
    public override string Text
    {
      get
      {
        return base.Text;
      }
      set
      {
        base.Text = value;
        UpdateLabel();
      }
    }

		/// <summary>
		/// Constructor
		/// </summary>
		public FillLabel()
		{
			TextAlign = ContentAlignment.MiddleCenter;
      AutoSize = false;
      this.ParentChanged += new EventHandler(FillLabel_ParentChanged);
      this.AutoEllipsis = true;
      MinimumSize = new Size(20, 20);
    }

    void FillLabel_ParentChanged(object sender, EventArgs e)
    {
      if (m_Parent != null)
        m_Parent.SizeChanged -= new EventHandler(Parent_SizeChanged);
      m_Parent = this.Parent;
      if (this.Parent != null)
      {
        // Takes the parent's size when attached, and follows every later resize of that parent.
        Size = Parent.Size;
        Parent.SizeChanged += new EventHandler(Parent_SizeChanged);
      }
    }

    void Parent_SizeChanged(object sender, System.EventArgs e)
    {
      Size = Parent.Size;
      
    }

    /// <summary>
    /// On size changed, invalidate minimum size
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      UpdateLabel();
    }

    /// <summary>
    /// Updates the label font to fill the label box
    /// </summary>
    private void UpdateLabel()
    {
      using (Graphics g = CreateGraphics())
      {
        if (m_AutoFont && !m_InFontChange && (Text.Length > 0))
        {
          m_InFontChange = true;
          // Resize the font to fill the container
          string[] lines = Text.Split(' ');
          // Starts at 10 points and grows in 2-point steps while the stacked words stay under the
          // height less 10 and the width less 40. For a 100 by 200 label that means under 90 high
          // and 160 wide. The loop stops once a size no longer grows.
          Font font = new Font(Font.FontFamily, 10f);
          float oldSize = 0;
          while (font.Size != oldSize)
          {
            oldSize = font.Size;
            float totalHeight = 0;
            float totalWidth = 0;
            foreach (string line in lines)
            {
              SizeF lineSize = g.MeasureString(line, font);
              totalWidth = Math.Max(lineSize.Width, totalWidth);
              totalHeight += lineSize.Height;
            }
            if ((totalHeight < (Height - 10)) && (totalWidth < (Width - 40)))
            {
              font = new Font(font.FontFamily, font.Size + 2);
            }
          }
          // Shrink the string to not overrun the width if the string
          // will fit on a single line at this size
          Font = font;
          string testString = Text;
          // Removes newline characters. The joined text replaces Text only if it fits within the
          // width less 40 at the chosen font.
          string[] splitString = testString.Split('\n');
          testString = String.Empty;
          foreach (string split in splitString)
            testString += split;
          SizeF stringSize = g.MeasureString(testString, font);
          if (stringSize.Width < (Width - 40))
          {
            Text = testString;
          }
          // Set variable to false
          m_InFontChange = false;
        }

        if (!m_AutoFont)
        {
          // Set minimum size to display text clearly.  
          SizeF size = g.MeasureString(Text, this.Font);
          // With AutoFont off, the minimum height follows the measured text height, never below 20
          // pixels, and the minimum width stays 20.
          int minHeight = (int)Math.Max(20, size.Height);
          Size minSize = new Size(20, minHeight);
          if (minSize != MinimumSize)
          {
            MinimumSize = minSize;
          }
        }
        else
        {
          MinimumSize = new Size(20, 20);
        }
      }
    }
  }
}
