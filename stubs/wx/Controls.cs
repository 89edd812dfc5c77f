// Stand-in for the wx.NET binding (namespace wx): the plain controls, handed to Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using WF = System.Windows.Forms;

namespace wx
{
    public class Panel : Window
    {
        public Panel(Window parent) : this(parent, -1, wxDefaultPosition, wxDefaultSize, 0) { }

        public Panel(Window parent, int id, Point pos, Size size, long style)
            : base(parent, id, new WF.Panel { BorderStyle = (style & wxSUNKEN_BORDER) != 0 ? WF.BorderStyle.Fixed3D : WF.BorderStyle.None }, pos, size) { }
    }

    public class TextCtrl : Window
    {
        /// <summary>Setting Value raises the text event as typing does.</summary>
        public TextCtrl(Window parent, string value, Point pos, Size size, long style)
            : base(parent, -1, new WF.TextBox { Multiline = (style & wxTE_MULTILINE) != 0, Text = value,
                                                ScrollBars = (style & wxTE_MULTILINE) != 0 ? WF.ScrollBars.Vertical : WF.ScrollBars.None }, pos, size)
        {
            control.TextChanged += delegate { Raise(EvtText, ID, new Event()); };
        }

        public string Value { get { return control.Text; } set { control.Text = value; } }
    }

    public class ComboBox : Window
    {
        private bool quiet;

        public ComboBox(Window parent, string value, Point pos, Size size, string[] choices, long style)
            : base(parent, -1, new WF.ComboBox { DropDownStyle = (style & wxCB_READONLY) != 0 ? WF.ComboBoxStyle.DropDownList : WF.ComboBoxStyle.DropDown }, pos, size)
        {
            Box.Items.AddRange(choices);
            Box.SelectedIndexChanged += delegate { if (!quiet) Raise(EvtComboBox, ID, new Event()); };
        }

        private WF.ComboBox Box { get { return (WF.ComboBox)control; } }

        /// <summary>-1 chooses nothing; setting it raises no event.</summary>
        public int Selection
        {
            set
            {
                quiet = true;
                Box.SelectedIndex = value;
                quiet = false;
            }
        }

        /// <summary>
        /// For an editable box this gives only the chosen list entry, or "" when none is chosen,
        /// and ignores typed text, unlike wx, whose GetValue returns the text in the box.
        /// </summary>
        public string Value { get { return Box.SelectedIndex < 0 ? "" : (string)Box.SelectedItem; } }
    }

    public enum SpinButtonStyle { WRAP = 0x8 }

    public class SpinCtrl : Window
    {
        /// <summary>With WRAP, stepping up from max gives min and down from min gives max.</summary>
        private class WrappingUpDown : WF.NumericUpDown
        {
            internal bool wrap;

            public override void UpButton()
            {
                if (wrap && Value == Maximum) Value = Minimum;
                else base.UpButton();
            }

            public override void DownButton()
            {
                if (wrap && Value == Minimum) Value = Maximum;
                else base.DownButton();
            }
        }

        /// <summary>
        /// The value text is ignored here, so the control starts at the Windows Forms default,
        /// unlike wx, which shows that text.
        /// </summary>
        public SpinCtrl(Window parent, string value, Point pos, Size size, int style)
            : base(parent, -1, new WrappingUpDown { wrap = (style & (int)SpinButtonStyle.WRAP) != 0 }, pos, size) { }

        private WF.NumericUpDown UpDown { get { return (WF.NumericUpDown)control; } }

        internal override Size Preferred { get { return new Size(control.Width, UpDown.PreferredHeight); } }

        public void SetRange(int min, int max)
        {
            UpDown.Minimum = min;
            UpDown.Maximum = max;
        }

        public int Value { get { return (int)UpDown.Value; } set { UpDown.Value = value; } }
    }

    public class Button : Window
    {
        public Button(Window parent, string label) : this(parent, new WF.Button { Text = label }, wxDefaultPosition, wxDefaultSize) { }

        internal Button(Window parent, WF.Button button, Point pos, Size size) : base(parent, -1, button, pos, size)
        {
            button.Click += delegate { Raise(EvtButton, ID, new Event()); };
        }
    }

    public class BitmapButton : Button
    {
        public const int wxBU_AUTODRAW = 0x4;

        public BitmapButton(Window parent, Bitmap bitmap, Point pos, Size size, long style)
            : base(parent, new WF.Button { Image = bitmap.bitmap }, pos, size) { }
    }

    public class StaticText : Window
    {
        public StaticText(Window parent, string label) : this(parent, label, wxDefaultPosition, wxDefaultSize, 0) { }

        public StaticText(Window parent, string label, Point pos, Size size, long style)
            : base(parent, -1, new WF.Label { Text = label, AutoSize = false,
                                              TextAlign = (style & wxALIGN_RIGHT) != 0 ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft }, pos, size) { }

        /// <summary>What the label shows; read by the tests.</summary>
        public string Label { get { return control.Text; } }
    }

    /// <summary>A horizontal line.</summary>
    public class StaticLine : Window
    {
        public StaticLine(Window parent)
            : base(parent, -1, new WF.Label { BorderStyle = WF.BorderStyle.Fixed3D, AutoSize = false }, wxDefaultPosition, new Size(-1, 2)) { }
    }

    public enum BitmapType { wxBITMAP_TYPE_BMP_RESOURCE = 1 }

    /// <summary>Reads the program's embedded resource of that name and decodes it as XPM.</summary>
    public class Image
    {
        internal readonly System.Drawing.Bitmap bitmap;

        /// <summary>
        /// The type is ignored: the name is looked up among the embedded resources of the loaded
        /// non-dynamic assemblies and always decoded as XPM, unlike wx, where
        /// wxBITMAP_TYPE_BMP_RESOURCE loads a Windows bitmap resource.
        /// </summary>
        public Image(string name, BitmapType type)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic) continue;
                Stream stream = assembly.GetManifestResourceStream(name);
                if (stream == null) continue;
                using (StreamReader reader = new StreamReader(stream)) bitmap = ReadXpm(reader.ReadToEnd());
                return;
            }
            throw new FileNotFoundException("No embedded resource named " + name);
        }

        private static System.Drawing.Bitmap ReadXpm(string xpm)
        {
            List<string> lines = new List<string>();
            foreach (Match m in Regex.Matches(xpm, "\"([^\"]*)\"")) lines.Add(m.Groups[1].Value);
            string[] values = lines[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int width = int.Parse(values[0]), height = int.Parse(values[1]), colours = int.Parse(values[2]), chars = int.Parse(values[3]);
            Dictionary<string, Color> palette = new Dictionary<string, Color>();
            for (int i = 1; i <= colours; i++)
            {
                string[] parts = lines[i].Substring(chars).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string colour = parts[Array.IndexOf(parts, "c") + 1];
                palette[lines[i].Substring(0, chars)] = colour == "None" ? Color.Transparent : ColorTranslator.FromHtml(colour);
            }
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    bitmap.SetPixel(x, y, palette[lines[1 + colours + y].Substring(x * chars, chars)]);
            return bitmap;
        }
    }

    public class Bitmap
    {
        internal readonly System.Drawing.Bitmap bitmap;

        public Bitmap(Image image) { bitmap = image.bitmap; }
    }
}
