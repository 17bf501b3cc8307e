using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Perversy;

// Config.xml is found through a process-wide variable, and AddFileToProject uses one fixed temp file.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Perversy.Tests
{
    /// <summary>
    /// One box named "box" in a temporary folder, with Config.xml under that folder too. Modal dialogs
    /// are answered with OK here, so no test waits for a person.
    /// </summary>
    public abstract class BoxTest : IDisposable
    {
        protected const string BoxName = "box";
        protected readonly string root = Path.Combine(Path.GetTempPath(), "perversy-test-" + Guid.NewGuid().ToString("N"));
        protected readonly string boxPath;
        protected PRepository repository = new PRepository();
        /// <summary>The text of each ExceptionUI that was closed.</summary>
        protected readonly List<string> errors = new List<string>();
        private readonly Timer timer = new Timer();
        private int writes;

        protected BoxTest()
        {
            this.boxPath = Path.Combine(this.root, BoxName);
            Directory.CreateDirectory(this.boxPath);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(this.root, "config"));
            this.timer.Interval = 100;
            this.timer.Tick += this.AnswerDialogs;
            this.timer.Start();
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms)
            {
                if (!f.Modal)
                    continue;
                if (f is ExceptionUI)
                    this.errors.Add(f.Controls["textBoxException"].Text);
                ((Button)f.AcceptButton).PerformClick();
                return;
            }
        }

        protected string Full(string path)
        {
            return Path.Combine(this.boxPath, path);
        }

        /// <summary>
        /// Each write gets its own modification time, a minute after the last, so an edit is always seen.
        /// </summary>
        protected void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this.Full(path)));
            File.WriteAllText(this.Full(path), text);
            File.SetLastWriteTime(this.Full(path), DateTime.Now.AddMinutes(-60 + this.writes++));
        }

        protected string Read(string path)
        {
            return File.ReadAllText(this.Full(path));
        }

        /// <summary>
        /// Lists the box in Config.xml.
        /// </summary>
        protected void Register()
        {
            PRepository r = new PRepository();
            PProject p = new PProject();
            p.Name = BoxName;
            p.Path = this.boxPath;
            r.Projects.Add(p);
            r.Save();
        }

        protected PProject Load()
        {
            this.repository.Load();
            return this.repository.GetProjectByName(BoxName);
        }

        /// <summary>
        /// Registers the box, then writes and adds each text in turn as the next version of path.
        /// </summary>
        protected void AddVersions(string path, params string[] texts)
        {
            this.Register();
            foreach (string text in texts)
            {
                this.Write(path, text);
                this.repository.AddFileToProject(this.Load(), path);
            }
        }

        public void Dispose()
        {
            this.timer.Dispose();
            Directory.Delete(this.root, true);
        }
    }
}
