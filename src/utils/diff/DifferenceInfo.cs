/*
 * Counts entries by difference kind; FileViewer.Add raises CountNone, CountContent, CountExists
 * and CountNotExists for None, Change, Add and Remove entries.
 */
using System;
using System.Windows.Forms;

using ixmeren.utils.diff;
using ixmeren.utils.file;
using ixmeren.utils.csv;
using ixmeren.utils.encode;

using Microsoft.VisualBasic;

namespace ixmeren.utils.diff
{
    #region DifferenceInfo
    public class DifferenceInfo
    {
        public Int32 CountNone { get; set; }
        public Int32 CountContent { get; set; }
        public Int32 CountExists { get; set; }
        public Int32 CountNotExists { get; set; }

        public DifferenceInfo(Int32 none, Int32 content, Int32 exists, Int32 notExists)
        {
            this.CountNone = none;
            this.CountContent = content;
            this.CountExists = exists;
            this.CountNotExists = notExists;
        }

        /// <summary>
        /// The parameterless form starts every count at -1, unlike the zeros FileViewer uses before
        /// counting.
        /// </summary>
        public DifferenceInfo() : this(-1, -1, -1, -1) { }
    }
    #endregion // #DifferenceInfo
}
