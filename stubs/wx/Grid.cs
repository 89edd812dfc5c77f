// Stand-in for the wx.NET binding (namespace wx): a grid of text cells, drawn with Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using WF = System.Windows.Forms;

namespace wx
{
    public class Grid : Window
    {
        /// <summary>
        /// Draws the cells and keeps the selection, a block between the cell where the left button
        /// went down and the cell under the mouse.
        /// </summary>
        private class Cells : WF.Panel
        {
            internal readonly List<string[]> rows = new List<string[]>();
            internal int columns, columnWidth = 80, rowHeight = 20, columnLabels = 20, rowLabels = 40;
            internal Rectangle? selection;
            private Point anchor;
            internal Grid owner;

            public Cells()
            {
                AutoScroll = true;
                DoubleBuffered = true;
                BackColor = SystemColors.Window;
            }

            internal void Refit()
            {
                AutoScrollMinSize = new Size(rowLabels + columns * columnWidth, columnLabels + rows.Count * rowHeight);
                Invalidate();
            }

            private Point CellAt(Point p)
            {
                p.Offset(-AutoScrollPosition.X - rowLabels, -AutoScrollPosition.Y - columnLabels);
                return new Point(p.X < 0 ? -1 : p.X / columnWidth, p.Y < 0 ? -1 : p.Y / rowHeight);
            }

            internal bool Selected(int col, int row) { return selection != null && selection.Value.Contains(col, row); }

            private bool IsCell(Point c) { return c.X >= 0 && c.X < columns && c.Y >= 0 && c.Y < rows.Count; }

            protected override void OnMouseDown(WF.MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Focus();
                Point cell = CellAt(e.Location);
                if (!IsCell(cell)) return;
                if (e.Button == WF.MouseButtons.Right)
                    owner.Raise(EvtGridRightClick, owner.ID, new GridEvent(e.Location));
                else if (e.Button == WF.MouseButtons.Left)
                {
                    anchor = cell;
                    Select(cell);
                }
            }

            protected override void OnMouseMove(WF.MouseEventArgs e)
            {
                base.OnMouseMove(e);
                Point cell = CellAt(e.Location);
                if (e.Button == WF.MouseButtons.Left && selection != null && IsCell(cell)) Select(cell);
            }

            private void Select(Point cell)
            {
                selection = Rectangle.FromLTRB(Math.Min(anchor.X, cell.X), Math.Min(anchor.Y, cell.Y),
                                               Math.Max(anchor.X, cell.X) + 1, Math.Max(anchor.Y, cell.Y) + 1);
                Invalidate();
            }

            /// <summary>
            /// Only the cells are drawn; the label strips are left blank, unlike wx, which shows
            /// column letters and row numbers there.
            /// </summary>
            protected override void OnPaint(WF.PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.TranslateTransform(AutoScrollPosition.X + rowLabels, AutoScrollPosition.Y + columnLabels);
                StringFormat centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                for (int r = 0; r < rows.Count; r++)
                    for (int c = 0; c < columns; c++)
                    {
                        Rectangle box = new Rectangle(c * columnWidth, r * rowHeight, columnWidth, rowHeight);
                        if (Selected(c, r)) e.Graphics.FillRectangle(SystemBrushes.Highlight, box);
                        e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
                        e.Graphics.DrawString(rows[r][c], Font, Selected(c, r) ? SystemBrushes.HighlightText : SystemBrushes.WindowText, box, centred);
                    }
            }
        }

        private int batches;

        public Grid(Window parent, Point pos, Size size, long style)
            : base(parent, -1, new Cells(), pos, size)
        {
            Table.owner = this;
        }

        private Cells Table { get { return (Cells)control; } }

        public void CreateGrid(int rows, int cols)
        {
            Table.columns = cols;
            AppendRows(rows);
        }

        /// <summary>
        /// resizeExisting is ignored: every column shares one width, so existing columns always
        /// change, unlike wx when it is false.
        /// </summary>
        public void SetDefaultColSize(int width, bool resizeExisting)
        {
            Table.columnWidth = width;
            Table.Refit();
        }

        /// <summary>0 hides the column labels (wxHORIZONTAL) or the row labels (wxVERTICAL).</summary>
        public void SetLabelSize(int orient, int size)
        {
            if (orient == wxHORIZONTAL) Table.columnLabels = size;
            else Table.rowLabels = size;
            Table.Refit();
        }

        /// <summary>
        /// Setting this does nothing; there is no cell editor here at all, so cells are never
        /// edited in place, unlike a wx grid made editable.
        /// </summary>
        public bool Editable { set { } }

        /// <summary>The cells are redrawn by the message loop after the caller returns; the outermost EndBatch refits them.</summary>
        public void BeginBatch() { batches++; }

        public void EndBatch()
        {
            if (--batches == 0) Table.Refit();
        }

        public void AppendRows(int count)
        {
            for (int i = 0; i < count; i++)
            {
                string[] row = new string[Table.columns];
                for (int c = 0; c < row.Length; c++) row[c] = "";
                Table.rows.Add(row);
            }
            Table.Refit();
        }

        public void DeleteRows(int pos) { DeleteRows(pos, 1); }

        public void DeleteRows(int pos, int num)
        {
            Table.rows.RemoveRange(pos, num);
            Table.Refit();
        }

        public int NumberRows { get { return Table.rows.Count; } }

        public void SetCellValue(int row, int col, string value)
        {
            Table.rows[row][col] = value;
            Table.Invalidate();
        }

        public string GetCellValue(int row, int col) { return Table.rows[row][col]; }

        public bool IsSelection { get { return Table.selection != null; } }

        public bool IsInSelection(int row, int col) { return Table.Selected(col, row); }

        /// <summary>Selects cells as a user would with the mouse; called by the tests.</summary>
        public void SelectBlock(int topRow, int leftCol, int bottomRow, int rightCol)
        {
            Table.selection = Rectangle.FromLTRB(leftCol, topRow, rightCol + 1, bottomRow + 1);
            Table.Invalidate();
        }
    }
}
