// Stand-in for the Windows shell's Shell.Application COM object: only the members that the page calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Shell32
{
    [ProgId("Shell.Application")]
    public class Shell : IDisposable
    {
        /// <summary>
        /// Gets the folder of a path or of 23 (common Programs), or null where there is none.
        /// </summary>
        public Folder NameSpace(object vDir)
        {
            FolderItem self = new FolderItem(vDir.Equals(23) ? Environment.GetEnvironmentVariable("COMMON_PROGRAMS") : (string)vDir);
            return Directory.Exists(self.Local) ? new Folder { Self = self } : null;
        }

        /// <summary>
        /// Releases the object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Folder
    {
        public FolderItem Self { get; internal set; }

        /// <summary>
        /// Gets the folder's item of that name, or null where there is no such file.
        /// </summary>
        public FolderItem ParseName(string name)
        {
            FolderItem item = new FolderItem(this.Self.Path + "\\" + name);
            return File.Exists(item.Local) ? item : null;
        }
    }

    public class FolderItem
    {
        // The full paths of the shortcuts pinned to the taskbar
        private static readonly HashSet<string> pinned = new HashSet<string>();

        internal FolderItem(string path)
        {
            // The shell joins paths with "\"; the disk takes this machine's separator
            this.Path = path;
            this.Local = System.IO.Path.GetFullPath(path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }

        public string Path { get; private set; }

        internal readonly string Local;

        /// <summary>
        /// Gets the item's verbs: one pins it to the taskbar while it isn't pinned, another unpins it.
        /// </summary>
        public FolderItemVerbs Verbs()
        {
            if (pinned.Contains(this.Local))
            {
                return new FolderItemVerbs { new FolderItemVerb { Name = "Unpin from Tas&kbar", Action = () => pinned.Remove(this.Local) } };
            }
            return new FolderItemVerbs { new FolderItemVerb { Name = "Pin to Tas&kbar", Action = () => pinned.Add(this.Local) } };
        }
    }

    public class FolderItemVerbs : List<FolderItemVerb>
    {
        /// <summary>
        /// Gets the number of verbs.
        /// </summary>
        public new int Count()
        {
            return base.Count;
        }

        /// <summary>
        /// Gets the verb at that index.
        /// </summary>
        public FolderItemVerb Item(int index)
        {
            return this[index];
        }
    }

    public class FolderItemVerb
    {
        internal Action Action;

        public string Name { get; internal set; }

        /// <summary>
        /// Carries out the verb.
        /// </summary>
        public void DoIt()
        {
            this.Action();
        }
    }
}
