using System.Collections.Generic;

namespace Perversy
{
    public class PProject
    {
        public string Name;
        public string Path;
        public PMVSProjectStatus Status;
        public List<PFile> Files = new List<PFile>();

        /// <summary>
        /// The file whose Path is the given path relative to the project folder, or null.
        /// </summary>
        public PFile GetItemByPath(string path)
        {
            foreach (PFile f in Files)
                if (f.Path == path)
                    return f;
            return null;
        }
    }
}
