/*
 * Opens a MainUI on a real temporary box, selects rows in its HistoryUI list and clicks its
 * context menu items, then checks the rows shown and the files on disk. Each test first builds
 * history through BoxTest, then calls Show, Select and Click in that order, because Select and
 * Click work on the list that Show looks up by designer name. Protected ListView handlers are
 * raised through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Perversy;
using Xunit;

namespace Perversy.Tests
{
    /// <summary>
    /// Drives HistoryUI's menu in a MainUI, as Program joins them.
    /// </summary>
    public class MainUITests : BoxTest
    {
        private MainUI ui;
        private HistoryUI history;
        private ListView list;

        /// <summary>
        /// ShowBox must succeed first, and DoEvents then lets the shown form handle its pending
        /// messages before any row is selected.
        /// </summary>
        private void Show(string file)
        {
            this.ui = new MainUI(file);
            Assert.True(this.ui.ShowBox(BoxName));
            this.ui.Show();
            Application.DoEvents();
            this.history = (HistoryUI)this.ui.Controls["historyUI1"];
            this.list = (ListView)this.history.Controls["listViewItems"];
        }

        /// <summary>
        /// The rows shown, below the ".." row, as "version?path status".
        /// </summary>
        private string[] Rows()
        {
            return this.list.Items.Cast<ListViewItem>().Skip(1).Select(i => (PFile)i.Tag).Select(f => f.Version + "?" + f.Path + " " + f.Status).ToArray();
        }

        private void Select(params long[] versions)
        {
            // Rows are matched by Version, not by position, so in the box view Select(0) picks
            // every row numbered 0, and the ".." row, whose Tag is no PFile, is always cleared.
            foreach (ListViewItem i in this.list.Items)
                i.Selected = i.Tag is PFile && versions.Contains(((PFile)i.Tag).Version);
        }

        private void Click(string menuItem)
        {
            this.list.ContextMenuStrip.Items[menuItem].PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void AddToBox_ArchivesNewFileThenItsEditAsTheNextVersion()
        {
            this.Write("a.txt", "v0");
            this.Register();
            this.Show(null);

            // Before the first add, the New file carries version 0, so Select(0) picks it.
            this.Select(0);
            this.Click("updateToolStripMenuItem");
            Assert.Equal(new[] { "0?a.txt Ok" }, this.Rows());

            this.Write("a.txt", "v1");
            // Reloading shows the edit as a Changed row with the next number, 1, which Select(1)
            // then picks, and afterwards the versions are listed newest first.
            this.ui.ShowBox(BoxName);
            this.Select(1);
            this.Click("updateToolStripMenuItem");

            Assert.Equal(new[] { "1?a.txt Ok" }, this.Rows());
            Assert.Equal(new long[] { 1, 0 }, this.repository.GetFileVersions(this.Load(), "a.txt").Select(f => f.Version));
        }

        [Fact]
        public void RestoreFromBox_PutsTheSelectedVersionBack()
        {
            this.AddVersions("a.txt", "v0", "v1");
            this.Write("a.txt", "edited");
            this.Show("a.txt");

            // Version 0 is the older archived row, and restoring it writes over the edited working
            // copy.
            this.Select(0);
            this.Click("restoreToolStripMenuItem");

            Assert.Equal("v0", this.Read("a.txt"));
        }

        [Fact]
        public void DeleteFromBox_RemovesTheSelectedVersion()
        {
            this.AddVersions("a.txt", "v0", "v1");
            this.Show("a.txt");

            this.Select(0);
            this.Click("deleteFromPackageToolStripMenuItem");

            Assert.Equal(new[] { "1?a.txt Ok" }, this.Rows());
        }

        [Fact]
        public void RestoreToFolder_WritesEachSelectedVersionSideBySide()
        {
            this.AddVersions("a.txt", "v0", "v1");
            string folder = Path.Combine(this.root, "out");
            Directory.CreateDirectory(folder);
            this.Show("a.txt");
            // The folder is preset on HistoryUI's private dialog, and the command carries that
            // path as item 2.
            FieldInfo dialog = typeof(HistoryUI).GetField("folderBrowserDialog1", BindingFlags.NonPublic | BindingFlags.Instance);
            ((FolderBrowserDialog)dialog.GetValue(this.history)).SelectedPath = folder;

            // For the item 0?a.txt MainUI passes 0?folder as the target, so the copy is named
            // a.0.txt, and 1?a.txt becomes a.1.txt.
            this.Select(0, 1);
            this.Click("restoreToFolderToolStripMenuItem");

            Assert.Equal("v0", File.ReadAllText(Path.Combine(folder, "a.0.txt")));
            Assert.Equal("v1", File.ReadAllText(Path.Combine(folder, "a.1.txt")));
        }

        [Fact]
        public void Open_HandsTheOpenerTheArchivedVersionOrTheNewFile()
        {
            this.AddVersions("a.txt", "v0", "v1");
            // An xdg-open of the test's own, first on PATH, copies the file it is given.
            string bin = Path.Combine(this.root, "bin");
            string opened = Path.Combine(this.root, "opened");
            Directory.CreateDirectory(bin);
            // The script copies to a .tmp name and then renames, so the polling in Open never
            // reads a half-written file.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\ncp \"$1\" \"" + opened + ".tmp\" && mv \"" + opened + ".tmp\" \"" + opened + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting bin first makes MainUI's Unix branch start this script instead of an
            // installed xdg-open, and the finally block puts PATH back for later tests.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            try
            {
                this.Show("a.txt");
                this.Select(0);
                // The working copy holds v1, so reading v0 shows that the archived version was
                // restored and opened, not the working file.
                Assert.Equal("v0", this.Open(opened));

                // A New file has nothing archived, so the box's list opens its working copy.
                this.Write("b.txt", "new");
                this.Show(null);
                // In the box view a.txt now carries version 1, so Select(0) picks only b.txt.
                this.Select(0);
                Assert.Equal("new", this.Open(opened));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        private string Open(string opened)
        {
            File.Delete(opened);
            this.Click("openToolStripMenuItem");
            // Waits at most 100 times 100 ms, about ten seconds, because the script runs in a
            // separate process.
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
                System.Threading.Thread.Sleep(100);
            return File.ReadAllText(opened);
        }

        [Fact]
        public void UpRow_OpensNoMenuAndDoubleClickClosesTheWindow()
        {
            this.AddVersions("a.txt", "v0");
            this.Show("a.txt");
            this.list.Items[0].Selected = true;

            // With only the ".." row selected, the menu must stay hidden even when it is shown
            // directly.
            this.list.ContextMenuStrip.Show(this.list, 10, 10);
            Assert.False(this.list.ContextMenuStrip.Visible);

            // OnDoubleClick is protected, so reflection raises it, and the close-history command
            // closes the non-modal form, which disposes it.
            typeof(ListView).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.list, new object[] { EventArgs.Empty });
            Assert.True(this.ui.IsDisposed);
        }

        [Fact]
        public void VerColumnClick_TurnsTheOrderAround()
        {
            this.AddVersions("a.txt", "v0", "v1");
            this.Show("a.txt");
            Assert.Equal(new[] { "1?a.txt Ok", "0?a.txt Ok" }, this.Rows());

            // The default order is newest first, and clicking column 4 through the protected
            // OnColumnClick reverses it.
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.list, new object[] { new ColumnClickEventArgs(4) });

            Assert.Equal(new[] { "0?a.txt Ok", "1?a.txt Ok" }, this.Rows());
        }
    }
}
