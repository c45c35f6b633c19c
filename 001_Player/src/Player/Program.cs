namespace Player
{
    using System;
    using System.Windows.Forms;

    static class Program
    {

        [MTAThread]
        static void Main()
        {
            // Runs the message loop here until the frmMain window closes.
            Application.Run(new frmMain());
        }
        
    }
}
