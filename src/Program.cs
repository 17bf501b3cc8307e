using System;
using System.Windows.Forms;

namespace Perversy
{
	static class Program
	{
		/// <summary>
		/// Usage: Perversy.exe BOX [FILE]. Shows the box's files, or the versions of FILE, a path
		/// relative to the box folder.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			string box = args.Length > 0 ? args[0] : "";
			MainUI ui = new MainUI(args.Length > 1 ? args[1] : null);
			if (!ui.ShowBox(box))
			{
				MessageBox.Show("There is no box named \"" + box + "\" in Config.xml.\r\nUsage: Perversy.exe BOX [FILE]");
				return;
			}
			Application.Run(ui);
		}
	}
}
