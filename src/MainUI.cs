using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Perversy
{
	/// <summary>
	/// Shows one box, or the versions of one of its files, and carries out HistoryUI's commands.
	/// </summary>
	public partial class MainUI : Form
	{
		private PRepository repository = new PRepository();
		/// <summary>
		/// The path relative to the box folder whose versions are shown, or null for the box's files.
		/// </summary>
		private string file;

		public MainUI(string file)
		{
			InitializeComponent();
			this.file = file;
		}

		/// <summary>
		/// Loads Config.xml and shows the named box. False when no box has that name.
		/// </summary>
		public bool ShowBox(string name)
		{
			this.repository.Load();
			PProject p = this.repository.GetProjectByName(name);
			if (p == null)
				return false;

			// HistoryUI empties the list it is given before it raises a command, and the command
			// needs the statuses and versions that Load set, so it gets a copy.
			if (this.file == null)
				this.historyUI1.SetFiles(p, new List<PFile>(p.Files));
			else
				this.historyUI1.SetFiles(p, this.repository.GetFileVersions(p, this.file));
			return true;
		}

		/// <summary>
		/// Each list is the command, the box name and the items, as HistoryUI raises it.
		/// </summary>
		private void HistoryUI1CustomEventFired(List<string> s)
		{
			try
			{
				if (s[0] == "close history")
				{
					this.Close();
					return;
				}

				PProject p = this.repository.GetProjectByName(s[1]);
				switch (s[0])
				{
					case "[H]add item":
						for (int i = 2; i < s.Count; i++)
							this.repository.AddFileToProject(p, s[i]);
						break;

					case "restore exact item":
						for (int i = 2; i < s.Count; i++)
							this.repository.RestoreExactFileFromProject(p, s[i], null);
						break;

					case "delete exact item":
						for (int i = 2; i < s.Count; i++)
							this.repository.DeleteExactFileFromProject(p, s[i]);
						break;

					case "restore to folder":
						// Item 2 is the chosen folder. The version goes into each file name, so
						// several versions of one file land side by side.
						for (int i = 3; i < s.Count; i++)
							this.repository.RestoreExactFileFromProject(p, s[i], s[i].Split('?')[0] + "?" + s[2]);
						break;

					case "open item":
						this.OpenItem(p, s[2]);
						return;

					default:
						return;
				}

				this.ShowBox(s[1]);
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}

		/// <summary>
		/// "L?version?path" opens the working file; "A?version?path" opens that version restored into
		/// the temp folder as name.version.ext.
		/// </summary>
		private void OpenItem(PProject p, string item)
		{
			string[] parts = item.Split(new char[] { '?' }, 3);
			string path = Path.Combine(p.Path, parts[2]);
			if (parts[0] == "A")
			{
				this.repository.RestoreExactFileFromProject(p, parts[1] + "?" + parts[2], parts[1] + "?" + Path.GetTempPath());
				path = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(parts[2]) + "." + parts[1] + Path.GetExtension(parts[2]));
			}

			// Mono's Process.Start does not hand a document to the desktop, so xdg-open does it there.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				ProcessStartInfo psi = new ProcessStartInfo("xdg-open", "\"" + path + "\"");
				psi.UseShellExecute = false;
				Process.Start(psi);
			}
			else
				Process.Start(path);
		}
	}
}
