/*
 * Shows the stored file versions of one project in a list and turns context-menu and double-click
 * actions into string lists that it raises through CustomEventFired for the host to carry out.
 * SetFiles and column clicks both go through LoadItems, which keeps the project and file list in
 * shared fields, sorts that list in place and rebuilds every row under my_lock. Row 0 is a ".."
 * entry and is not a file. Each action handler reads the selection under the same lock and clears
 * the stored file list before it raises its event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Perversy
{
	public partial class HistoryUI : UserControl
	{
		/// <summary>
		/// Subscribers receive a list whose first entry names the command and whose second is the
		/// project name, except "close history", which has one entry.
		/// </summary>
		public event CustomEvent.CustomEventHandler CustomEventFired;
		protected void OnCustomEventFired(List<string> s)
		{
			// Null or empty lists are dropped, so a handler never gets an empty command.
			if (s == null)
				return;
			if (s.Count == 0)
				return;
			if (CustomEventFired != null)
			{
				CustomEventFired(s);
			}
		}
		/// <summary>
		/// Guards p, files and the reads of the list view selection across the handlers below.
		/// </summary>
		private object my_lock = new object();
		private PProject p;
		/// <summary>
		/// LoadItems called with null arguments redraws from these two fields, so they keep the
		/// last project and list given to SetFiles.
		/// </summary>
		private List<PFile> files = new List<PFile>();
		/// <summary>
		/// Column numbers follow the designer's column order: 0 status, 1 name, 2 size, 3 date, 4
		/// version, 5 folder. When descending is 1, the comparer's ascending order is reversed
		/// after sorting.
		/// </summary>
		private int sortColumn = 4, descending = 1;
		
		public HistoryUI()
		{
			InitializeComponent();
		}
		
		void HistoryUI_Load(object sender, EventArgs e)
		{
			// Skipped in the designer because the images are loaded from a relative "images"
			// folder. The order of Images.Add fixes the indexes used later: 0 ok, 1 changed, 2
			// new, 3 deleted, 4 error, 5 the ".." row.
			if (this.DesignMode)
				return;
			if (this.listViewItems.SmallImageList == null)
			{
				this.listViewItems.SmallImageList = new ImageList();
				this.listViewItems.SmallImageList.ColorDepth = ColorDepth.Depth24Bit;
				this.listViewItems.SmallImageList.ImageSize = new Size(16, 16);
				this.listViewItems.SmallImageList.Images.Add(Image.FromFile("images" + Path.DirectorySeparatorChar + "item_ok.bmp", true));
				this.listViewItems.SmallImageList.Images.Add(Image.FromFile("images" + Path.DirectorySeparatorChar + "item_changed.bmp", true));
				this.listViewItems.SmallImageList.Images.Add(Image.FromFile("images" + Path.DirectorySeparatorChar + "item_new.bmp", true));
				this.listViewItems.SmallImageList.Images.Add(Image.FromFile("images" + Path.DirectorySeparatorChar + "item_deleted.bmp", true));
				this.listViewItems.SmallImageList.Images.Add(Image.FromFile("images" + Path.DirectorySeparatorChar + "item_error.bmp", true));
				this.listViewItems.SmallImageList.Images.Add(Image.FromFile("images" + Path.DirectorySeparatorChar + "up.bmp", true));
			}
			// With no project yet, this draws only the ".." row.
			this.LoadItems(null, null);
		}
		public void SetFiles(PProject p, List<PFile> files)
		{
			this.LoadItems(p, files);
		}

		private string GetFriendlyBytes(Int64 size)
		{
			Int64 i;
			// Integer division truncates, and anything under 1024 bytes, including 0, is shown as
			// 1 KB. For example 2047 gives "1 KB" and 2048 gives "2 KB".
			i = size / 1024;
			if (i == 0)
				i = 1;
			return i.ToString() + " KB";
		}
		
		private void LoadItems(PProject p1, List<PFile> files1)
		{
			int index;
			string size, modifDate;
			ListViewItem li;

			try
			{
				lock (my_lock)
				{
					// Null arguments keep the stored values. A non-null list is kept by reference,
					// so the sort below reorders the caller's list too.
					if(p1 != null)
						p = p1;
					if (files1 != null)
						files = files1;
	
					// The selected position is read before Items.Clear, which removes the
					// selection.
					index = -1;
					if (listViewItems.SelectedIndices.Count > 0)
					{
						index = listViewItems.SelectedIndices[0];
					}

					this.listViewItems.Items.Clear();
					// Row 0 uses image 5 and has ".." in the name column. Its Tag is a string, not
					// a PFile.
					this.listViewItems.Items.Add("", 5);
					this.listViewItems.Items[0].Tag = "..";
					this.listViewItems.Items[0].SubItems.Add("..");
					
					if (files == null)
						return;
					if (p == null)
						return;
					// An empty file list updates only the header, and the list keeps its current
					// visibility.
					if (files.Count <= 0)
					{
						this.labelBox.Text = "         " + p.Name;
						this.labelProjPath.Text = p.Path;
						return;
					}
	
					switch (this.sortColumn)
					{
						case 0:
							files.Sort(new PFile.StatusComparer());
						break;

						case 1:
							files.Sort(new PFile.NameComparer());
						break;

						case 2:
							files.Sort(new PFile.SizeComparer());
						break;

						case 3:
							files.Sort(new PFile.ModifDateComparer());
						break;

						case 4:
							files.Sort(new PFile.VersionComparer());
						break;

						case 5:
							files.Sort(new PFile.PathComparer());
						break;
					}
	
					// The comparer's order is reversed here rather than by a separate descending
					// comparer.
					if (this.descending == 1)
						files.Reverse();
	
					// The header names the file that sorts first after any reversal.
					this.labelBox.Text = "         " + p.Name + " | " + Path.GetFileName(files[0].Path);
					this.labelProjPath.Text = p.Path;
	
					foreach (PFile pf in files)
					{
						size = GetFriendlyBytes(pf.Size);
	
						modifDate = pf.ModifDate.ToString("dd.MM.yyyy HH:mm");
	
						li = new ListViewItem();
						li.Text = "";
						li.Tag = pf;
						li.SubItems.Add(Path.GetFileName(pf.Path));
						li.SubItems.Add(size);
						li.SubItems.Add(modifDate);
						li.SubItems.Add(pf.Version.ToString());
	
						if (pf.Path.IndexOf('\\') >= 0)
						{
							li.SubItems.Add('\\' + pf.Path.Substring(0, pf.Path.LastIndexOf('\\')));
						}
						else
						{
							li.SubItems.Add("\\");
						}
	
						// These checks set ImageIndex to match the image list order built in
						// HistoryUI_Load. A status not listed here leaves the item without an
						// image.
						if (pf.Status == PMVSFileStatus.Ok)
							li.ImageIndex = 0;
	
						if (pf.Status == PMVSFileStatus.Changed)
							li.ImageIndex = 1;
	
						if (pf.Status == PMVSFileStatus.New)
							li.ImageIndex = 2;
	
						if (pf.Status == PMVSFileStatus.Deleted)
							li.ImageIndex = 3;
	
						if (pf.Status == PMVSFileStatus.Error)
							li.ImageIndex = 4;
	
						this.listViewItems.Items.Add(li);
	
					}
	
					// The selection is restored by position, not by file, so after a re-sort the
					// same row number may hold a different file. An index past the end falls back
					// to row 0.
					if (index < 0)
						index = 0;
	
					if (index >= this.listViewItems.Items.Count)
						index = 0;
	
					if (this.listViewItems.Items.Count > 0)
					{
						this.listViewItems.Items[index].Selected = true;
						this.listViewItems.Items[index].Focused = true;
						this.listViewItems.SelectedIndices.Add(index);
					}
	
					// The previous picture is disposed before it is replaced, so each redraw does
					// not keep another loaded image.
					if (this.pictureBox1.BackgroundImage != null)
						this.pictureBox1.BackgroundImage.Dispose();
					// Any project status other than OK or Error is shown as changed.
					if (p.Status == PMVSProjectStatus.OK)
					{
						this.pictureBox1.BackgroundImage =
							Image.FromFile("images" + Path.DirectorySeparatorChar + "box_opened_ok.bmp", true);
						this.labelStatus.Text = "Box Status is: Not Changed";
					}
					else if (p.Status == PMVSProjectStatus.Error)
					{
						this.pictureBox1.BackgroundImage =
							Image.FromFile("images" + Path.DirectorySeparatorChar + "box_opened_error.bmp", true);
						this.labelStatus.Text = "Box Status is: Error";
					}
					else
					{
						this.pictureBox1.BackgroundImage =
							Image.FromFile("images" + Path.DirectorySeparatorChar + "box_opened_changed.bmp", true);
						this.labelStatus.Text = "Box Status is: Changed";
					}
					// The designer creates the list hidden. It becomes visible only once a
					// non-empty file list has been drawn.
					this.listViewItems.Visible = true;
					
					this.listViewItems.Focus();
				}
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}

		private void ListViewItemsDoubleClick(object sender, EventArgs e)
		{
			bool close = false;
			try
			{
				lock (my_lock)
				{
					if (this.listViewItems.SelectedIndices.Count == 0)
						return;
					// Double-clicking the ".." row closes the history. Any other row behaves like
					// the Open menu item.
					if (this.listViewItems.SelectedIndices[0] == 0)
						close = true;

					if (close == true)
						this.files.Clear();
				}
				if (close == true)
				{
					List<string> sl = new List<string>();
					sl.Add("close history");
					// The event is raised after the lock is released and after the stored list has
					// been cleared.
					this.OnCustomEventFired(sl);
				}
				else
				{
					OpenToolStripMenuItemClick(null, null);
				}
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}
		private void ContextMenuItemsOpening(object sender, CancelEventArgs e)
		{
			lock (my_lock)
			{
				// The menu is cancelled when nothing is selected or when the first selected row is
				// the ".." row.
				if (this.listViewItems.SelectedIndices.Count == 0)
				{
					e.Cancel = true;
					return;
				}
				if (this.listViewItems.SelectedIndices[0] == 0)
				{
					e.Cancel = true;
					return;
				}
			}
		}

		private void UpdateToolStripMenuItemClick(object sender, EventArgs e)
		{
			List<string> sl;
			bool update;
			PFile pf;
			
			try
			{
				sl = new List<string>();
				update = false;
				lock (my_lock)
				{
					if (this.listViewItems.SelectedIndices.Count == 0)
						return;
					
					// Only Changed or New files are sent, as relative paths after the command and
					// project name. If none qualify, no event is raised and the stored list is
					// kept.
					sl.Add("[H]add item");
					sl.Add(this.p.Name);
					foreach (int index in this.listViewItems.SelectedIndices)
					{
						pf = (PFile)this.listViewItems.Items[index].Tag;
						if (pf == null)
							continue;
						if (pf.Status == PMVSFileStatus.Error)
							continue;
						if (pf.Status == PMVSFileStatus.Changed || pf.Status == PMVSFileStatus.New)
						{
							update = true;
							sl.Add(pf.Path);
						}
					}
	
					if (update == true)
						this.files.Clear();
				}
				if (update == true)
					this.OnCustomEventFired(sl);
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}
		private void RestoreToolStripMenuItemClick(object sender, EventArgs e)
		{
			List<string> sl;
			bool update;
			PFile pf;
			
			try
			{
				sl = new List<string>();
				update = false;
				lock (my_lock)
				{
					// Exactly one row must be selected. Only a file with Ok status is sent, as
					// "version?path". For example version 3 of "a\b.txt" becomes "3?a\b.txt".
					if (this.listViewItems.SelectedIndices.Count != 1)
						return;
					
					sl.Add("restore exact item");
					sl.Add(this.p.Name);
					foreach (int index in this.listViewItems.SelectedIndices)
					{
						pf = (PFile)this.listViewItems.Items[index].Tag;
						if (pf == null)
							continue;
						if (pf.Status == PMVSFileStatus.Error)
							continue;
						if (pf.Status == PMVSFileStatus.Ok)
						{
							update = true;
							sl.Add(pf.Version.ToString() + "?" + pf.Path);
						}
					}
	
					if (update == true)
						this.files.Clear();
				}
				if (update == true)
					this.OnCustomEventFired(sl);
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}
		private void DeleteFromPackageToolStripMenuItemClick(object sender, EventArgs e)
		{
			List<string> sl;
			bool update;
			PFile pf;
			
			try
			{
				sl = new List<string>();
				update = false;
				lock (my_lock)
				{
					if (this.listViewItems.SelectedIndices.Count == 0)
						return;
					
					// Unlike restore, several rows may be selected. Each Ok file adds one
					// "version?path" entry.
					sl.Add("delete exact item");
					sl.Add(this.p.Name);
					foreach (int index in this.listViewItems.SelectedIndices)
					{
						pf = (PFile)this.listViewItems.Items[index].Tag;
						if (pf == null)
							continue;
						if (pf.Status == PMVSFileStatus.Error)
							continue;
						if (pf.Status == PMVSFileStatus.Ok)
						{
							update = true;
							sl.Add(pf.Version.ToString() + "?" + pf.Path);
						}
					}
	
					if (update == true)
						this.files.Clear();
				}
				if (update == true)
					this.OnCustomEventFired(sl);
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}
		private void RestoreToFolderToolStripMenuItemClick(object sender, EventArgs e)
		{
			List<string> sl;
			bool update;
			PFile pf;
			
			try
			{
				sl = new List<string>();
				update = false;
				lock (my_lock)
				{
					if (this.listViewItems.SelectedIndices.Count == 0)
						return;
					
					sl.Add("restore to folder");
					sl.Add(this.p.Name);
					// This empty third entry holds the place of the target folder. It is filled in
					// once the folder dialog returns OK.
					sl.Add("");
					foreach (int index in this.listViewItems.SelectedIndices)
					{
						pf = (PFile)this.listViewItems.Items[index].Tag;
						if (pf == null)
							continue;
						if (pf.Status == PMVSFileStatus.Error)
							continue;
						if (pf.Status == PMVSFileStatus.Ok)
						{
							update = true;
							sl.Add(pf.Version.ToString() + "?" + pf.Path);
						}
					}
	
					if (update == true)
					{
						// Cancelling the dialog fires nothing and keeps the stored file list.
						if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
						{
							sl[2] = this.folderBrowserDialog1.SelectedPath;
							this.files.Clear();
						}
						else
							update = false;
					}
				}
				if (update == true)
					this.OnCustomEventFired(sl);
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}
		
		private void DiffToolStripMenuItemClick(object sender, EventArgs e)
		{
			List<string> sl;
			PFile pf1, pf2;
			string path;
			
			try
			{
				sl = new List<string>();
				lock (my_lock)
				{
					// Exactly two rows must be selected. The event is raised with both entries
					// even though the stored list is not cleared.
					if (this.listViewItems.SelectedIndices.Count != 2)
						return;

					sl.Add("diff item");
					sl.Add(this.p.Name);

					pf1 = (PFile)this.listViewItems.SelectedItems[0].Tag;
					pf2 = (PFile)this.listViewItems.SelectedItems[1].Tag;
					if (pf1 == null || pf2 == null)
						return;
					if (pf1.Status == PMVSFileStatus.Error || pf2.Status == PMVSFileStatus.Error)
						return;

					// An entry gets the prefix "L" when the file is Changed or has Index 0 and
					// exists under the project path. Otherwise it gets "A". For example
					// "L?3?a\b.txt".
					if (pf1.Status == PMVSFileStatus.Changed || pf1.Index == 0)
					{
						path = Path.Combine(this.p.Path, pf1.Path);
						if (File.Exists(path))
							sl.Add("L?" + pf1.Version.ToString() + "?" + pf1.Path);
						else
							sl.Add("A?" + pf1.Version.ToString() + "?" + pf1.Path);
					}
					else
						sl.Add("A?" + pf1.Version.ToString() + "?" + pf1.Path);

					if (pf2.Status == PMVSFileStatus.Changed || pf2.Index == 0)
					{
						path = Path.Combine(this.p.Path, pf2.Path);
						if (File.Exists(path))
							sl.Add("L?" + pf2.Version.ToString() + "?" + pf2.Path);
						else
							sl.Add("A?" + pf2.Version.ToString() + "?" + pf2.Path);
					}
					else
						sl.Add("A?" + pf2.Version.ToString() + "?" + pf2.Path);
				}
				this.OnCustomEventFired(sl);
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}
		private void OpenToolStripMenuItemClick(object sender, EventArgs e)
		{
			List<string> sl;
			PFile pf;
			string path;
			
			try
			{
				sl = new List<string>();
				lock (my_lock)
				{
					if (this.listViewItems.SelectedIndices.Count != 1)
						return;

					sl.Add("open item");
					sl.Add(this.p.Name);

					pf = (PFile)this.listViewItems.SelectedItems[0].Tag;
					if (pf == null)
						return;
					if (pf.Status == PMVSFileStatus.Error)
						return;
					
					// Same "L"/"A" rule as Diff, except that New files also qualify for the "L"
					// prefix.
					if (pf.Status == PMVSFileStatus.Changed || pf.Status == PMVSFileStatus.New || pf.Index == 0)
					{
						path = Path.Combine(this.p.Path, pf.Path);
						if (File.Exists(path))
							sl.Add("L?" + pf.Version.ToString() + "?" + pf.Path);
						else
							sl.Add("A?" + pf.Version.ToString() + "?" + pf.Path);
					}
					else
						sl.Add("A?" + pf.Version.ToString() + "?" + pf.Path);

				}
				this.OnCustomEventFired(sl);
			}
			catch (Exception ex)
			{
				ExceptionUI ui = new ExceptionUI(ex);
				ui.ShowDialog();
			}
		}
		private void ListViewItemsColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the current sort column flips the order. A different column starts with
			// descending 0, the comparer's own order. For example, clicking Size twice first sorts
			// by the comparer, then reverses it.
			if (this.sortColumn == e.Column)
			{
				if (this.descending == 1)
					this.descending = 0;
				else
					this.descending = 1;
			}
			else
			{
				this.descending = 0;
				this.sortColumn = e.Column;
			}
			// Redraws from the stored project and file list with the new sort.
			this.LoadItems(null, null);
		}
		private void AboutToolStripMenuItemClick(object sender, EventArgs e)
		{
			AboutUI ui = new AboutUI();
			ui.ShowDialog();
		}
	}
}
