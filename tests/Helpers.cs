using System.Linq;
using wx;
using WF = System.Windows.Forms;

/// <summary>Reaches the main window's protected pads, combo box and handlers.</summary>
public class TestMain : NapkinMain
{
    public TestMain() : base("test") { }
    public NapkinPad Upper { get { return pnlNapkinPad1; } }
    public NapkinPad Lower { get { return pnlNapkinPad2; } }
    public ComboBox Encoding { get { return cboEncoding; } }
    public BitmapButton DownButton { get { return btnFromTopToBottom; } }
    public void Down() { OnButtonDown_Click(this, null); }
    public void Up() { OnButtonUp_Click(this, null); }

    /// <summary>Shows the window and returns the Windows Forms form that draws it.</summary>
    public WF.Form ShowForm()
    {
        Show(true);
        return WF.Application.OpenForms.Cast<WF.Form>().Last(f => f.Text == "almevia Napkin");
    }
}

/// <summary>Reaches a pad's text box and hex grid.</summary>
public class TestPad : NapkinPad
{
    public TestPad() : base(new Frame("test", wxDefaultPosition, wxDefaultSize, wxDEFAULT_FRAME_STYLE)) { }
    public TextCtrl Box { get { return txtNapkinPad; } }
    public Grid Hex { get { return grdHexDump; } }

    /// <summary>Types one character at the end, as a user would.</summary>
    public void Type(string text)
    {
        foreach (char c in text) txtNapkinPad.Value += c;
    }

    public string[] Row(int row)
    {
        return Enumerable.Range(0, 8).Select(c => grdHexDump.GetCellValue(row, c)).ToArray();
    }

    public void Display() { DisplayGridDialog(this, null); }
}

public static class Controls
{
    public static T Find<T>(WF.Control root) where T : WF.Control
    {
        foreach (WF.Control child in root.Controls)
        {
            T found = child as T ?? Find<T>(child);
            if (found != null) return found;
        }
        return null;
    }
}
