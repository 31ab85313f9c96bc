/*
 * Compares the entries of several root folders and marks each one as unchanged, added, removed or
 * changed. Callers register roots with AddRoot, fill each one by index with AddContents, then call
 * CheckContents and read each aligned list back with GetContents; Renew drops all roots before a
 * new run. CheckContents first merges entries by name and format across all roots, inserting
 * Remove entries where a root lacks one, and sorts each list by file name. It then compares only
 * the first two roots, position by position, hashing files and walking folders recursively. Both
 * passes report progress through Form1.ProgressChange_Send and stop early when that call returns
 * true.
 */
namespace ixmeren.utils.file
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    using red_horn;

    using ixmeren.utils.diff;

    public class DirectoryDifference
    {
        private CultureInfo culture_jp;

        private StringComparer StringComp;

        /// <summary>
        /// One ContentsManager per root, in AddRoot order; the list index is the root index used by
        /// AddContents and GetContents.
        /// </summary>
        private List<ContentsManager> Items;

        public DirectoryDifference()
        {
            this.culture_jp = new CultureInfo("ja-JP");
            this.StringComp = StringComparer.Create(culture_jp, true);
            this.Items = new List<ContentsManager>();
        }

        public void AddRoot(string path)
        {
            this.Items.Add(new ContentsManager(path));
        }

        /// <summary>
        /// Files are appended before folders, each with Difference Null until CheckContentsExists
        /// marks it. An index that has no root yet is ignored without error, so AddRoot must be
        /// called first.
        /// </summary>
        public void AddContents(int index, string[] files, string[] folders)
        {
            if (index < this.Items.Count)
            {
                foreach (string file in files)
                {
                    this.Items[index].Contents.Add(new FileManager(file, DifferenceTypes.Null));
                }
                foreach (string folder in folders)
                {
                    this.Items[index].Contents.Add(new FileManager(folder, DifferenceTypes.Null));
                }
            }
        }

        /// <summary>
        /// Returns true when a progress report asked to stop. The content comparison runs only if
        /// the existence pass finished, because it relies on the lists being aligned.
        /// </summary>
        internal bool CheckContents()
        {
            bool flgStop = false;

            flgStop = this.CheckContentsExists();
            if(!flgStop)
            {
                flgStop = this.CheckContentsContent();
            }

            return flgStop;
        }

        private bool CheckContentsExists()
        {
            bool flgStop = false;

            int idx = 0;

            Form1.ProgressChange_Send(null, 100, 0);

            // Union of entries across all roots, keyed on Name plus FileFormat. The first root
            // holding an entry supplies the FileManager kept here, so its FullPath points into
            // that root.
            List<FileManager> compare = new List<FileManager>();
            foreach (ContentsManager item in this.Items)
            {
                // A true return means stop. Breaking here leaves compare partial, and the early
                // return below skips the alignment pass.
                flgStop = Form1.ProgressChange_Send(null, this.Items.Count, ++idx);
                if (flgStop)
                {
                    break;
                }

                foreach (FileManager ffile in item.Contents)
                {
                    bool flgExist = false;

                    foreach (FileManager file in compare)
                    {
                        if (ffile.Name == file.Name &&
                            ffile.FileFormat == file.FileFormat)
                        {
                            flgExist = true;
                            break;
                        }
                    }

                    if (!flgExist)
                    {
                        compare.Add(ffile);
                    }
                }
            }

            if(flgStop)
            {
                return flgStop;
            }

            idx = 0;

            Form1.ProgressChange_Send(null, 100, 0);

            foreach (ContentsManager item in this.Items)
            {
                flgStop = Form1.ProgressChange_Send(null, this.Items.Count, ++idx);
                if (flgStop)
                {
                    break;
                }

                // For each union entry, a matching entry in this root is marked None. Otherwise a
                // Remove entry carrying the other root's FullPath is inserted, so the root gains
                // an entry for it.
                foreach (FileManager ffile in compare)
                {
                    bool flgExist = false;

                    foreach (FileManager file in item.Contents)
                    {
                        if (file.Name == ffile.Name &&
                            file.FileFormat == ffile.FileFormat)
                        {
                            flgExist = true;
                            file.Difference = DifferenceTypes.None;
                            break;
                        }
                    }

                    if (!flgExist)
                    {
                        bool flgInsert = false;

                        // The new entry goes before the first entry that already has a non-Null
                        // state, or at index 0 when there is none; the sort below then decides its
                        // final position.
                        for (int i = 0; i < item.Contents.Count(); i++)
                        {
                            if (item.Contents[i].Difference != DifferenceTypes.Null)
                            {
                                item.Contents.Insert(i, new FileManager(ffile.FullPath, DifferenceTypes.Remove));
                                flgInsert = true;
                                break;
                            }
                        }
                        if (!flgInsert)
                        {
                            item.Contents.Insert(0, new FileManager(ffile.FullPath, DifferenceTypes.Remove));
                        }
                    }
                }

                // CheckContentsContent pairs the entries of the first two roots by index, so it
                // depends on this sort putting matching names at the same position.
                FileManager[] items = item.Contents.ToArray();
                Array.Sort(items, FileManager.SortFileNameAscending());
                item.Contents = new List<FileManager>(items);
            }

            return flgStop;
        }

        private bool CheckContentsContent()
        {
            bool flgStop = false;

            // With fewer than two roots there is nothing to pair, so false is returned without
            // reporting progress.
            if (this.Items.Count <= 1)
            {
                return flgStop;
            }

            try
            {
                Form1.ProgressChange_Send(null, 100, 0);

                // Walks the first root's list and indexes the second root with the same i.
                // Progress is reported as i before the entry is handled, so the last report is
                // Count - 1.
                for (int i = 0; i < this.Items[0].Contents.Count; i++)
                {
                    flgStop = Form1.ProgressChange_Send(null, this.Items[0].Contents.Count, i);
                    if (flgStop)
                    {
                        break;
                    }

                    // Remove marks the side that lacks the entry, and the real entry on the other
                    // side becomes Add. Example: a file only in root 1 leaves root 0 with a Remove
                    // entry and root 1 with None, which becomes Add here.
                    if(this.Items[0].Contents[i].Difference == DifferenceTypes.Remove && 
                       this.Items[1].Contents[i].Difference == DifferenceTypes.None)
                    {
                        this.Items[1].Contents[i].Difference = DifferenceTypes.Add;
                    }
                    else if(this.Items[1].Contents[i].Difference == DifferenceTypes.Remove && 
                            this.Items[0].Contents[i].Difference == DifferenceTypes.None)
                    {
                        this.Items[0].Contents[i].Difference = DifferenceTypes.Add;
                    }
                    else if (this.Items[0].Contents[i].FileFormat != FileFormats.Directory)
                    {
                        // The hash bytes are turned into strings with Encoding.Unicode so they can
                        // be compared with !=. Differing hashes mark both sides Change; equal
                        // hashes leave them None.
                        string hashFrom = Encoding.Unicode.GetString(HashCode.GetBytesSHA256(this.Items[0].Contents[i].FullPath));
                        string hashTo = Encoding.Unicode.GetString(HashCode.GetBytesSHA256(this.Items[1].Contents[i].FullPath));

                        if (hashFrom != hashTo)
                        {
                            this.Items[0].Contents[i].Difference = DifferenceTypes.Change;
                            this.Items[1].Contents[i].Difference = DifferenceTypes.Change;
                        }
                    }
                    else
                    {
                        // Two folders count as different if their recursive subfolder lists differ
                        // in length, or differ in the last path segment of any subfolder at the
                        // same position. They also differ if their recursive file counts differ,
                        // or if the hash of any file at the same position differs. The checks stop
                        // at the first difference found.
                        string[] aryFromDirectory = Directory.GetDirectories(
                            this.Items[0].Contents[i].FullPath, "*", SearchOption.AllDirectories);
                        string[] aryToDirectory = Directory.GetDirectories(
                            this.Items[1].Contents[i].FullPath, "*", SearchOption.AllDirectories);

                        bool isDifference = (aryFromDirectory.Length != aryToDirectory.Length);

                        if (!isDifference)
                        {
                            for (int j = 0; j < aryFromDirectory.Length; j++)
                            {
                                isDifference = (new DirectoryInfo(aryFromDirectory[j]).Name != 
                                                new DirectoryInfo(aryToDirectory[j]).Name);
                                if (isDifference)
                                {
                                    break;
                                }
                            }
                        }

                        if (!isDifference)
                        {
                            string[] aryFromFile = Directory.GetFiles(
                                this.Items[0].Contents[i].FullPath, "*", SearchOption.AllDirectories);
                            string[] aryToFile = Directory.GetFiles(
                                this.Items[1].Contents[i].FullPath, "*", SearchOption.AllDirectories);

                            isDifference = (aryFromFile.Length != aryToFile.Length);

                            if (!isDifference)
                            {
                                for (int j = 0; j < aryFromFile.Length; j++)
                                {
                                    string hashFrom = Encoding.Unicode.GetString(HashCode.GetBytesSHA256(aryFromFile[j]));
                                    string hashTo = Encoding.Unicode.GetString(HashCode.GetBytesSHA256(aryToFile[j]));

                                    isDifference = (hashFrom != hashTo);
                                    if (isDifference)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        if (isDifference)
                        {
                            this.Items[0].Contents[i].Difference = DifferenceTypes.Change;
                            this.Items[1].Contents[i].Difference = DifferenceTypes.Change;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return flgStop;
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller alter the stored result; an index
        /// past the last root throws from the List indexer.
        /// </summary>
        internal List<FileManager> GetContents(int index)
        {
            return this.Items[index].Contents;
        }

        /// <summary>
        /// Replaces the root list, discarding all roots and results, so AddRoot must be called
        /// again before AddContents.
        /// </summary>
        internal void Renew()
        {
            this.Items = new List<ContentsManager>();
        }

        /// <summary>
        ///  アイテム管理クラス
        /// </summary>
        private class ContentsManager
        {
            internal string RootFolder { get; private set; }
            internal List<FileManager> Contents { get; set; }
            internal DifferenceTypes[] Diffs { get; set; }

            /// <summary>
            /// Starts with an empty Contents list, and RootFolder keeps the path given to AddRoot.
            /// </summary>
            internal ContentsManager(string name)
            {
                this.RootFolder = name;
                this.Contents = new List<FileManager>();
            }
        }
   }
}
