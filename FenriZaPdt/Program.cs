using System;
using System.Windows.Forms;

namespace FenriZa.Pdt
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The form runs on an MTA thread, as the attribute on Main requests.
            Application.Run(new MainForm());
        }
    }
}
