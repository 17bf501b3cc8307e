/*
 * Keeps the list of versioned projects in an XML config file under the user's application data
 * folder, and runs the bundled 7za.exe to store, list, extract and delete file versions inside
 * each project's archive. Load reads the project entries, then for each project lists the archive
 * and scans the working folder, giving each PFile a status, a version and a checksum built from
 * size and write time. Archive entries are named "version?relative path", escaped by
 * Path2NormalizedPath so they hold no separators, colons or question marks, and every listing
 * undoes that escaping. The add, restore and delete methods rely on the version numbers set during
 * loading, so they need the project's Files list to be current; each throws when 7za.exe exits
 * with a nonzero code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;

namespace Perversy
{
    /// <summary>
    /// Project list plus all access to each project's ".PerVerSy-7z" archive. Public members take
    /// PConstants.RepositoryLock, so 7za calls and list changes never overlap with each other.
    /// </summary>
    public class PRepository
    {
        /// <summary>
        /// Filled by Load and written back by Save; none of the other methods here add or remove
        /// projects.
        /// </summary>
        public List<PProject> Projects = new List<PProject>();

        public void Load()
        {
            // The config path is resolved, and a default file created if it is missing, before the
            // lock is taken.
            string file = GetConfigFile();

            lock (PConstants.RepositoryLock)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading cannot pull in external entities or DTDs referenced by
                // the file.
                doc.XmlResolver = null;
                doc.Load(file);

                Projects.Clear();

                // Reads at most 1000 projects; the loop stops earlier at the first position whose
                // name attribute is missing or blank, so a nameless project hides every project
                // listed after it.
                for (int i = 0; i < 1000; i++)
                {
                    string name = GetXpathSingleValue(doc, "/root/repository/projects/project[{0}]/@name", i);
                    string path = GetXpathSingleValue(doc, "/root/repository/projects/project[{0}]/@path", i);

                    if (string.IsNullOrEmpty(name))
                        break;

                    PProject p = new PProject();
                    p.Name = name;
                    p.Path = path;

                    // Each project's file list is built while loading, which runs 7za.exe once per
                    // project and scans its whole folder tree.
                    LoadProjectFiles(p);

                    Projects.Add(p);
                }
            }
        }

        private string GetXpathSingleValue(XmlDocument doc, string xpath, int i)
        {
            // XPath positions start at 1, so loop index 0 selects project[1].
            xpath = string.Format(xpath, i + 1);
            XmlNodeList nodeList = doc.SelectNodes(xpath);

            // A missing attribute yields an empty string, which Load treats as the end of the
            // list; found values are trimmed.
            if (nodeList.Count == 0)
                return "";
            else
                return nodeList[0].Value.Trim();
        }

        private string GetConfigFile()
        {
            // The config lives at ApplicationData\Personal Versioning System\Config.xml.
            string file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            file = Path.Combine(file, "Personal Versioning System");
            file = Path.Combine(file, "Config.xml");

            // On first use the folder and an empty project list are created, so Load always finds
            // a parseable document.
            if (!File.Exists(file))
            {
                string folder = Path.GetDirectoryName(file);
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);


                using (StreamWriter sw = new StreamWriter(file))
                {
                    sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<root>\r\n\t<repository>\r\n\t\t<settings />\r\n\t\t<projects>\r\n\t\t</projects>\r\n\t</repository>\r\n</root>");
                }
            }
            return file;
        }
        public void Save()
        {
            string file = GetConfigFile();

            lock (PConstants.RepositoryLock)
            {
                // The whole file is regenerated from Projects, so anything else it held, such as
                // content under settings, is replaced by this template.
                string content = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<root>\r\n\t<repository>\r\n\t\t<settings />\r\n\t\t<projects>\r\n\t\t\t{0}\r\n\t\t</projects>\r\n\t</repository>\r\n</root>";
                string project_template = "<project name=\"{0}\" path=\"{1}\" />\r\n";
                string projects = "";
                foreach (PProject p in Projects)
                {
                    // SecurityElement.Escape replaces ampersands, angle brackets, quotes and
                    // apostrophes so names and paths stay valid attribute values.
                    projects += string.Format(project_template, System.Security.SecurityElement.Escape(p.Name), System.Security.SecurityElement.Escape(p.Path));
                }

                content = string.Format(content, projects);

                // Append is false, so the file is overwritten, in UTF-8.
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(content);
                }
            }
        }


        private List<string> GetDirectoryFiles(string path)
        {
            // Returns full paths of every file under the project folder and its subfolders;
            // callers cut the folder prefix off to get relative paths.
            string[] files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories);

            return new List<string>(files);
        }


        /// <summary>
        /// Lists every entry of an archive as "version?path?size?modified" by parsing the 7za
        /// technical listing; a missing archive gives an empty list, so a project without history
        /// loads only its working files.
        /// </summary>
        private List<string> GetPerversyFiles(string path)
        {
            if (!File.Exists(path))
                return new List<string>();

            Process pr = new Process();
            pr.StartInfo = new ProcessStartInfo();
            // l lists the contents and -slt prints one "Key = value" line per property, the format
            // parsed below.
            pr.StartInfo.Arguments = "l -slt \"" + path + "\"";
            // 7za.exe is looked up in a 7z subfolder relative to the current working directory.
            pr.StartInfo.FileName = "7z" + Path.DirectorySeparatorChar + "7za.exe";
            pr.StartInfo.RedirectStandardOutput = true;
            pr.StartInfo.UseShellExecute = false;
            pr.StartInfo.CreateNoWindow = true;
            pr.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pr.StartInfo.StandardOutputEncoding = Encoding.Default;
            pr.Start();

            List<string> ris = new List<string>();
            string current = "";

            // All output is read before WaitForExit, so the process cannot stall on a full output
            // pipe.
            using (StreamReader sr = pr.StandardOutput)
            {
                string s;
                bool entries = false;
                while ((s = PUtils.OemToChar(pr.StandardOutput.ReadLine())) != null)
                {
                    // The entries follow the "----------" line; the block before it describes the
                    // archive itself. Each "Path = " line starts a new entry, so the entry built so
                    // far is stored first. The last entry is stored after the loop.
                    if (s == "----------")
                        entries = true;
                    if (!entries)
                        continue;
                    if (s.IndexOf("Path = ") == 0)
                    {
                        if (current != "")
                            ris.Add(current);
                        // The stored name is unescaped, turning "3%4src%1a.txt" back into
                        // "3?src\a.txt"; the Size and Modified lines that follow append "?size"
                        // and "?modified", so splitting on "?" gives version, path, size and date.
                        current = NormalizedPath2Path(s.Substring("Path = ".Length));
                    }
                    if (s.IndexOf("Size = ") == 0)
                        current = current + "?" + s.Substring("Size = ".Length);
                    if (s.IndexOf("Modified = ") == 0)
                    {
                        current = current + "?" + s.Substring("Modified = ".Length);
                    }
                }
            }

            if (current != "")
                ris.Add(current);

            pr.WaitForExit();

            // A nonzero exit makes the project's load fail through the catch in LoadProjectFiles.
            if (pr.ExitCode != 0)
                throw new Exception("GetPerversyFiles " + pr.ExitCode);

            return ris;
        }

        /// <summary>
        /// Escapes a "version?path" entry name into one flat file name; % is escaped first so later
        /// %n codes cannot be mistaken for original percent signs. Example: "2?docs\a.txt" becomes
        /// "2%4docs%1a.txt".
        /// </summary>
        private string Path2NormalizedPath(string path)
        {
            path = path.Replace("%", "%0");
            path = path.Replace("\\", "%1");
            path = path.Replace(":", "%2");
            path = path.Replace("/", "%3");
            path = path.Replace("?", "%4");
            return path;
        }

        private string NormalizedPath2Path(string npath)
        {
            // Undoes Path2NormalizedPath in reverse order, decoding %0 last, so a literal "%1"
            // stored as "%01" comes back as "%1" and not as a backslash.
            npath = npath.Replace("%4", "?");
            npath = npath.Replace("%3", "/");
            npath = npath.Replace("%2", ":");
            npath = npath.Replace("%1", "\\");
            npath = npath.Replace("%0", "%");
            return npath;
        }

        /// <summary>
        /// name is an archive entry in "version?relativePath" form; path is null, "folder" or
        /// "suffix?folder", and picks where the copy is written.
        /// </summary>
        public void RestoreExactFileFromProject(PProject p, string name, string path)
        {
            lock (PConstants.RepositoryLock)
            {
                // The relative path is the second token of the entry name; the version token is
                // only needed for the extraction below.
                string originalFilePath = name.Split("?".ToCharArray())[1];

                string tempDir = Path.GetTempPath();
                string perversyFile = Path.Combine(p.Path, p.Name + ".PerVerSy-7z");
                // The escaped name matches the entry as stored, and the extracted file keeps that
                // escaped name in the temp folder.
                name = Path2NormalizedPath(name);

                // The version is extracted flat into the temp folder, replacing any earlier
                // extraction of the same entry.
                RestoreFileFromPerversyArchive(perversyFile, name, tempDir);

                tempDir = Path.Combine(tempDir, name);


                // With no target, the version overwrites the working copy at its original place in
                // the project.
                if (path == null)
                {
                    originalFilePath = Path.Combine(p.Path, originalFilePath);
                }
                else
                {
                    string[] parts = path.Split("?".ToCharArray());
                    string filename = Path.GetFileNameWithoutExtension(originalFilePath);
                    string fileext = Path.GetExtension(originalFilePath);
                    // Example: entry "2?docs\a.txt" with path "v2?C:\out" writes C:\out\a.v2.txt;
                    // with path "C:\out" it writes C:\out\a.txt.
                    if (parts.Length == 2)
                    {
                        name = filename + "." + parts[0] + fileext;
                        originalFilePath = Path.Combine(parts[1], name);
                    }
                    else
                    {
                        name = filename + fileext;
                        originalFilePath = Path.Combine(parts[0], name);
                    }
                }

                // An existing target file is overwritten; the extracted temp copy is left where it
                // is.
                File.Copy(tempDir, originalFilePath, true);
            }
        }

        public void RestoreFileFromProject(PProject p, string path)
        {
            lock (PConstants.RepositoryLock)
            {
                // Restores the last archived version of the file, overwriting the working copy.
                // A Changed file's Version was already incremented during loading, so the
                // archived one is the number before it.
                PFile f = p.GetItemByPath(path);
                // Example: the archive holds version 2 and the working file differs, so loading
                // raised Version to 3, and version 2 is what gets extracted here.
                long version = f.Version;
                if (f.Status == PMVSFileStatus.Changed)
                    version--;

                string tempDir = Path.GetTempPath();
                string perversyFile = Path.Combine(p.Path, p.Name + ".PerVerSy-7z");
                string name = version + "?" + path;
                name = Path2NormalizedPath(name);

                RestoreFileFromPerversyArchive(perversyFile, name, tempDir);

                tempDir = Path.Combine(tempDir, name);
                string originalFilePath = Path.Combine(p.Path, path);

                // The working copy is overwritten with the extracted version.
                File.Copy(tempDir, originalFilePath, true);
            }
        }


        public void DeleteFileFromProject(PProject p, string path)
        {
            lock (PConstants.RepositoryLock)
            {
                string perversyFile = Path.Combine(p.Path, p.Name + ".PerVerSy-7z");
                // The "*" is not escaped, so it stays a 7za wildcard and "*?path" matches every
                // version of the file, all of which are deleted.
                string name = Path2NormalizedPath("*?" + path);
                DeleteFileFromPerversyArchive(perversyFile, name);
            }
        }

        public void DeleteExactFileFromProject(PProject p, string name)
        {
            lock (PConstants.RepositoryLock)
            {
                string perversyFile = Path.Combine(p.Path, p.Name + ".PerVerSy-7z");
                // Deletes exactly one entry, given in unescaped "version?relativePath" form.
                name = Path2NormalizedPath(name);
                DeleteFileFromPerversyArchive(perversyFile, name);
            }
        }

        private void DeleteFileFromPerversyArchive(string archive, string name)
        {
            Process pr = new Process();
            pr.StartInfo = new ProcessStartInfo();
            // d deletes the matching entries; -r applies the name pattern recursively.
            pr.StartInfo.Arguments = string.Format("d -r \"{0}\" \"{1}\" ", archive, name);
            pr.StartInfo.FileName = "7z" + Path.DirectorySeparatorChar + "7za.exe";
            pr.StartInfo.UseShellExecute = false;
            pr.StartInfo.CreateNoWindow = true;
            pr.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pr.Start();
            pr.WaitForExit();

            if (pr.ExitCode != 0)
                throw new Exception("RestoreFileFromPerversyArchive " + pr.ExitCode);
        }

        private void RestoreFileFromPerversyArchive(string archive, string name, string folder)
        {
            Process pr = new Process();
            pr.StartInfo = new ProcessStartInfo();
            // e extracts without stored folders into the -o folder, and -y answers yes to
            // overwrite prompts.
            pr.StartInfo.Arguments = string.Format("e -y \"{0}\" \"-o{1}\" \"{2}\" ", archive, folder, name);
            pr.StartInfo.FileName = "7z" + Path.DirectorySeparatorChar + "7za.exe";
            pr.StartInfo.UseShellExecute = false;
            pr.StartInfo.CreateNoWindow = true;
            pr.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pr.Start();
            pr.WaitForExit();

            if (pr.ExitCode != 0)
                throw new Exception("RestoreFileFromPerversyArchive " + pr.ExitCode);
        }

        public void AddFileToProject(PProject p, string path)
        {
            lock (PConstants.RepositoryLock)
            {
                //Copy original file to a temp file
                string tempLocation = Path.Combine(Path.GetTempPath(), "pvs73mpfi13.tmp");
                // The working file is copied to a temp name first, so the original stays untouched
                // while the copy is renamed and archived.
                File.Copy(Path.Combine(p.Path, path), tempLocation, true);

                FileInfo fi = new FileInfo(tempLocation);

                PFile pvsFile = p.GetItemByPath(path);
                // A Changed or New file already carries the next number from loading, a file in
                // any other status gets one more than its version, and a file not in the list
                // starts at 0. Example: an Ok file at version 3 is archived as 4, and a Changed
                // file shown as version 4 is also archived as 4.
                long version = 0;
                if (pvsFile != null)
                    if (pvsFile.Status == PMVSFileStatus.Changed || pvsFile.Status == PMVSFileStatus.New)
                        version = pvsFile.Version;
                    else
                        version = pvsFile.Version + 1;

                string name = version + "?" + path;
                name = Path2NormalizedPath(name);
                string tempFileName = Path.Combine(Path.GetTempPath(), name);

                //Rename the temp file
                File.Delete(tempFileName);
                // File.Move throws when the target exists, so a leftover from an earlier run is
                // deleted first; the renamed temp copy carries the escaped entry name that the
                // listing parser expects.
                File.Move(tempLocation, tempFileName);

                //Open the perversy archive and add the file to the archive
                string perversyFile = Path.Combine(p.Path, p.Name + ".PerVerSy-7z");
                // 7za creates the archive if it does not exist yet, so the first add of a project
                // needs no separate setup.
                AddFileToPerversyArchive(perversyFile, tempFileName);
            }
        }

        private void AddFileToPerversyArchive(string archive, string file)
        {
            Process pr = new Process();
            pr.StartInfo = new ProcessStartInfo();
            pr.StartInfo.Arguments = "a \"" + archive + "\" \"" + file + "\"";
            pr.StartInfo.FileName = "7z" + Path.DirectorySeparatorChar + "7za.exe";
            pr.StartInfo.UseShellExecute = false;
            pr.StartInfo.CreateNoWindow = true;
            pr.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pr.Start();
            pr.WaitForExit();

            if (pr.ExitCode != 0)
                throw new Exception("AddFileToPerversyArchive " + pr.ExitCode);
        }



        /// <summary>
        /// Change fingerprint: SHA-1 of "length?yyyyMMddHHmmss", so it depends only on size and
        /// write time to the second, not on file content. This overload reads both from disk and
        /// passes the write time through PUtils.Daylight2Time first.
        /// </summary>
        string GetFileCheckSum(string f)
        {
            FileInfo fi = new FileInfo(f);

            DateTime d = PUtils.Daylight2Time(fi.LastWriteTime);

            string a = fi.Length.ToString() + "?" + d.ToString("yyyyMMddHHmmss");
            System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed();
            //The result will be a byte array 
            //so we need convert this into a printable 
            //string using 'ToBase64String' method
            byte[] arrbytHashValue = sha1.ComputeHash(System.Text.Encoding.ASCII.GetBytes(a));
            return System.Convert.ToBase64String(arrbytHashValue);
        }

        /// <summary>
        /// Same fingerprint from given values, used for archive entries whose size and date come
        /// from the listing; both overloads must build the same string for a matching file to
        /// compare equal.
        /// </summary>
        string GetFileCheckSum(long length, DateTime lastWriteTime)
        {
            string a = length.ToString() + "?" + lastWriteTime.ToString("yyyyMMddHHmmss");
            System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed();
            //The result will be a byte array 
            //so we need convert this into a printable 
            //string using 'ToBase64String' method
            byte[] arrbytHashValue = sha1.ComputeHash(System.Text.Encoding.ASCII.GetBytes(a));
            return System.Convert.ToBase64String(arrbytHashValue);
        }

        /// <summary>
        /// Builds p.Files in two passes, archive first and then the working folder; the order
        /// matters because the folder pass only updates or adds to what the archive pass recorded.
        /// </summary>
        private void LoadProjectFiles(PProject p)
        {
            try
            {
                LoadPerversyProjectFiles(p);
                LoadDirectoryProjectFiles(p);

                // Index is assigned after sorting, so it equals each file's position in the name
                // order.
                p.Files.Sort(new PFile.NameComparer());
                for (int i = 0; i < p.Files.Count; i++)
                {
                    p.Files[i].Index = i;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as 7za.exe missing or exiting with an error, is shown to the
                // user and the project keeps a single Error entry instead of a partial list.
                ExceptionUI ex = new ExceptionUI(e);
                ex.ShowDialog();

                PFile ferr = new PFile();
                ferr.Path = "Error";
                ferr.Status = PMVSFileStatus.Error;
                p.Files.Clear();
                p.Files.Add(ferr);
            }
        }

        private void LoadPerversyProjectFiles(PProject p)
        {
            p.Files.Clear();
            List<string> fis = GetPerversyFiles(Path.Combine(p.Path, p.Name + ".PerVerSy-7z"));

            // Every archived file starts as Deleted; the folder pass later changes the status of
            // those still on disk.
            foreach (string s in fis)
            {
                string[] tokens = s.Split("?".ToCharArray());
                string path = tokens[1];
                // Several entries share one path, one per version; only the highest version's
                // size, date and checksum are kept.
                PFile f = p.GetItemByPath(path);
                
                //File must be created
                if (f == null)
                {
                    f = new PFile();
                    f.Status = PMVSFileStatus.Deleted;                    
                    f.Path = tokens[1];
                    f.Size = long.Parse(tokens[2]);
                    // DateTime.Parse reads the listed Modified value with the current culture's
                    // rules.
                    f.ModifDate = DateTime.Parse(tokens[3]);
                    f.Version = long.Parse(tokens[0]);
                    f.CheckSum = GetFileCheckSum(f.Size, f.ModifDate);

                    p.Files.Add(f);
                }
                else
                {
                    long newver = long.Parse(tokens[0]);
                    //File must be changed
                    if (newver > f.Version)
                    {
                        f.Size = long.Parse(tokens[2]);
                        f.ModifDate = DateTime.Parse(tokens[3]);
                        f.Version = newver;
                        f.CheckSum = GetFileCheckSum(f.Size, f.ModifDate);
                    }
                }
            }
        }

        private void LoadDirectoryProjectFiles(PProject p)
        {
            string prjpath = p.Path;
            List<string> fis = GetDirectoryFiles(prjpath);

            // Errors outrank changes when the project status is set at the end; New and Deleted
            // files set neither flag.
            bool hasReallyChanged = false;
            bool hasErrorOccured = false;

            //For each file in the project folder
            foreach (string file in fis)
            {
                // The project's own archive sits in the same folder and is skipped.
                if (Path.GetExtension(file) != ".PerVerSy-7z")
                {
                    bool exists = false;

                    //For each file from the perversy archive
                    for (int j = 0; j < p.Files.Count; j++)
                    {

                        // Paths are compared without regard to case; the relative path cuts one
                        // separator after p.Path, so p.Path must not end with a separator.
                        if (p.Files[j].Path.ToLower() == file.Substring(prjpath.Length + 1).ToLower())
                        {
                            try
                            {
                                if (p.Files[j].Status != PMVSFileStatus.Error)
                                {
                                    string sumArchive = p.Files[j].CheckSum;
                                    // Reading the file's size or date can throw, which sends the
                                    // entry to the catch below as an Error with version 0.
                                    string sumDirectory = GetFileCheckSum(file);

                                    if (sumArchive == sumDirectory)
                                    {
                                        p.Files[j].Status = PMVSFileStatus.Ok;
                                    }
                                    else
                                    {
                                        p.Files[j].Archived = false;
                                        p.Files[j].Status = PMVSFileStatus.Changed;
                                        // Version now names the next version to archive, which
                                        // AddFileToProject uses as it is and
                                        // RestoreFileFromProject steps back from.
                                        p.Files[j].Version++;
                                        p.Files[j].CheckSum = sumDirectory;
                                        hasReallyChanged = true;
                                    }
                                }
                                else
                                {
                                    hasErrorOccured = true;
                                }
                            }
                            catch
                            {
                                p.Files[j].Archived = false;
                                p.Files[j].Status = PMVSFileStatus.Error;
                                p.Files[j].Version = 0;
                                hasErrorOccured = true;
                            }


                            exists = true;
                            break;
                        }
                    }

                    if (!exists)
                    {
                        //Adauga un fisier pt care nu ecista versiuni anterioare n perversy
                        PFile pf = new PFile();
                        // Placeholder checksum, replaced below unless reading the file's
                        // information fails.
                        pf.CheckSum = "0000000000";
                        pf.Path = file.Substring(prjpath.Length + 1);
                        pf.Version = 0;
                        try
                        {
                            FileInfo fi = new FileInfo(file);
                            pf.Archived = false;
                            pf.CheckSum = GetFileCheckSum(fi.Length, fi.LastWriteTime);
                            // New files stay at version 0, the number AddFileToProject gives their
                            // first archived copy.
                            pf.Status = PMVSFileStatus.New;
                            pf.Size = fi.Length;
                            pf.ModifDate = PUtils.Daylight2Time(fi.LastWriteTime);
                        }
                        catch
                        {
                            pf.Archived = false;
                            pf.CheckSum = "0000000000";
                            pf.Status = PMVSFileStatus.Error;
                            pf.Size = 0;
                            pf.ModifDate = DateTime.Now;
                            hasErrorOccured = true;
                        }
                        p.Files.Add(pf);
                    }
                    

                }
            }

            if (hasErrorOccured)
                p.Status = PMVSProjectStatus.Error;
            else if (hasReallyChanged)
                p.Status = PMVSProjectStatus.Changed;
            else
                p.Status = PMVSProjectStatus.OK;

        }

        /// <summary>
        /// Linear search by exact, case-sensitive name; returns null when no project matches.
        /// </summary>
        public PProject GetProjectByName(string name)
        {
            lock (PConstants.RepositoryLock)
            {
                foreach (PProject p in Projects)
                    if (p.Name == name)
                        return p;
                return null;
            }
        }

        /// <summary>
        /// Returns every archived version of one file, sorted with PFile.VersionComparer and
        /// reversed so the first item is taken as the latest, plus a Changed entry on top when the
        /// working copy differs from it.
        /// </summary>
        public List<PFile> GetFileVersions(PProject p, string path)
        {
            lock (PConstants.RepositoryLock)
            {
                string perversyFile = Path.Combine(p.Path, p.Name + ".PerVerSy-7z");
                // As in DeleteFileFromProject, "*?path" matches all versions of the file.
                string name = Path2NormalizedPath("*?" + path);
                List<string> listFiles = GetFileVersionsFromPerversyArchive(perversyFile, name);

                List<PFile> myPFiles = new List<PFile>();

                foreach (string entry in listFiles)
                {
                    string[] tokens = entry.Split("?".ToCharArray());
                    PFile f = new PFile();
                    f.Status = PMVSFileStatus.Ok;
                    f.Path = tokens[1];
                    f.Size = long.Parse(tokens[2]);
                    f.ModifDate = DateTime.Parse(tokens[3]);
                    // Checksums come from the listed size and date, so they can be compared with
                    // the working file's fingerprint.
                    f.CheckSum = GetFileCheckSum(f.Size, f.ModifDate);
                    f.Version = long.Parse(tokens[0]);

                    myPFiles.Add(f);
                }
                myPFiles.Sort(new PFile.VersionComparer());
                myPFiles.Reverse();

                // Errors here, such as a missing working file or an empty version list where
                // myPFiles[0] does not exist, are ignored and the list is returned without the
                // extra entry.
                try
                {
                    string originalFilePath = Path.Combine(p.Path, path);
                    string sumArchive = GetFileCheckSum(originalFilePath);

                    // If the working copy differs from the first listed version, an unarchived
                    // entry numbered one higher is put first. Example: versions 3, 2, 1 and an
                    // edited file give 4 (Changed), 3, 2, 1.
                    if (myPFiles[0].CheckSum != sumArchive)
                    {
                        FileInfo fi = new FileInfo(originalFilePath);

                        //Adauga fisierul care nu e in arhiva
                        PFile pf = new PFile();
                        pf.Archived = false;
                        pf.Status = PMVSFileStatus.Changed;
                        pf.CheckSum = sumArchive;
                        pf.Path = path;
                        pf.Size = fi.Length;
                        pf.ModifDate = PUtils.Daylight2Time(fi.LastWriteTime);
                        pf.Version = myPFiles[0].Version + 1;

                        myPFiles.Insert(0, pf);
                    }
                }
                catch
                {             
                } 


                // Index is assigned after the possible insert, so it matches each item's list
                // position.
                for (int i = 0; i < myPFiles.Count; i++)
                {
                    myPFiles[i].Index = i;
                }

                return myPFiles;
            }
        }

        /// <summary>
        /// Parses output the same way as GetPerversyFiles, but 7za lists only entries matching
        /// name, so the result holds the versions of one file.
        /// </summary>
        private List<string> GetFileVersionsFromPerversyArchive(string archive, string name)
        {
            if (!File.Exists(archive))
                return new List<string>();

            Process pr = new Process();
            pr.StartInfo = new ProcessStartInfo();
            pr.StartInfo.Arguments = string.Format("l -slt \"{0}\" \"{1}\"", archive, name);
            pr.StartInfo.FileName = "7z" + Path.DirectorySeparatorChar + "7za.exe";
            pr.StartInfo.RedirectStandardOutput = true;
            pr.StartInfo.UseShellExecute = false;
            pr.StartInfo.CreateNoWindow = true;
            pr.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pr.StartInfo.StandardOutputEncoding = Encoding.Default;
            pr.Start();

            List<string> ris = new List<string>();

            string current = "";

            using (StreamReader sr = pr.StandardOutput)
            {
                string s;
                bool entries = false;
                while ((s = PUtils.OemToChar(pr.StandardOutput.ReadLine())) != null)
                {
                    // As in GetPerversyFiles, the entries follow the "----------" line.
                    if (s == "----------")
                        entries = true;
                    if (!entries)
                        continue;
                    if (s.IndexOf("Path = ") == 0)
                    {
                        if (current != "")
                            ris.Add(current);
                        current = NormalizedPath2Path(s.Substring("Path = ".Length));
                    }

                    if (s.IndexOf("Size = ") == 0)
                        current = current + "?" + s.Substring("Size = ".Length);

                    if (s.IndexOf("Modified = ") == 0)
                    {
                        current = current + "?" + s.Substring("Modified = ".Length);
                    }
                }
            }

            if (current != "")
                ris.Add(current);

            pr.WaitForExit();

            if (pr.ExitCode != 0)
                throw new Exception("GetPerversyFiles " + pr.ExitCode);

            return ris;
        }
    }
}
