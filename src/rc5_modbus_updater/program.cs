/*
 * Runs the main window on a single-threaded apartment thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    internal static class program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new dlg_main());
        }
    }
}
