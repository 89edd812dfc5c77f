/*
 * Lays out one vertical column: an "Authors:" heading, each given author on its own indented line,
 * then a centred OK button whose click ends the modal dialog.
 */
using System;
using wx;

namespace LiquorCabinet.Shared
{
    /// <summary>
    /// Names the authors it is given; its OK button ends it.
    /// </summary>
    public class AboutDialog : Dialog
    {
        protected Button OkButton;

        public AboutDialog(Window parent, string[] authors)
            : base(parent, "About", wxDefaultPosition, wxDefaultSize, wxDEFAULT_FRAME_STYLE)
        {
            BoxSizer sizer = new BoxSizer(wxVERTICAL);
            sizer.Add(new StaticText(this, "Authors:"), 0, wxALL, 5);
            foreach (string author in authors)
                sizer.Add(new StaticText(this, author), 0, wxLEFT | wxRIGHT, 15);
            OkButton = new Button(this, "OK");
            sizer.Add(OkButton, 0, wxALIGN_CENTRE | wxALL, 5);
            // Sizing the window to the column first, then pinning that size as its minimum, keeps
            // every author line visible however many authors are passed.
            sizer.Fit(this);
            sizer.SetSizeHints(this);
            this.SetSizer(sizer);
            this.Layout();
            EVT_BUTTON(OkButton.ID, new EventListener(OnOK_Click));
        }

        protected void OnOK_Click(Object Sender, Event evt)
        {
            this.EndModal(0);
        }
    }
}
