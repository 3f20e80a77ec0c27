using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The cell of a TreeGridColumn: it indents its text by the node's level and draws the tree
    /// lines, the expand glyph and the node's image before it. A click on the glyph expands or
    /// collapses the node.
    /// </summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
        private const int IndentWidth = 20;
        private const int GlyphSize = 9;
        private const int ImageWidth = 18;

        public TreeGridNode OwningNode
        {
            get { return OwningRow as TreeGridNode; }
        }

        /// <summary>
        /// The width of the indent, the glyph column and the image.
        /// </summary>
        private int GetIndent(TreeGridNode node)
        {
            if (node == null || node.Flattened)
                return node != null && node.Image != null ? ImageWidth : 0;
            return node.Level * IndentWidth + (node.Image != null ? ImageWidth : 0);
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            Size size = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
            size.Width += GetIndent(OwningNode);
            return size;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            TreeGridNode node = OwningNode;
            if (node == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            int indent = GetIndent(node);
            Padding padding = cellStyle.Padding;
            cellStyle.Padding = new Padding(padding.Left + indent, padding.Top, padding.Right, padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            cellStyle.Padding = padding;

            int glyphLeft = cellBounds.Left + (node.Level - 1) * IndentWidth + (IndentWidth - GlyphSize) / 2;
            int middle = cellBounds.Top + cellBounds.Height / 2;
            TreeGridView grid = node._grid;

            if (!node.Flattened && grid != null && grid.ShowLines)
            {
                using (Pen pen = new Pen(SystemColors.ControlDark))
                {
                    pen.DashStyle = DashStyle.Dot;
                    int lineX = glyphLeft + GlyphSize / 2;
                    graphics.DrawLine(pen, lineX, middle, lineX + IndentWidth / 2, middle);
                    bool last = node.Parent == null || node.Index == node.Parent.Nodes.Count - 1;
                    bool first = node.Parent == null || (node.Parent.IsRoot && node.Index == 0);
                    graphics.DrawLine(pen, lineX, first ? middle : cellBounds.Top, lineX, last ? middle : cellBounds.Bottom);
                    // The lines of the ancestors that have siblings below them.
                    TreeGridNode ancestor = node.Parent;
                    int x = lineX - IndentWidth;
                    while (ancestor != null && !ancestor.IsRoot)
                    {
                        if (ancestor.Parent != null && ancestor.Index < ancestor.Parent.Nodes.Count - 1)
                            graphics.DrawLine(pen, x, cellBounds.Top, x, cellBounds.Bottom);
                        ancestor = ancestor.Parent;
                        x -= IndentWidth;
                    }
                }
            }

            if (!node.Flattened && node.HasChildren)
            {
                Rectangle glyph = new Rectangle(glyphLeft, middle - GlyphSize / 2, GlyphSize - 1, GlyphSize - 1);
                graphics.FillRectangle(SystemBrushes.Window, glyph);
                graphics.DrawRectangle(SystemPens.ControlDark, glyph);
                graphics.DrawLine(SystemPens.ControlText, glyph.Left + 2, middle, glyph.Right - 2, middle);
                if (!node.IsExpanded)
                    graphics.DrawLine(SystemPens.ControlText, glyph.Left + GlyphSize / 2, glyph.Top + 2, glyph.Left + GlyphSize / 2, glyph.Bottom - 2);
            }

            Image image = node.Image;
            if (image != null)
            {
                int imageLeft = cellBounds.Left + indent - ImageWidth;
                graphics.DrawImage(image, new Rectangle(imageLeft, middle - 8, 16, 16));
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            TreeGridNode node = OwningNode;
            if (node != null && !node.Flattened && node.HasChildren)
            {
                int glyphLeft = (node.Level - 1) * IndentWidth;
                if (e.X >= glyphLeft && e.X < glyphLeft + IndentWidth)
                {
                    // Mouse moves are kept from the grid until the button is released, so the
                    // toggle does not turn into a selection drag.
                    node._grid._inExpandCollapseMouseCapture = true;
                    if (node.IsExpanded)
                        node.Collapse();
                    else
                        node.Expand();
                    return;
                }
            }
            base.OnMouseDown(e);
        }
    }
}
