// Stand-in for the wx.NET binding (namespace wx): the application, top-level windows and menus,
// handed to Windows Forms.
using System.Collections.Generic;
using System.Drawing;
using WF = System.Windows.Forms;

namespace wx
{
    public class App
    {
        /// <summary>The first Frame shown; the message loop runs until it is closed.</summary>
        internal static WF.Form topForm;

        public virtual bool OnInit() { return true; }

        public void Run()
        {
            topForm = null;
            if (OnInit() && topForm != null) WF.Application.Run(topForm);
        }
    }

    public class Frame : Window
    {
        /// <summary>
        /// The style is ignored; the form keeps the Windows Forms default sizable border.
        /// </summary>
        public Frame(string title, Point pos, Size size, long style)
            : this(new WF.Form(), title, pos, size) { }

        internal Frame(WF.Form form, string title, Point pos, Size size)
            : base(null, -1, form, pos, size)
        {
            form.Text = title;
        }

        public string Title { set { control.Text = value; } }

        public MenuBar MenuBar
        {
            set
            {
                WF.MainMenu bar = new WF.MainMenu();
                foreach (KeyValuePair<Menu, string> entry in value.menus)
                {
                    WF.MenuItem top = bar.MenuItems.Add(entry.Value);
                    foreach (MenuItem item in entry.Key.items) top.MenuItems.Add(item.Realize(this));
                }
                ((WF.Form)control).Menu = bar;
            }
        }
    }

    public class MiniFrame : Frame
    {
        public MiniFrame(string title, Point pos, Size size, long style)
            : base(new WF.Form { FormBorderStyle = WF.FormBorderStyle.SizableToolWindow }, title, pos, size) { }
    }

    public class Dialog : Window
    {
        private readonly Window owner;
        private int returnCode;

        /// <summary>
        /// The style is ignored: the dialog always has a fixed border without minimise or maximise
        /// boxes, whereas wx applies the flags given, such as the resizable border of
        /// wxDEFAULT_FRAME_STYLE.
        /// </summary>
        public Dialog(Window parent, string title, Point pos, Size size, long style)
            : base(null, -1, new WF.Form { Text = title, FormBorderStyle = WF.FormBorderStyle.FixedDialog,
                                           MaximizeBox = false, MinimizeBox = false, ShowInTaskbar = false }, pos, size)
        {
            owner = parent;
        }

        /// <summary>Shows the dialog modally and returns the code given to EndModal.</summary>
        public int ShowModal()
        {
            WF.Form form = (WF.Form)control;
            if (owner != null) form.StartPosition = WF.FormStartPosition.CenterParent;
            form.ShowDialog(owner == null ? null : owner.control.FindForm());
            return returnCode;
        }

        public void EndModal(int code)
        {
            returnCode = code;
            ((WF.Form)control).DialogResult = WF.DialogResult.OK;
        }
    }

    public class MenuBar
    {
        internal readonly List<KeyValuePair<Menu, string>> menus = new List<KeyValuePair<Menu, string>>();

        public void Append(Menu menu, string title) { menus.Add(new KeyValuePair<Menu, string>(menu, title)); }
    }

    public class Menu
    {
        internal readonly List<MenuItem> items = new List<MenuItem>();

        public void Append(int id, string text) { items.Add(new MenuItem(this, id, text)); }
        public void Append(MenuItem item) { items.Add(item); }
    }

    public class MenuItem
    {
        private readonly string text;
        private bool enabled = true;
        private WF.MenuItem shown;

        public MenuItem() : this(null, Window.UniqueID, "") { }

        public MenuItem(Menu parent, int id, string text)
        {
            ID = id;
            this.text = text;
        }

        public int ID { get; private set; }

        /// <summary>Greyed items are shown but can't be chosen.</summary>
        public bool Enabled
        {
            set
            {
                enabled = value;
                if (shown != null) shown.Enabled = value;
            }
        }

        /// <summary>Makes the Windows Forms item that shows this one; choosing it raises EVT_MENU on owner.</summary>
        internal WF.MenuItem Realize(Window owner)
        {
            shown = new WF.MenuItem(text, delegate { owner.Raise(Window.EvtMenu, ID, new Event()); });
            shown.Enabled = enabled;
            return shown;
        }
    }
}
