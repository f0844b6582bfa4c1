/*
 * Starts the message loop with MainForm as the main window.
 */
using System;
using System.Windows.Forms;

namespace _3Camera {
	static class Program {
		[STAThread]
		static void Main() {
			Application.Run(new MainForm());
		}
	}
}
