using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;

namespace brivinor
{
    /// <summary>
    /// Collects video files and disc-rip entries under searchpath into FileList. Each added entry
    /// increments foundfiles. Search adds to the list without clearing it, so calling it twice
    /// accumulates entries.
    /// </summary>
    class FileLister
    {
        private bool subfolders;
        private bool excludetagged;
        private string searchpath = "";
        public int foundfiles;
        public List<EditedFile> FileList = new List<EditedFile>();

        /// <summary>
        /// folders turns on recursion into subdirectories. notagged skips any file that already has
        /// a sibling .TAG file with the same base name.
        /// </summary>
        public FileLister(string path, bool folders, bool notagged)
        {
            // Initialization
            foundfiles = 0;
            searchpath = path;
            subfolders = folders;
            excludetagged = notagged;
        }

        public void Search()
        {
            // For search and exclusion purposes, use a support list
            List<string> templist = new List<string>();
            string[] tags_found;
            
            // Any exception from a directory scan ends the whole search. The catch then sets
            // foundfiles to -1, and entries added before the exception stay in FileList.
            try
            {
                // Get list of TAG files
                foreach(string item in Directory.GetFiles(searchpath, "*.TAG", subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                    templist.Add(item);
                // Convert to array to list everything fast and easy
                tags_found = templist.ToArray();
               
                // Search for Video Files
                foreach(string type in EvaConst.VIDEO_FILES)
                {
                    foreach(string item in Directory.GetFiles(searchpath, type, subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                    {
                        // If there's a TAG file, it's already written
                        if(excludetagged)
                        {
                            // Example: for D:\Movies\Alien.mkv the expected tag is
                            // D:\Movies\Alien.TAG. The lookup ignores case, so alien.tag also
                            // counts as present.
                            string new_file_name = Path.Combine(Path.GetDirectoryName(item), Path.GetFileNameWithoutExtension(item) + ".TAG");
                            // Look if it Contains TAG
                            if(!tags_found.Contains(new_file_name, StringComparer.OrdinalIgnoreCase))
                            {
                                // No TAG found
                                FileList.Add(new EditedFile(Path.GetFileName(item), Path.GetDirectoryName(item), Path.GetFileName(item)));
                                foundfiles++;
                            }
                        }
                        else
                        {
                            FileList.Add(new EditedFile(Path.GetFileName(item), Path.GetDirectoryName(item), Path.GetFileName(item)));
                            foundfiles++;
                        }
                    }
                }

                // Search for folders in rips
                foreach(string type in EvaConst.RIP_FILES)
                {
                    foreach(string item in Directory.GetFiles(searchpath, type, subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                    {
                        // Record folder name for future use
                        string FolderName;
                        // The last path segment is the folder holding the file. If it matches
                        // RIP_FOLDERS[0] or [1], the entry is named after its parent instead. A
                        // single-segment path makes the -2 index throw, which ends the search with
                        // foundfiles = -1.
                        string [] str = Path.GetDirectoryName(item).Split(Path.DirectorySeparatorChar);

                        // If we match a subfolder like VIDEO_TS, we need to get the parent folder, so check for that first
                        if(str[str.Count() - 1] == EvaConst.RIP_FOLDERS[0] || str[str.Count() - 1] == EvaConst.RIP_FOLDERS[1])
                            FolderName = str[str.Count() - 2];
                        else
                            FolderName = str[str.Count() - 1];

                        // Work out the tag file
                        if(excludetagged)
                        {
                            // The tag is looked up beside the rip file itself, not beside the
                            // folder whose name labels the entry.
                            string new_file_name = Path.Combine(Path.GetDirectoryName(item), Path.GetFileNameWithoutExtension(item) + ".TAG");
                            // Look if it Contains TAG
                            if(!tags_found.Contains(new_file_name, StringComparer.OrdinalIgnoreCase))
                            {
                                // No TAG found
                                FileList.Add(new EditedFile(FolderName, Path.GetDirectoryName(item), Path.GetFileName(item)));
                                foundfiles++;
                            }
                        }
                        else
                        {
                            // Rip entries show the folder name but keep the real file name as the
                            // third argument.
                            FileList.Add(new EditedFile(FolderName, Path.GetDirectoryName(item), Path.GetFileName(item)));
                            foundfiles++;
                        }
                    }
                }

                // Clean up
                templist = null;
                tags_found = null;
            }
            catch(Exception)
            {
                templist = null;
                tags_found = null;
                foundfiles = -1;
                return;
            }
        }
    }
}
