/*
 * Application object whose startup creates and shows the main window; if that throws, OnInit
 * returns false and wx ends startup.
 */
using System;
using wx;
using LiquorCabinet.Shared;

public class NapkinApp : App

{
    public override bool OnInit()
    {
        try {
            NapkinMain NapkinWindow;
            NapkinWindow = new NapkinMain("boop");
            NapkinWindow.Show(true);
            return true;
        }
        catch( Exception e ) {
            return false;
        }
    }
}
