/*
 * Entry point: builds the wx application object and starts it with Run.
 */
using System;

public class Napkin

{
    [STAThread]
    public static void Main( string[] args )
    {
        NapkinApp NapkinApplication = new NapkinApp();
        NapkinApplication.Run();
    }
}
