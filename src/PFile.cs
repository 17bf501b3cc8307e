/*
 * A plain record for one file of a box, or for one archived version of it, with comparers that
 * each order such records by a single field.
 */
using System;
using System.Collections.Generic;

namespace Perversy
{
    /// <summary>
    /// One file of a project, or one archived version of it. Path is relative to the project folder.
    /// </summary>
    public class PFile
    {
        public string Path;
        public PMVSFileStatus Status;
        public long Size;
        public DateTime ModifDate;
        /// <summary>
        /// In the tests a New file carries 0 and a Changed one carries the next free number, for
        /// example 1 after version 0 was archived.
        /// </summary>
        public long Version;
        public string CheckSum;
        public bool Archived;
        public int Index;

        // Each comparer sorts ascending; callers reverse the list for the opposite order.

        public class NameComparer : IComparer<PFile>
        {
            public int Compare(PFile x, PFile y)
            {
                // Only the last part of the path counts, so a.txt and sub/a.txt compare equal
                // here, while PathComparer tells them apart.
                return string.Compare(System.IO.Path.GetFileName(x.Path), System.IO.Path.GetFileName(y.Path));
            }
        }

        public class StatusComparer : IComparer<PFile>
        {
            public int Compare(PFile x, PFile y)
            {
                // Follows the enum's declared order, so Ok rows sort first and Error rows last.
                return x.Status.CompareTo(y.Status);
            }
        }

        public class SizeComparer : IComparer<PFile>
        {
            public int Compare(PFile x, PFile y)
            {
                return x.Size.CompareTo(y.Size);
            }
        }

        public class ModifDateComparer : IComparer<PFile>
        {
            public int Compare(PFile x, PFile y)
            {
                return x.ModifDate.CompareTo(y.ModifDate);
            }
        }

        public class VersionComparer : IComparer<PFile>
        {
            public int Compare(PFile x, PFile y)
            {
                return x.Version.CompareTo(y.Version);
            }
        }

        public class PathComparer : IComparer<PFile>
        {
            public int Compare(PFile x, PFile y)
            {
                // Compares the whole relative path with the current culture's rules.
                return string.Compare(x.Path, y.Path);
            }
        }
    }
}
