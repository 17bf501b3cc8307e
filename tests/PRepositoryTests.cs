/*
 * Exercises PRepository against real archives in a temporary box: creating and round-tripping
 * Config.xml, adding versions, listing, restoring and deleting them. Each test builds history with
 * BoxTest's helpers and then reloads, so statuses are worked out afresh from disk. Any dialog
 * raised during a call is answered by BoxTest's timer, and its text is kept in errors.
 */
using System;
using System.IO;
using System.Linq;
using Perversy;
using Xunit;

namespace Perversy.Tests
{
    public class PRepositoryTests : BoxTest
    {
        [Fact]
        public void Load_OnFirstRunCreatesConfigWithNoBoxes()
        {
            this.repository.Load();

            Assert.Empty(this.repository.Projects);
            // BoxTest points XDG_CONFIG_HOME at root/config, so the file lands there and not in
            // the user's settings.
            Assert.True(File.Exists(Path.Combine(this.root, "config", "Personal Versioning System", "Config.xml")));
        }

        [Fact]
        public void Load_GivesEachFileAndTheBoxTheirStatus()
        {
            // Each AddVersions call registers the one box again, which changes nothing because
            // Register always saves the same one-box Config.xml.
            this.AddVersions("ok.txt", "ok");
            this.AddVersions("changed.txt", "one");
            this.AddVersions("deleted.txt", "gone");
            Assert.Equal(PMVSProjectStatus.OK, this.Load().Status);

            this.Write("changed.txt", "two");
            File.Delete(this.Full("deleted.txt"));
            this.Write("new.txt", "new");
            PProject p = this.Load();

            // Four files are listed, because the deleted one still counts from the archive.
            Assert.Equal(4, p.Files.Count);
            Assert.Equal(PMVSFileStatus.Ok, p.GetItemByPath("ok.txt").Status);
            Assert.Equal(PMVSFileStatus.Changed, p.GetItemByPath("changed.txt").Status);
            // A Changed file takes the next number, 1 after version 0, while a New file that was
            // never added takes 0.
            Assert.Equal(1, p.GetItemByPath("changed.txt").Version);
            Assert.Equal(PMVSFileStatus.Deleted, p.GetItemByPath("deleted.txt").Status);
            Assert.Equal(PMVSFileStatus.New, p.GetItemByPath("new.txt").Status);
            Assert.Equal(0, p.GetItemByPath("new.txt").Version);
            Assert.Equal(PMVSProjectStatus.Changed, p.Status);
        }

        [Fact]
        public void Load_UnreadableArchiveShowsTheErrorAndOneErrorFile()
        {
            // The test writes text that is not an archive to the box name plus .PerVerSy-7z in the
            // box folder, and Load fails on it.
            this.Write(BoxName + ".PerVerSy-7z", "not an archive");
            this.Register();

            PProject p = this.Load();

            // The failure appears once as an ExceptionUI, and the box gets a single Error row
            // instead of Load throwing.
            Assert.Single(this.errors);
            Assert.Equal(PMVSFileStatus.Error, Assert.Single(p.Files).Status);
        }

        [Fact]
        public void SaveThenLoad_KeepsNamesAndPathsAndFindsBoxesByName()
        {
            // Ampersands and quotes are special in XML, so this checks that they survive Save and
            // Load unchanged.
            string path = Path.Combine(this.root, "a & \"b\"");
            Directory.CreateDirectory(path);
            PProject p = new PProject();
            p.Name = "x & \"y\"";
            p.Path = path;
            this.repository.Projects.Add(p);
            this.repository.Save();

            PRepository loaded = new PRepository();
            loaded.Load();

            Assert.Equal(path, loaded.GetProjectByName("x & \"y\"").Path);
            // Lookup is by the whole name, so a prefix finds nothing.
            Assert.Null(loaded.GetProjectByName("x"));
        }

        [Fact]
        public void AddFileToProject_ArchivesNewThenNextVersionUnderEachPath()
        {
            // A subfolder, a percent sign and a non-ASCII letter, each of which must come back
            // unchanged as version 0.
            string[] paths = { "a.txt", Path.Combine("sub", "a.txt"), "p%1.txt", "é.txt" };
            foreach (string path in paths)
                this.AddVersions(path, "v0 of " + path);

            PProject p = this.Load();
            Assert.Equal(paths.Length, p.Files.Count);
            foreach (string path in paths)
            {
                Assert.Equal(PMVSFileStatus.Ok, p.GetItemByPath(path).Status);
                Assert.Equal(0, p.GetItemByPath(path).Version);
            }

            this.AddVersions("a.txt", "v1");
            PFile a = this.Load().GetItemByPath("a.txt");
            Assert.Equal(PMVSFileStatus.Ok, a.Status);
            Assert.Equal(1, a.Version);
        }

        [Fact]
        public void Load_FileFromTheOtherHalfOfTheYearIsOkAfterItIsAdded()
        {
            DateTime now = DateTime.Now;
            // January 1 if now is in daylight saving time, else July 1, so the two dates fall on
            // different UTC offsets.
            DateTime other = new DateTime(now.Year, TimeZoneInfo.Local.IsDaylightSavingTime(now) ? 1 : 7, 1, 12, 0, 0);
            // Needs a zone with daylight saving time, such as the TZ that .ci/run sets.
            Assert.NotEqual(TimeZoneInfo.Local.GetUtcOffset(now), TimeZoneInfo.Local.GetUtcOffset(other));
            this.Write("a.txt", "x");
            File.SetLastWriteTime(this.Full("a.txt"), other);
            this.Register();

            // PUtils.Daylight2Time maps such a time onto today's offset: with +1 in winter, +2 in
            // summer and now in summer, local 12:00 on January 1 is 11:00 UTC and becomes 13:00.
            // The file must read Ok, not Changed, right after it is added.
            this.repository.AddFileToProject(this.Load(), "a.txt");

            Assert.Equal(PMVSFileStatus.Ok, this.Load().GetItemByPath("a.txt").Status);
        }

        [Fact]
        public void GetFileVersions_ListsNewestFirstWithTheEditedCopyOnTop()
        {
            this.Write("a.txt", "new");
            this.Register();
            // A file that was never added has no versions, even though it exists on disk.
            Assert.Empty(this.repository.GetFileVersions(this.Load(), "a.txt"));

            this.AddVersions("a.txt", "v0", "v1");
            this.Write("a.txt", "working");
            this.Write("never.txt", "x");
            PProject p = this.Load();

            var versions = this.repository.GetFileVersions(p, "a.txt");

            // Newest first, with the edited working copy on top as a Changed row carrying the next
            // number, 2.
            Assert.Equal(new long[] { 2, 1, 0 }, versions.Select(f => f.Version));
            Assert.Equal(new[] { PMVSFileStatus.Changed, PMVSFileStatus.Ok, PMVSFileStatus.Ok }, versions.Select(f => f.Status).ToArray());
            Assert.Empty(this.repository.GetFileVersions(p, "never.txt"));
        }

        [Fact]
        public void RestoreFileFromProject_BringsBackTheLastArchivedVersion()
        {
            this.AddVersions("a.txt", "v0", "v1");
            File.Delete(this.Full("a.txt"));

            // The last archived version, v1, comes back both over a missing file and over an
            // edited one.
            this.repository.RestoreFileFromProject(this.Load(), "a.txt");
            Assert.Equal("v1", this.Read("a.txt"));

            this.Write("a.txt", "edited");
            this.repository.RestoreFileFromProject(this.Load(), "a.txt");
            Assert.Equal("v1", this.Read("a.txt"));
        }

        [Fact]
        public void RestoreExactFileFromProject_WritesOverTheCopyOrIntoAFolder()
        {
            this.AddVersions("a.txt", "v0", "v1");
            string folder = Path.Combine(this.root, "out");
            Directory.CreateDirectory(folder);
            PProject p = this.Load();

            // Three target forms: null writes over the working copy, version?folder names the copy
            // a.1.txt in the folder, and a bare folder keeps the name a.txt.
            this.repository.RestoreExactFileFromProject(p, "0?a.txt", null);
            this.repository.RestoreExactFileFromProject(p, "1?a.txt", "1?" + folder);
            this.repository.RestoreExactFileFromProject(p, "0?a.txt", folder);

            Assert.Equal("v0", this.Read("a.txt"));
            Assert.Equal("v1", File.ReadAllText(Path.Combine(folder, "a.1.txt")));
            Assert.Equal("v0", File.ReadAllText(Path.Combine(folder, "a.txt")));
        }

        [Fact]
        public void Delete_RemovesEveryVersionOfOnePathOrOneExactVersion()
        {
            string sub = Path.Combine("sub", "a.txt");
            this.AddVersions("a.txt", "v0", "v1");
            this.AddVersions(sub, "s0", "s1");
            PProject p = this.Load();

            // DeleteFileFromProject drops every version, so a.txt is New again, while
            // DeleteExactFileFromProject takes a single version?path item.
            this.repository.DeleteFileFromProject(p, "a.txt");
            this.repository.DeleteExactFileFromProject(p, "1?" + sub);

            p = this.Load();
            Assert.Equal(PMVSFileStatus.New, p.GetItemByPath("a.txt").Status);
            // Filtering on Ok keeps only archived versions, so just version 0 remains after
            // version 1 is deleted.
            var archived = this.repository.GetFileVersions(p, sub).Where(f => f.Status == PMVSFileStatus.Ok);
            Assert.Equal(new long[] { 0 }, archived.Select(f => f.Version));
        }
    }
}
