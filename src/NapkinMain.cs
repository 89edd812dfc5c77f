/*
 * Main window with two text pads stacked above and below a row of controls: an up button, a
 * conversion choice, a down button and a shift amount. Each button runs the chosen conversion on
 * one pad's text and writes the result into the other pad through ChangeEncodingEvent. That method
 * reads the combo box and spin control when the button is clicked. The shift control is enabled
 * only while ROT is chosen. The menu items close the window or show an about dialog.
 */
using System;
using wx;
using LiquorCabinet.Shared;
using TissuePaper;

public class NapkinMain : Frame

{
    protected BoxSizer sizMain;
        protected BoxSizer sizActions;
        private Panel pnlMain;
            protected NapkinPad pnlNapkinPad1;
            protected NapkinPad pnlNapkinPad2;
            protected ComboBox cboEncoding;
            protected BitmapButton btnBottomUp;
            protected BitmapButton btnFromTopToBottom;
        private MenuBar mnuNapkin;
        private Menu mnuFile;
        private MenuItem mnuQuit;
        private Menu mnuHelp;
        private MenuItem mnuAbout;
            private SpinCtrl spnRotValue;

    /// <summary>
    /// Each string must match a case label in ChangeEncodingEvent exactly; an entry without a
    /// matching label falls to the default case, which leaves the destination pad unchanged.
    /// </summary>
    private string[] cboEncoding_choices = new string[] {"Base64 Encode","Base64 Decode","URL Encode","Force Full URL Encode","URL Decode","ROT","MD5","SHA1"};
    
    public NapkinMain(String title )
        :base("Blah",wxDefaultPosition,wxDefaultSize,wxDEFAULT_FRAME_STYLE)
    {
       InitializeComponent();
    }
    
    private void SetupMenus()
    {
        mnuNapkin = new MenuBar();
        mnuHelp = new Menu();
        mnuFile = new Menu();

        mnuAbout = new MenuItem();
        mnuQuit = new MenuItem();

        mnuNapkin.Append(mnuFile,"File");
        mnuFile.Append(mnuQuit.ID,"Quit");

        mnuNapkin.Append(mnuHelp,"Help");
        mnuHelp.Append(mnuAbout.ID,"About");

        EVT_MENU(mnuQuit.ID, new EventListener(OnQuit_Click));
        EVT_MENU(mnuAbout.ID, new EventListener(OnAbout_Click));

        this.MenuBar=mnuNapkin;
    }

    private void OnAbout_Click(Object Sender, Event evt)
    {
        string[] Authors = {"zenrorix"};
        AboutDialog dialog = new AboutDialog(this, Authors);
        dialog.ShowModal();
    }
    
    private void OnQuit_Click(Object Sender, Event evt)
    {
        this.Close();
    }
    
    /// <summary>
    /// Menus are set up first, then the controls. The combo box starts with no selection, so the
    /// buttons change nothing until a conversion is chosen. The panel's sizer sits inside a
    /// frame-level sizer so Fit sizes the frame to the controls' minimum sizes. Handlers are bound
    /// by control ID last.
    /// </summary>
    public void InitializeComponent()
    {
            SetupMenus();

        
            pnlMain = new Panel(this);
            this.btnBottomUp = new BitmapButton(this.pnlMain, new wx.Bitmap(new wx.Image(Resources.GetResourceName("0x90up.xpm"), BitmapType.wxBITMAP_TYPE_BMP_RESOURCE)), wxDefaultPosition, wxDefaultSize, BitmapButton.wxBU_AUTODRAW);
            this.pnlNapkinPad1 = new NapkinPad(this.pnlMain);
            this.pnlNapkinPad2 = new NapkinPad(this.pnlMain);
            this.btnFromTopToBottom = new BitmapButton(this.pnlMain, new wx.Bitmap(new wx.Image(Resources.GetResourceName("0x90down.xpm"), BitmapType.wxBITMAP_TYPE_BMP_RESOURCE)), wxDefaultPosition, wxDefaultSize, BitmapButton.wxBU_AUTODRAW);
            this.cboEncoding = new ComboBox(this.pnlMain, "", wxDefaultPosition, new System.Drawing.Size(200,-1), this.cboEncoding_choices, wxCB_READONLY);
            this.Title = "almevia Napkin";
            this.btnBottomUp.SetSize(this.btnBottomUp.BestSize);
            this.btnFromTopToBottom.SetSize(this.btnFromTopToBottom.BestSize);
            this.cboEncoding.Selection = -1;
            spnRotValue = new SpinCtrl(pnlMain, String.Empty, wxDefaultPosition, new System.Drawing.Size(50, -1), (int)SpinButtonStyle.WRAP);
            this.spnRotValue.SetRange(0,25);
            this.spnRotValue.Value = 13;
            this.spnRotValue.Width = 50;


            this.sizActions = new BoxSizer(wxHORIZONTAL);
            this.sizActions.Add(this.btnBottomUp, 0, wxGROW | wxALL | wxALIGN_CENTRE, 3);
            this.sizActions.Add(this.cboEncoding, 0, wxALL | wxALIGN_CENTRE, 3);
            this.sizActions.Add(this.btnFromTopToBottom, 0, wxGROW | wxALL | wxALIGN_CENTRE, 3);
            this.sizActions.Add(this.spnRotValue, 0, wxFIXED_MINSIZE | wxALL | wxALIGN_CENTRE, 3);
            this.spnRotValue.Enabled=false;
            this.sizMain = new BoxSizer(wxVERTICAL);
            this.sizMain.Add(this.pnlNapkinPad1, 1, wxGROW, 0);
            this.sizMain.Add(this.sizActions, 0, wxGROW | wxLEFT | wxRIGHT, 5);
            this.sizMain.Add(this.pnlNapkinPad2, 1, wxGROW, 0);
            this.pnlMain.AutoLayout = true;
            this.pnlMain.SetSizer(this.sizMain);

            BoxSizer composer = new BoxSizer(wxVERTICAL);
            composer.Add(this.pnlMain, 1, wxGROW, 0);
            composer.Fit(this);
            composer.SetSizeHints(this);
            this.SetSizer(composer);
            this.Layout();

            EVT_BUTTON(this.btnBottomUp.ID, new EventListener(OnButtonUp_Click));
            EVT_BUTTON(this.btnFromTopToBottom.ID, new EventListener(OnButtonDown_Click));
            EVT_COMBOBOX(this.cboEncoding.ID, new EventListener(OnEncodingCombo_Change));
            EVT_SIZE(new EventListener(OnSize));
    }
 
    /// <summary>
    /// Refits the frame to the main sizer's minimum size, stops it being resized below that, then
    /// lays it out again.
    /// </summary>
    protected void OnShowHex_Toggle(object sender, Event evt)
    {
        this.sizMain.Fit(this);
        this.sizMain.SetSizeHints(this);
        this.Layout();
    }
    
    /// <summary>
    /// Up: converts the lower pad's text and writes it into the upper pad.
    /// </summary>
    protected void OnButtonUp_Click(object sender, Event evt)
    {
        this.ChangeEncodingEvent(ref this.pnlNapkinPad2,ref this.pnlNapkinPad1);
    }
    
    /// <summary>
    /// The switch compares the combo box's current text. With no selection, the default case writes
    /// the destination's own text back, so nothing changes. Only URL Encode catches an exception
    /// here: a FormatException becomes a placeholder string, and exceptions from the other
    /// conversions leave this method.
    /// </summary>
    private void ChangeEncodingEvent(ref NapkinPad Source, ref NapkinPad Destination) {
        string converted = null;
        switch (this.cboEncoding.Value) {
            case "Base64 Encode":
                converted = Base64.Encode(Source.Text);
                break;
            case "Base64 Decode":
                converted = Base64.Decode(Source.Text);
                break;
            case "URL Encode":
                try {
                    converted = Url.EncodeSafe(Source.Text);
                } catch (System.FormatException)
                {
                    converted = "[Not URL Encoded]";
                }
                break;
            case "Force Full URL Encode":
                converted = Url.EncodeFull(Source.Text);
                break;
            case "URL Decode":
                converted = Url.DecodeSafe(Source.Text);
                break;
            case "ROT":
                // The shift comes from the spin control, held to 0..25 by its range and wrapping
                // past either end.
                converted = Rot.Encode(Source.Text, spnRotValue.Value);
                break;
            case "MD5":
                converted = TissuePaper.MD5.Encode(Source.Text);
                break;
            case "SHA1":
                converted = TissuePaper.SHA1.Encode(Source.Text);
                break;
            default:
                converted = Destination.Text;
                break;
        }
        Destination.Text = converted;
    }

    /// <summary>
    /// Down: converts the upper pad's text and writes it into the lower pad.
    /// </summary>
    protected void OnButtonDown_Click(object sender, Event evt)
    {
        this.ChangeEncodingEvent(ref this.pnlNapkinPad1, ref this.pnlNapkinPad2);
    }
    
    /// <summary>
    /// Runs on each combo change, so the spin control stays enabled only while the chosen text is
    /// exactly ROT.
    /// </summary>
    private void OnEncodingCombo_Change(object sender, Event evt)
    {
        this.spnRotValue.Enabled = this.cboEncoding.Value.Equals("ROT");
        this.spnRotValue.Layout();
        this.Layout();
    }

    /// <summary>
    /// The inner panel is laid out first and then the frame, so the pads follow the new frame size.
    /// </summary>
    private void OnSize(object sender, Event evt)
    {
        this.pnlMain.Layout();
        this.Layout();
    }
    
}
