/*
 * Compares the lines of one or two text files. Roots are added with AddRoot and filled with
 * AddContents, CheckContents builds each root's display list, and GetContents reads a list
 * afterwards. With two roots, the runs from CompareProcessor are expanded line by line into both
 * lists. With one root, every line is listed as None. Progress goes through
 * Form1.ProgressChange_Send, and a cancel stops filling, so the lists stay partial. Renew drops
 * all roots.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

using red_horn;

using ixmeren.utils.diff;
using ixmeren.utils.document.compare;
using ixmeren.utils.encode;

namespace ixmeren.utils.document
{
    /// <summary>
    /// Compares the lines of one or two text files; each root's result is a list of lines of equal
    /// length on both sides, a blank Remove line standing opposite a line found on one side only.
    /// </summary>
    class DocumentsDifference
    {
        /// <summary>
        /// One entry per root, in the order AddRoot was called; AddContents and GetContents use
        /// that order as the index.
        /// </summary>
        private List<ContentsManager> _items;

        internal DocumentsDifference()
        {
            _items = new List<ContentsManager>();
        }

        internal void AddRoot(string path)
        {
            _items.Add(new ContentsManager(path));
        }

        /// <summary>
        /// Reads the file's lines with the given encoding; an index with no root is ignored.
        /// </summary>
        internal void AddContents(int index, string path, EncodingTypes type)
        {
            if (index < _items.Count)
            {
                // The encoder is chosen from the file and the requested type, and each line
                // becomes one entry to compare.
                foreach (string line in File.ReadAllLines(path, EncodeManaged.TypeEncoder(path, type)))
                {
                    _items[index].Compares.AddCompareList(line);
                }
            }
        }

        /// <summary>
        /// Returns true when the progress callback asks to stop.
        /// </summary>
        internal bool CheckContents()
        {
            bool cancel = false;

            // The progress window appears at 0 before CompareResults starts.
            Form1.ProgressChange_Send(null, 100, 0);

            if (_items.Count == 2)
            {
                ContentsManager source = _items[0];
                ContentsManager target = _items[1];
                ArrayList results = new CompareProcessor(source.Compares, target.Compares).CompareResults();

                int done = 0;
                foreach (CompareResultBetween crb in results)
                {
                    // Progress advances once per run, not once per line.
                    cancel = Form1.ProgressChange_Send(null, results.Count, ++done);
                    if (cancel)
                    {
                        break;
                    }

                    for (int i = 0; i < crb.Length; i++)
                    {
                        // A run of Length lines starts at SourceIndex on the source side and at
                        // TargetIndex on the target side. Each step adds one entry to both lists,
                        // so the two lists always stay the same length.
                        if (crb.Status == CompareResultStatus.Remove)
                        {
                            // ソース側のみ -> ターゲット側は空白
                            source.AddLine(crb.SourceIndex + i, DifferenceTypes.Add);
                            target.Contents.Add(new DocumentManager("", DifferenceTypes.Remove));
                        }
                        else if (crb.Status == CompareResultStatus.Add)
                        {
                            // ターゲット側のみ -> ソース側は空白
                            source.Contents.Add(new DocumentManager("", DifferenceTypes.Remove));
                            target.AddLine(crb.TargetIndex + i, DifferenceTypes.Add);
                        }
                        else
                        {
                            DifferenceTypes type = (crb.Status == CompareResultStatus.NoChange) ?
                                DifferenceTypes.None : DifferenceTypes.Change;
                            source.AddLine(crb.SourceIndex + i, type);
                            target.AddLine(crb.TargetIndex + i, type);
                        }
                    }
                }
            }
            else if (_items.Count == 1)
            {
                ContentsManager item = _items[0];
                int max = item.Compares.Count();
                for (int i = 0; i < max; i++)
                {
                    // Here progress counts from 0, one step per line.
                    cancel = Form1.ProgressChange_Send(null, max, i);
                    if (cancel)
                    {
                        break;
                    }
                    item.AddLine(i, DifferenceTypes.None);
                }
            }

            // True when the user cancelled, in which case the lists hold only the lines added
            // before the stop.
            return cancel;
        }

        internal List<DocumentManager> GetContents(int index)
        {
            // The list is empty until CheckContents has run, and the index must refer to an
            // existing root.
            return _items[index].Contents;
        }

        internal void Renew()
        {
            _items = new List<ContentsManager>();
        }

        /// <summary>
        ///  テキストコンテンツクラス
        /// </summary>
        private class ContentsManager
        {
            internal string RootPath { get; private set; }
            internal DocumentCompareList Compares { get; private set; }
            internal List<DocumentManager> Contents { get; private set; }

            internal ContentsManager(string path)
            {
                RootPath = path;
                Compares = new DocumentCompareList();
                Contents = new List<DocumentManager>();
            }

            /// <summary>
            /// Adds line n of the file, numbered from 1.
            /// </summary>
            internal void AddLine(int n, DifferenceTypes type)
            {
                // n is the zero-based index in the compare list, and the stored line number is n +
                // 1.
                Contents.Add(new DocumentManager(((DocumentLine)Compares.GetIndex(n)).Line, type, n + 1));
            }
        }
    }
}
