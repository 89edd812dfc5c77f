// Stand-in for the wx.NET binding (namespace wx): Window and its events, handed to Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using WF = System.Windows.Forms;

namespace wx
{
    public delegate void EventListener(object sender, Event evt);

    public class Event
    {
        /// <summary>
        /// Skip does nothing here; Raise stops at the first listener anyway, so an event never
        /// reaches a further handler, unlike wx, where Skip(true) lets it go on.
        /// </summary>
        public void Skip(bool skip) { }
    }

    public class GridEvent : Event
    {
        internal GridEvent(Point position) { Position = position; }
        public Point Position { get; private set; }
    }

    /// <summary>
    /// A wx window holds the Windows Forms control that shows it. Command events go up the parents
    /// to the first window that registered that kind for that id.
    /// </summary>
    public class Window
    {
        public static readonly Point wxDefaultPosition = new Point(-1, -1);
        public static readonly Size wxDefaultSize = new Size(-1, -1);

        public const int wxHORIZONTAL = 0x4, wxVERTICAL = 0x8;
        public const int wxLEFT = 0x10, wxRIGHT = 0x20, wxALL = 0xF0;
        internal const int wxTOP = 0x40, wxBOTTOM = 0x80;
        public const int wxALIGN_CENTRE = 0x900, wxGROW = 0x2000, wxFIXED_MINSIZE = 0x8000;
        public const int wxTE_MULTILINE = 0x20, wxCB_READONLY = 0x10, wxALIGN_RIGHT = 0x200;
        public const int wxNO_3D = 0x800000, wxSUNKEN_BORDER = 0x8000000, wxVSCROLL = 0x40000000;
        public const int wxDEFAULT_FRAME_STYLE = 0x20400E40;

        internal const string EvtMenu = "menu", EvtButton = "button", EvtComboBox = "combobox",
            EvtText = "text", EvtGridRightClick = "gridright";

        private static int nextId = 1000;
        public static int UniqueID { get { return nextId++; } }

        internal readonly WF.Control control;
        internal readonly Window parent;
        internal readonly Size initialSize;
        private readonly Dictionary<string, EventListener> listeners = new Dictionary<string, EventListener>();
        private EventListener sizeListener;
        private Sizer sizer;

        internal Window(Window parent, int id, WF.Control control, Point pos, Size size)
        {
            this.parent = parent;
            this.control = control;
            this.initialSize = size;
            ID = id == -1 ? UniqueID : id;
            if (pos != wxDefaultPosition)
            {
                if (control is WF.Form) ((WF.Form)control).StartPosition = WF.FormStartPosition.Manual;
                control.Location = pos;
            }
            Size preferred = size.Width == -1 || size.Height == -1 ? Preferred : size;
            if (!(control is WF.Form) || size != wxDefaultSize)
                control.Size = new Size(size.Width == -1 ? preferred.Width : size.Width,
                                        size.Height == -1 ? preferred.Height : size.Height);
            if (parent != null) parent.control.Controls.Add(control);
            control.Resize += delegate
            {
                if (sizeListener != null) sizeListener(this, new Event());
                else if (sizer != null) Layout();
            };
        }

        public int ID { get; private set; }

        internal void Listen(string kind, int id, EventListener listener) { listeners[kind + id] = listener; }

        /// <summary>Starts a command event here and hands it up to the first window that listens.</summary>
        internal void Raise(string kind, int id, Event evt)
        {
            for (Window w = this; w != null; w = w.parent)
            {
                EventListener l;
                if (w.listeners.TryGetValue(kind + id, out l) || w.listeners.TryGetValue(kind + -1, out l))
                {
                    l(this, evt);
                    return;
                }
            }
        }

        public void EVT_MENU(int id, EventListener l) { Listen(EvtMenu, id, l); }
        public void EVT_BUTTON(int id, EventListener l) { Listen(EvtButton, id, l); }
        public void EVT_COMBOBOX(int id, EventListener l) { Listen(EvtComboBox, id, l); }
        public void EVT_TEXT(int id, EventListener l) { Listen(EvtText, id, l); }
        public void EVT_GRID_CELL_RIGHT_CLICK(EventListener l) { Listen(EvtGridRightClick, -1, l); }
        /// <summary>
        /// Only one size handler is kept and it replaces the automatic layout; since Skip does
        /// nothing, the sizer is not applied after it, unlike wx, where a skipped size event falls
        /// through to the default layout.
        /// </summary>
        public void EVT_SIZE(EventListener l) { sizeListener = l; }

        public void Show(bool show)
        {
            if (show && control is WF.Form && App.topForm == null) App.topForm = (WF.Form)control;
            control.Visible = show;
        }

        public void Close()
        {
            if (control is WF.Form) ((WF.Form)control).Close();
            else control.Hide();
        }

        public void Destroy()
        {
            Close();
            control.Dispose();
        }

        /// <summary>Applies the window's sizer to its client area.</summary>
        public void Layout()
        {
            if (sizer != null) sizer.SetDimension(new Rectangle(Point.Empty, control.ClientSize));
        }

        public void SetSize(Size size) { control.Size = size; }

        public Size BestSize
        {
            get { return sizer != null ? ClientToWindow(sizer.CalcMin()) : Preferred; }
        }

        internal virtual Size Preferred { get { return control.PreferredSize; } }

        internal Size ClientToWindow(Size client)
        {
            return client + (control.Size - control.ClientSize);
        }

        public bool Enabled { set { control.Enabled = value; } }
        public int Width { get { return control.Width; } set { control.Width = value; } }
        public int Height { get { return control.Height; } set { control.Height = value; } }

        /// <summary>A coordinate of -1 keeps the current one.</summary>
        public Point Position
        {
            get { return control.Location; }
            set { control.Location = new Point(value.X == -1 ? control.Left : value.X, value.Y == -1 ? control.Top : value.Y); }
        }

        /// <summary>
        /// Setting this does nothing: a window with a sizer and no size handler lays itself out on
        /// every resize even when set to false, unlike wx.
        /// </summary>
        public bool AutoLayout { set { } }
        public void SetSizer(Sizer sizer) { this.sizer = sizer; }
        public Sizer Sizer { set { sizer = value; } }

        public void CentreOnParent()
        {
            Rectangle area = parent == null ? WF.Screen.PrimaryScreen.WorkingArea
                : parent.control.RectangleToScreen(parent.control.ClientRectangle);
            if (control is WF.Form) ((WF.Form)control).StartPosition = WF.FormStartPosition.Manual;
            control.Location = new Point(area.X + (area.Width - control.Width) / 2, area.Y + (area.Height - control.Height) / 2);
        }

        /// <summary>Shows the menu at that point of this window; its choices raise EVT_MENU here.</summary>
        public void PopupMenu(Menu menu, Point pos)
        {
            WF.ContextMenu popup = new WF.ContextMenu();
            foreach (MenuItem item in menu.items) popup.MenuItems.Add(item.Realize(this));
            popup.Show(control, pos);
        }
    }
}
