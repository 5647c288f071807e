/*
 * Paints a light, textured look for a form and its DataGridView: the constructor sets the form's
 * colors, and the paint methods are meant to be called from Paint or CellPainting handlers. For
 * each border strip, a texture resource is tiled into a temporary bitmap sized to the target,
 * which is then drawn onto the event's Graphics. Corner images are drawn over the strip ends. The
 * two CellPainting methods draw their own frame and content and then set Handled, so the grid
 * skips its default painting of that cell.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using NFmobile.Properties;

namespace NFmobile
{
    class Skin
    {

        /// <summary>
        /// Text color, which the constructor also copies to the form's ForeColor.
        /// </summary>
        public Color colorText;
	/// <summary>
	/// Background color, used both for the form's BackColor and by paintBg, so the form and the
	/// painted areas match.
	/// </summary>
	public Color colorBg;

        /// <summary>
        /// Sets both colors and applies them to the form straight away, so the form is themed as
        /// soon as this object exists.
        /// </summary>
        public Skin(Form main)
        {
            colorBg = Color.FromArgb(242, 242, 242);
            colorText = Color.FromArgb(80, 80, 80);

            main.ForeColor = colorText;
            main.BackColor = colorBg;
        }

        /// <summary>
        /// Fills a rectangle with colorBg that starts at the clip rectangle's origin, painting only
        /// the area the Paint event asked for.
        /// </summary>
        public void paintBg(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(colorBg))
            {
                // The last two arguments are the clip rectangle's Right and Bottom, passed where
                // FillRectangle takes a width and height.
                e.Graphics.FillRectangle(brush, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Right, e.ClipRectangle.Bottom);
            }
        }


        /// <summary>
        /// Draws a framed box of the given size at the origin. The header is 4 px tall, the footer
        /// 3 px, and each side edge 4 px wide. For example, with width 200 and height 100, the
        /// right edge goes at x 196, the footer at y 97 and the bottom corners at y 96.
        /// </summary>
        public void paintGridBg(PaintEventArgs e, int width, int height)
        {
            // header
            Image headerBox = new Bitmap(width, 4);
            // Tiling into an offscreen bitmap first gives a strip of exactly the needed length,
            // which can then be placed with a single DrawImage.
            Graphics tile = Graphics.FromImage(headerBox);
            TextureBrush brush = new TextureBrush(Resources.cell_header, WrapMode.Tile);
            tile.FillRectangle(brush, 0, 0, width, 4);
            brush.Dispose();
            tile.Dispose();

            // footer
            Image footerBox = new Bitmap(width, 3);
            Graphics tile2 = Graphics.FromImage(footerBox);
            TextureBrush brush2 = new TextureBrush(Resources.cell_footer, WrapMode.Tile);
            tile2.FillRectangle(brush2, 0, 0, width, 3);
            brush2.Dispose();
            tile2.Dispose();

            // right edge
            Image rightWallBox = new Bitmap(4, height);
            Graphics tile3 = Graphics.FromImage(rightWallBox);
            TextureBrush brush3 = new TextureBrush(Resources.cell_border_right, WrapMode.Tile);
            tile3.FillRectangle(brush3, 0, 0, 4, height);
            brush3.Dispose();
            tile3.Dispose();

            // left edge
            Image leftWallBox = new Bitmap(4, height);
            Graphics tile4 = Graphics.FromImage(leftWallBox);
            TextureBrush brush4 = new TextureBrush(Resources.border_left, WrapMode.Tile);
            tile4.FillRectangle(brush4, 0, 0, 4, height);
            brush4.Dispose();
            tile4.Dispose();

            // Draw top bar
            e.Graphics.DrawImage(headerBox, 0, 0);

            // Draw left edge
            e.Graphics.DrawImage(leftWallBox, 0, 0);

            // Draw right edge
            e.Graphics.DrawImage(rightWallBox, width - 4, 0);

            // Draw bottom
            e.Graphics.DrawImage(footerBox, 0, height - 3);

            // Draw top left corner
            e.Graphics.DrawImage(Resources.corner_top_left, 0, 0);

            // Draw top right corner
            e.Graphics.DrawImage(Resources.corner_top_right, width - 4, 0);

            // Draw bottom left corner
            e.Graphics.DrawImage(Resources.corner_bottom_left, 0, height - 4);

            // Draw bottom right corner
            e.Graphics.DrawImage(Resources.corner_bottom_right, width - 4, height - 4);

            // The temporary bitmaps are disposed only after all drawing on e.Graphics is done,
            // because the DrawImage calls above still read them.
            headerBox.Dispose();
            footerBox.Dispose();
            rightWallBox.Dispose();
            leftWallBox.Dispose();
        }

        /// <summary>
        /// Paints one column header cell. A sorted column gets a pale green fill instead of white.
        /// Only the first column gets the left edge and top-left corner, and only the column
        /// flagged lastColumn gets the right edge, so the whole header row reads as one framed bar.
        /// </summary>
        public void paintGridHeader(DataGridViewCellPaintingEventArgs e, bool lastColumn, bool hasRows, bool sortedColumn)
        {
            Rectangle bounds = e.CellBounds;

            // header
            Image headerBox = new Bitmap(bounds.Width, 4);
            // The header strip is the width of this cell, so drawn across every header cell it
            // forms one continuous top bar.
            Graphics tile = Graphics.FromImage(headerBox);
            TextureBrush brush = new TextureBrush(Resources.cell_header, WrapMode.Tile);
            tile.FillRectangle(brush, 0, 0, e.CellBounds.Width, 4);
            brush.Dispose();
            tile.Dispose();

            // right edge
            Image rightWallBox = new Bitmap(4, e.CellBounds.Height);
            Graphics tile3 = Graphics.FromImage(rightWallBox);
            TextureBrush brush3 = new TextureBrush(Resources.cell_border_right, WrapMode.Tile);
            tile3.FillRectangle(brush3, 0, 0, 4, e.CellBounds.Height);
            brush3.Dispose();
            tile3.Dispose();

            // left edge
            Image leftWallBox = new Bitmap(4, e.CellBounds.Height);
            Graphics tile4 = Graphics.FromImage(leftWallBox);
            TextureBrush brush4 = new TextureBrush(Resources.border_left, WrapMode.Tile);
            tile4.FillRectangle(brush4, 0, 0, 4, e.CellBounds.Height);
            brush4.Dispose();
            tile4.Dispose();

            // Draw header background
            if (!sortedColumn)
            {
                // The fill is drawn before the strips so the strips sit on top of it.
                e.Graphics.FillRectangle(Brushes.White, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
            }
            else // different color if column is sorted
            {
                using (SolidBrush sortedBrush = new SolidBrush(Color.FromArgb(240, 248, 240)))
                {
                    e.Graphics.FillRectangle(sortedBrush, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                }
            }

            // Draw top bar
            e.Graphics.DrawImage(headerBox, e.CellBounds.X, e.CellBounds.Y);

            // With no rows, no cell paints a top line below the header, so a gray line is drawn on
            // the header's bottom pixel row (Y + Height - 1) to close it off.
            if (!hasRows)
            {
                using (Pen line = new Pen(Color.FromArgb(192, 192, 192)))
                {
                    e.Graphics.DrawLine(line, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.X + e.CellBounds.Width, e.CellBounds.Y + e.CellBounds.Height - 1);
                }
            }

            if (e.ColumnIndex == 0) // if first column
            {
                // Draw left edge
                e.Graphics.DrawImageUnscaled(leftWallBox, e.CellBounds.X, e.CellBounds.Y);
                // The corner is drawn after the left edge so it covers the edge's top end.
                e.Graphics.DrawImageUnscaled(Resources.corner_top_left, e.CellBounds.X, e.CellBounds.Y, 4, 4);
            }

            if (lastColumn) // if last column
            {
                // Draw right edge
                e.Graphics.DrawImageUnscaled(rightWallBox, e.CellBounds.X + e.CellBounds.Width - 4, e.CellBounds.Y);
                // The right edge and corner go 4 px in from the cell's right side, so they stay
                // inside the cell bounds.
                e.Graphics.DrawImageUnscaled(Resources.corner_top_right, e.CellBounds.X + e.CellBounds.Width - 4, e.CellBounds.Y, 4, 4);
            }

            headerBox.Dispose();
            rightWallBox.Dispose();
            leftWallBox.Dispose();

            // Text and the sort glyph are painted last, over the custom background.
            e.PaintContent(e.CellBounds);
            // Tells the grid the cell is fully painted, so its default header painting does not
            // overwrite this.
            e.Handled = true;
        }

        /// <summary>
        /// Paints one body cell. Every cell gets a white fill, the top bar and a gray internal line
        /// along its top. Only outer cells get side edges, and only the last row gets the footer
        /// and bottom corners. A difficulty cell with a value shows a colored dot instead of its
        /// text.
        /// </summary>
        public void paintGridCell(DataGridViewCellPaintingEventArgs e, bool lastRow, bool lastColumn, bool isDifficulty, Settings s)
        {
            // Draw backgrounds to add internal horizontal borders
            // Backgrounds have to be drawn first to fix ugly black hole issue
            e.Graphics.FillRectangle(Brushes.White, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);

            // header
            Image headerBox = new Bitmap(e.CellBounds.Width, 4);
            Graphics tile = Graphics.FromImage(headerBox);
            TextureBrush brush = new TextureBrush(Resources.cell_header, WrapMode.Tile);
            tile.FillRectangle(brush, 0, 0, e.CellBounds.Width, 4);
            brush.Dispose();
            tile.Dispose();

            // footer
            Image footerBox = new Bitmap(e.CellBounds.Width, 3);
            Graphics tile2 = Graphics.FromImage(footerBox);
            TextureBrush brush2 = new TextureBrush(Resources.cell_footer, WrapMode.Tile);
            tile2.FillRectangle(brush2, 0, 0, e.CellBounds.Width, 3);
            brush2.Dispose();
            tile2.Dispose();

            // right edge
            Image rightWallBox = new Bitmap(4, e.CellBounds.Height);
            Graphics tile3 = Graphics.FromImage(rightWallBox);
            TextureBrush brush3 = new TextureBrush(Resources.cell_border_right, WrapMode.Tile);
            tile3.FillRectangle(brush3, 0, 0, 4, e.CellBounds.Height);
            brush3.Dispose();
            tile3.Dispose();

            // left edge
            Image leftWallBox = new Bitmap(4, e.CellBounds.Height);
            Graphics tile4 = Graphics.FromImage(leftWallBox);
            TextureBrush brush4 = new TextureBrush(Resources.border_left, WrapMode.Tile);
            tile4.FillRectangle(brush4, 0, 0, 4, e.CellBounds.Height);
            brush4.Dispose();
            tile4.Dispose();

            // Draw top bar
            e.Graphics.DrawImage(headerBox, e.CellBounds.X, e.CellBounds.Y);

            if (e.ColumnIndex == 0) // if first column
            {
                // Draw left edge
                e.Graphics.DrawImageUnscaled(leftWallBox, e.CellBounds.X, e.CellBounds.Y);
            }

            // The right edge depends on the lastColumn flag from the caller, unlike the left edge,
            // which checks ColumnIndex directly.
            if (lastColumn)
            {
                // Draw right edge
                e.Graphics.DrawImageUnscaled(rightWallBox, e.CellBounds.X + e.CellBounds.Width - 4, e.CellBounds.Y);
            }

            // Draw top internal border
            using (Pen line = new Pen(Color.FromArgb(192, 192, 192)))
            {
                // The line is inset 2 px at each end so it does not cut across the outer edge
                // images.
                e.Graphics.DrawLine(line, e.CellBounds.X + 2, e.CellBounds.Y, e.CellBounds.X + e.CellBounds.Width - 2, e.CellBounds.Y);
            }

            // Only the last row closes the frame. Other rows are separated just by the internal
            // top line of the row below.
            if (lastRow)
            {
                // Draw bottom
                e.Graphics.DrawImage(footerBox, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 3);

                // The bottom corners are drawn after the footer so they cover its ends.
                if (e.ColumnIndex == 0) // if first column
                {
                    // Draw bottom left corner
                    e.Graphics.DrawImage(Resources.corner_bottom_left, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 4);
                }

                if (lastColumn) // if last column
                {
                    // Draw bottom right corner
                    e.Graphics.DrawImage(Resources.corner_bottom_right, e.CellBounds.X + e.CellBounds.Width - 4, e.CellBounds.Y + e.CellBounds.Height - 4);
                }
            }

            // These are disposed before the dot or content is drawn, and the drawing after this
            // point does not use them.
            headerBox.Dispose();
            footerBox.Dispose();
            rightWallBox.Dispose();
            leftWallBox.Dispose();

            if (isDifficulty) // Draw dots if difficulty column
            {
                // An empty or null value skips the dots and falls through to normal content
                // painting.
                if (e.Value != null && e.Value.ToString() != "")
                {
                    // The thresholds are checked in ascending order and the first match wins. For
                    // example, if difEasy were 3, difMedium 6 and difHard 9, a value of 5 gives a
                    // yellow dot and 9 a red one. A value that is not a whole number makes
                    // int.Parse throw.
                    if (int.Parse(e.Value.ToString()) < s.difEasy)
                    {
                        // The dot sits 20 px from the cell's left side and is centered vertically
                        // for a 16 px tall image. For example, a 30 px tall cell gives a vertical
                        // offset of (30 - 16) / 2 = 7.
                        e.Graphics.DrawImage(Resources.dot_green, e.CellBounds.X + 20, e.CellBounds.Y + ((e.CellBounds.Height - 16f) / 2f));
                    }
                    else if (int.Parse(e.Value.ToString()) < s.difMedium)
                    {
                        e.Graphics.DrawImage(Resources.dot_yellow, e.CellBounds.X + 20, e.CellBounds.Y + ((e.CellBounds.Height - 16f) / 2f));
                    }
                    else if (int.Parse(e.Value.ToString()) < s.difHard)
                    {
                        e.Graphics.DrawImage(Resources.dot_orange, e.CellBounds.X + 20, e.CellBounds.Y + ((e.CellBounds.Height - 16f) / 2f));
                    }
                    else
                    {
                        e.Graphics.DrawImage(Resources.dot_red, e.CellBounds.X + 20, e.CellBounds.Y + ((e.CellBounds.Height - 16f) / 2f));
                    }
                }
                else
                {
                    // Empty difficulty cells still get their normal content painting.
                    e.PaintContent(e.CellBounds);
                }
            }
            else
            {
                e.PaintContent(e.CellBounds);
            }
            // Set on every path. In the dot branches this also means the cell's text is never
            // drawn, so the dot replaces it.
            e.Handled = true;
        }
    }
}
