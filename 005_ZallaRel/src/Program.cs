using System;
using System.Windows.Forms;

namespace ZallaRel
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new ZallaRel.Form1(args);
            Application.Run();
        }
    }
}
