using System;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ZonesAuthor.Tests")]

namespace ZonesAuthor
{
    static class Program
    {
        /// <summary>
        /// Writes the registry defaults an installer made, loads the event templates, then runs the
        /// main window until it closes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ZIReg.WriteDefaults();
            template20.wigTemplates.LoadData();
            Application.Run(new frmMain());
        }
    }
}
