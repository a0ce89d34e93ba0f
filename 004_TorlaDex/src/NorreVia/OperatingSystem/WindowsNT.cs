// Stands in for the project's own NorreVia.OperatingSystem.WindowsNT helper, missing from the tree: the real
// OpenFileDialog shows the Windows open-file dialog and returns the chosen path. Here the console is the
// dialog: it prints the title and reads the chosen path from standard input (null at end of input).
using System;

namespace NorreVia.OperatingSystem
{
	public static class WindowsNT
	{
		/// <summary>Asks for a file to open: title, a filter ("Name\0pattern\0...\0\0") and the default extension.</summary>
		public static string OpenFileDialog(string title, string filter, string defExt)
		{
			Console.WriteLine(title);
			return Console.In.ReadLine();
		}
	}
}
