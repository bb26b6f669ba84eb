/*
 * Runs FormMain's message loop on an STA thread until the window closes.
 */
using System;
using System.Windows.Forms;

namespace GarneFen {
    static class Program {
        [STAThread]
        static void Main() {
            Application.Run(new FormMain());
        }
    }
}
