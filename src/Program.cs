/*
 * Starts the Windows Forms message loop with one GameForm window.
 */
using System;
using System.Windows.Forms;

namespace form
{
	static class Program
	{
		[STAThread]
		static void Main() {
			Application.Run(new GameForm());
		}
	}
}
