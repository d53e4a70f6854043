/*
 * Starts the program by running a new Mainform window until it closes.
 */
using System;
using System.Windows.Forms;

namespace UFC_GUI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Mainform());
        }
    }
}
