/*
 * Panel pairing a multiline text box with an eight-column grid that shows each character of the
 * text as a two-digit hex byte. When exactly one character is appended or removed at the end, the
 * grid is updated in place; any other change rebuilds it. _LastText holds the text the grid
 * currently shows. Right-clicking the grid opens a popup whose item turns the selected cells back
 * into bytes and shows them in a NumericalDisplayDialog. Resizing puts the grid at the right edge
 * and gives the text box the remaining width.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using wx;

public class NapkinPad : Panel

{

    protected BoxSizer sizPad;
    protected TextCtrl txtNapkinPad;
    protected Grid grdHexDump;
    protected Menu mnuHexDumpPopup;
    protected MenuItem mniShowDecimal;
    /// <summary>
    /// Holds the last value given to HexDumpVisible; the panel starts with the grid shown.
    /// </summary>
    private bool _HexVisibility = true;

    /// <summary>
    /// Incremented once per assignment through the Text setter.
    /// </summary>
    private int _ctr = 6;
    /// <summary>
    /// Text the grid was last built from; OnTextChange compares it with the current text to choose
    /// between an in-place update and a rebuild.
    /// </summary>
    private string _LastText = "";
    
    public NapkinPad( Window parent )
        :base( parent, -1, wxDefaultPosition, wxDefaultSize, wxSUNKEN_BORDER | wxGROW )
    {
        // These are starting sizes only; OnSize later sizes both controls to the panel.
        this.txtNapkinPad = new TextCtrl(this,"",wxDefaultPosition,new Size(600,300),wxTE_MULTILINE  );
        // 208 pixels leaves 16 beyond the eight 24-pixel columns set in InitializeHexDump.
        this.grdHexDump = new Grid(this,wxDefaultPosition, new Size(208, 300), wxVSCROLL | wxNO_3D);
        this.mnuHexDumpPopup = new Menu();
        this.InitializeHexdumpPopup();
        this.InitializeHexDump();

        sizPad = new BoxSizer( wxHORIZONTAL );

        sizPad.Add( this.txtNapkinPad, 0, wxFIXED_MINSIZE | wxALL, 5 );
        sizPad.Add( this.grdHexDump, 0, wxFIXED_MINSIZE | wxALL, 5 );
        this.Sizer = sizPad;
        sizPad.SetSizeHints( this );
        this.SetSize( this.BestSize );

        this.EVT_TEXT(this.txtNapkinPad.ID, new EventListener(OnTextChange));
        EVT_GRID_CELL_RIGHT_CLICK(new EventListener(OnHexDumpRightClick));
        EVT_SIZE(new EventListener(OnSize));
    }
    
    /// <summary>
    /// Setting the label sizes to 0 hides the row and column headers. The grid starts with no rows
    /// and eight columns, one per byte of a dump line.
    /// </summary>
    private void InitializeHexDump()
    {
        this.grdHexDump.SetDefaultColSize(24, true);
        this.grdHexDump.SetLabelSize(wxHORIZONTAL, 0);
        this.grdHexDump.SetLabelSize(wxVERTICAL, 0);
        this.grdHexDump.Editable = false;
        this.grdHexDump.CreateGrid(0, 8);
    }
    
    /// <summary>
    /// Reads and writes the text box directly; the setter does not touch the grid, which is updated
    /// only from the text box's change event.
    /// </summary>
    public string Text
    {
        get
        {
            return txtNapkinPad.Value;
        }
        set
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char ch in value)
            {
                if (Convert.ToInt32(ch) > 0x7F)
                    {
                    sb.Append(ch);
                }
                else
                    sb.Append(ch);
            }
            _ctr++;
            txtNapkinPad.Value = sb.ToString();
        }
    }

    
    /// <summary>
    /// Keeps the grid in step with the text box: character index i goes to row i / 8, column i % 8,
    /// as two uppercase hex digits.
    /// </summary>
    protected void OnTextChange(Object Sender, Event evt)
    {
        // Holds every hex string for the rebuild path and is sized from the text length on entry.
        string[] temp = new string[txtNapkinPad.Value.Length];
        try {
            // Grid repaints are suspended here; the finally block's EndBatch runs on every exit,
            // including after a caught exception.
            grdHexDump.BeginBatch();
            int t, remainder;
            // Only a length change of exactly one can take an in-place path. A paste, a
            // same-length replacement or an edit in the middle falls through to the rebuild.
            bool oneCharChanged = Math.Abs((txtNapkinPad.Value.Length - _LastText.Length))==1;
            // Append case: the old text must be a prefix of the new one. Example: old length 8
            // gives row 1, column 0; remainder 0 appends a row before the cell is set.
            if (oneCharChanged && (this._LastText.Length < txtNapkinPad.Value.Length) && (txtNapkinPad.Value.StartsWith(_LastText))) {
                //Insert one character in the HexDump
                t = Math.DivRem(this._LastText.Length,8, out remainder);
                // Convert.ToByte throws for characters above 0xFF before the grid is touched; the
                // catch below then leaves the grid and _LastText as they were.
                string hex = Convert.ToByte(txtNapkinPad.Value[txtNapkinPad.Value.Length - 1]).ToString("X2");
                if (remainder == 0) this.grdHexDump.AppendRows(1);
                this.grdHexDump.SetCellValue(t, remainder, hex);
            } else if (oneCharChanged && (this._LastText.Length > txtNapkinPad.Value.Length) && (this._LastText.StartsWith(txtNapkinPad.Value))) {
                t = Math.DivRem(txtNapkinPad.Value.Length, 8, out remainder);
                
                //Remove one character
                //Remove a row if we need to
                if (remainder == 0) this.grdHexDump.DeleteRows(t);
                else this.grdHexDump.SetCellValue(t, remainder, ""); 
            }
            else {
                // Every character is converted first, so one above 0xFF leaves the grid as it was.
                for (int i = 0; i < txtNapkinPad.Value.Length; i++)
                    temp[i] = Convert.ToByte(txtNapkinPad.Value[i]).ToString("X2");
                //Blast out the grid and rebuild it
                this.grdHexDump.DeleteRows(0, this.grdHexDump.NumberRows);
                // Rows are appended as the loop reaches indexes 0, 8, 16 and so on. Example: 10
                // characters give two rows, the second holding columns 0 and 1.
                for (int i = 0; i < txtNapkinPad.Value.Length; i++) {
                    // Passes the text event on to other handlers too; this line is reached only
                    // when the text is not empty.
                    evt.Skip(true);
                    //Add a row every 8
                    t = Math.DivRem(i, 8, out remainder);
                    if (remainder == 0) this.grdHexDump.AppendRows(1);
                    //Assign the value
                    this.grdHexDump.SetCellValue(t, remainder, temp[i]);             
                }
            }
            // _LastText advances only after the grid update succeeds. If an exception skips this
            // line, the next change is compared against the text the grid still shows.
            this._LastText = txtNapkinPad.Value;
        } catch (Exception) {
            //Do nothing
        } finally {
            this.grdHexDump.EndBatch();
        }
    }
    
    /// <summary>
    /// The item gets a fresh window ID, so its menu event, bound on this panel, reaches
    /// DisplayGridDialog.
    /// </summary>
    private void InitializeHexdumpPopup() {
        this.mniShowDecimal = new MenuItem(this.mnuHexDumpPopup, Window.UniqueID, "Display Conversions");
        this.mnuHexDumpPopup.Append(this.mniShowDecimal);
        this.EVT_MENU(this.mniShowDecimal.ID, new EventListener(DisplayGridDialog));
    }
    
    /// <summary>
    /// The selected cells become a byte array, shown in a window that is centred on the parent and
    /// not modal.
    /// </summary>
    protected void DisplayGridDialog(Object Sender, Event evt) {
        //Generate the data to send:
        NumericalDisplayDialog NumDisplayDialog = new NumericalDisplayDialog(this.RenderValueFromGrid());
        NumDisplayDialog.CentreOnParent();
        NumDisplayDialog.Show(true);
    }
    
    /// <summary>
    /// The grid's position within the panel is added to the event position to place the popup. The
    /// item is disabled when nothing is selected.
    /// </summary>
    protected void OnHexDumpRightClick(Object Sender, Event evt)
    {
        Point Pos = ((GridEvent)evt).Position;
        this.mniShowDecimal.Enabled = this.grdHexDump.IsSelection;
        this.PopupMenu(this.mnuHexDumpPopup, new Point(Pos.X + this.grdHexDump.Position.X, Pos.Y + this.grdHexDump.Position.Y));
    }
    
    /// <summary>
    /// Maps an uppercase hex digit to its value. '0' and any other character, lowercase digits
    /// included, fall to the default 0. The cells only hold uppercase digits, since they are
    /// written with the X2 format.
    /// </summary>
    private byte DeHex(char Hex) {
        switch (Hex) {
            case '1':
                return 0x1;
            case '2':
                return 0x2;
            case '3':
                return 0x3;
            case '4':
                return 0x4;
            case '5':
                return 0x5;
            case '6':
                return 0x6;
            case '7':
                return 0x7;
            case '8':
                return 0x8;
            case '9':
                return 0x9;
            case 'A':
                return 0xA;
            case 'B':
                return 0xB;
            case 'C':
                return 0xC;
            case 'D':
                return 0xD;
            case 'E':
                return 0xE;
            case 'F':
                return 0xF;
            default:
                return 0x0;
        }
    }
    
    /// <summary>
    /// Returns the selected cells as bytes in row order. With no selection, or only blank cells
    /// selected, the array is empty. Cells shorter than two characters, such as those blanked by a
    /// deletion, are skipped.
    /// </summary>
    private byte[] RenderValueFromGrid()
    {
        ArrayList SelectedBytes = new ArrayList();
        if (this.grdHexDump.IsSelection)
        {
            this.grdHexDump.BeginBatch();
            // Walks row by row, so selecting cells across rows gives bytes in text order.
            for (int i = 0; i < this.grdHexDump.NumberRows; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (this.grdHexDump.IsInSelection(i, j) && this.grdHexDump.GetCellValue(i, j).Length >= 2)
                    {
                        char mostsignificant = this.grdHexDump.GetCellValue(i, j)[0];
                        char leastsignificant = this.grdHexDump.GetCellValue(i, j)[1];
                        // Example: cell "4F" gives 4 * 16 + 15 = 79.
                        byte CellByte = (byte)(this.DeHex(mostsignificant) * 16);
                        CellByte += this.DeHex(leastsignificant);
                        SelectedBytes.Add(CellByte);
                    }
                }
            }
            this.grdHexDump.EndBatch();
        }
        // The ArrayList holds boxed bytes; ToArray with typeof(byte) unboxes them into a byte[].
        return (byte[])(SelectedBytes.ToArray(typeof(byte)));
    }
    
    /// <summary>
    /// The setter shows or hides the grid in the sizer, refits the panel and its minimum size to
    /// what stays visible, and lays it out before storing the flag.
    /// </summary>
    public bool HexDumpVisible
    {
        get
        {
            return this._HexVisibility;
        }

        set
        {
            this.sizPad.Show(this.grdHexDump,value);
            this.sizPad.Fit(this);
            this.sizPad.SetSizeHints(this);

            this.sizPad.Layout();
            this.AutoLayout = true;
            this.SetSizer(this.sizPad);
            this.Layout();
            this._HexVisibility = value;    
        }
    }

    /// <summary>
    /// Layout runs first, then sizes are set by hand. Both controls get the panel height minus 12,
    /// the grid sits 6 pixels from the right edge, and the text box gets the width left after the
    /// grid and 24 pixels. Example: a 700-wide panel puts the 208-wide grid at x 486 and makes the
    /// text box 468 wide.
    /// </summary>
    public void OnSize(Object sender, Event evt)
    {
        this.Layout();
        this.grdHexDump.Height = this.Height-12;
        this.grdHexDump.Position = new Point(this.Width-6-this.grdHexDump.Width,-1);
        this.txtNapkinPad.Height = this.Height-12;
        this.txtNapkinPad.Width = this.Width - (24+(this.grdHexDump.Width));
    }
}
