// Stand-in for the wx.NET binding (namespace wx): box and grid sizers laying out Windows Forms controls.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace wx
{
    public abstract class Sizer
    {
        /// <summary>A window or sizer with its share of room, flags and border.</summary>
        internal class Item
        {
            internal Window window;
            internal Sizer sizer;
            internal int proportion, flag, border;
            internal bool shown = true;

            private int Border(int side) { return (flag & side) != 0 ? border : 0; }

            /// <summary>The size given at creation where it was not -1, else the preferred size, plus the border.</summary>
            internal Size Min
            {
                get
                {
                    Size inner;
                    if (sizer != null) inner = sizer.CalcMin();
                    else
                    {
                        Size best = window.BestSize;
                        inner = new Size(window.initialSize.Width != -1 ? window.initialSize.Width : best.Width,
                                         window.initialSize.Height != -1 ? window.initialSize.Height : best.Height);
                    }
                    return inner + new Size(Border(Window.wxLEFT) + Border(Window.wxRIGHT), Border(Window.wxTOP) + Border(Window.wxBOTTOM));
                }
            }

            /// <summary>Places the item in its cell: grown to fill it, centred or at its start, less the border.</summary>
            internal void Place(Rectangle cell, int orient)
            {
                Size min = Min;
                Rectangle r = cell;
                bool grow = (flag & Window.wxGROW) != 0, centre = (flag & Window.wxALIGN_CENTRE) != 0;
                if (orient == Window.wxHORIZONTAL && !grow)
                {
                    r.Height = Math.Min(min.Height, cell.Height);
                    if (centre) r.Y += (cell.Height - r.Height) / 2;
                }
                else if (orient == Window.wxVERTICAL && !grow)
                {
                    r.Width = Math.Min(min.Width, cell.Width);
                    if (centre) r.X += (cell.Width - r.Width) / 2;
                }
                r = Rectangle.FromLTRB(r.Left + Border(Window.wxLEFT), r.Top + Border(Window.wxTOP),
                                       r.Right - Border(Window.wxRIGHT), r.Bottom - Border(Window.wxBOTTOM));
                if (sizer != null) sizer.SetDimension(r);
                else window.control.Bounds = r;
            }
        }

        internal readonly List<Item> items = new List<Item>();
        private Rectangle area;

        public void Add(Window window, int proportion, int flag, int border)
        {
            items.Add(new Item { window = window, proportion = proportion, flag = flag, border = border });
        }

        public void Add(Sizer sizer, int proportion, int flag, int border)
        {
            items.Add(new Item { sizer = sizer, proportion = proportion, flag = flag, border = border });
        }

        /// <summary>The window's client size becomes the sizer's minimum.</summary>
        public void Fit(Window window)
        {
            window.control.MinimumSize = Size.Empty;
            window.control.ClientSize = CalcMin();
        }

        /// <summary>The window can't be made smaller than the sizer's minimum.</summary>
        public void SetSizeHints(Window window)
        {
            window.control.MinimumSize = window.ClientToWindow(CalcMin());
        }

        /// <summary>A hidden item takes no room.</summary>
        public void Show(Window window, bool show)
        {
            foreach (Item item in items)
                if (item.window == window) item.shown = show;
            window.control.Visible = show;
        }

        public void Layout() { SetDimension(area); }

        internal List<Item> Shown
        {
            get { return items.FindAll(item => item.shown); }
        }

        internal abstract Size CalcMin();

        internal virtual void SetDimension(Rectangle r) { area = r; }
    }

    /// <summary>Items follow each other along the orientation; room beyond the minimums is shared by proportion.</summary>
    public class BoxSizer : Sizer
    {
        private readonly int orient;

        public BoxSizer(int orient) { this.orient = orient; }

        private int Along(Size s) { return orient == Window.wxHORIZONTAL ? s.Width : s.Height; }
        private int Across(Size s) { return orient == Window.wxHORIZONTAL ? s.Height : s.Width; }

        internal override Size CalcMin()
        {
            int along = 0, across = 0;
            foreach (Item item in Shown)
            {
                along += Along(item.Min);
                across = Math.Max(across, Across(item.Min));
            }
            return orient == Window.wxHORIZONTAL ? new Size(along, across) : new Size(across, along);
        }

        internal override void SetDimension(Rectangle r)
        {
            base.SetDimension(r);
            List<Item> shown = Shown;
            int extra = Along(r.Size) - Along(CalcMin()), proportions = 0, at = 0;
            foreach (Item item in shown) proportions += item.proportion;
            foreach (Item item in shown)
            {
                int length = Along(item.Min);
                if (item.proportion > 0 && extra > 0)
                {
                    int share = extra * item.proportion / proportions;
                    length += share;
                    extra -= share;
                    proportions -= item.proportion;
                }
                item.Place(orient == Window.wxHORIZONTAL ? new Rectangle(r.X + at, r.Y, length, r.Height)
                                                  : new Rectangle(r.X, r.Y + at, r.Width, length), orient);
                at += length;
            }
        }
    }

    /// <summary>Cols columns and as many rows as the items need, every cell the size of the largest minimum.</summary>
    public class GridSizer : Sizer
    {
        private readonly int cols, vgap, hgap;

        /// <summary>
        /// rows is ignored and cols is used as given, unlike wx, which works out the column count
        /// from rows and the number of items when cols is 0.
        /// </summary>
        public GridSizer(int rows, int cols, int vgap, int hgap)
        {
            this.cols = cols;
            this.vgap = vgap;
            this.hgap = hgap;
        }

        private Size Cell
        {
            get
            {
                Size cell = Size.Empty;
                foreach (Item item in Shown) cell = new Size(Math.Max(cell.Width, item.Min.Width), Math.Max(cell.Height, item.Min.Height));
                return cell;
            }
        }

        private int Rows { get { return (Shown.Count + cols - 1) / cols; } }

        internal override Size CalcMin()
        {
            Size cell = Cell;
            return new Size(cols * cell.Width + (cols - 1) * hgap, Rows * cell.Height + Math.Max(Rows - 1, 0) * vgap);
        }

        internal override void SetDimension(Rectangle r)
        {
            base.SetDimension(r);
            Size cell = Cell;
            List<Item> shown = Shown;
            for (int i = 0; i < shown.Count; i++)
                shown[i].Place(new Rectangle(r.X + i % cols * (cell.Width + hgap), r.Y + i / cols * (cell.Height + vgap), cell.Width, cell.Height), 0);
        }
    }
}
