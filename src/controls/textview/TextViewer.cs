/*
 * Shows DocumentList as two columns, a right-aligned line number and the line text, both in the
 * line's difference colours. The caller fills DocumentList before SetText. SetText builds every
 * row at once, counts each line's type into DiffInfo and widens the text column to fit the longest
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ixmeren.controls.detailview;
using ixmeren.utils.diff;
using ixmeren.utils.document;
using ixmeren.utils.encode;

namespace ixmeren.controls.textview
{
    /// <summary>
    /// Lines of a text file with their numbers, blank for padding, in their difference colours.
    /// </summary>
    class TextViewer : GridViewer
    {
        internal List<DocumentManager> DocumentList { get; set; }

        internal TextViewer(string path, EncodingTypes type) : base(path, type, 1)
        {
            DocumentList = new List<DocumentManager>();
            ColumnHeadersVisible = false;
            // Column 0 holds numbers and column 1 holds text; the copyFrom of 1 passed to the base
            // leaves the numbers out of copied rows.
            AddColumn("", 50);
            AddColumn("", 100);
            Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Shows DocumentList; returns true on failure.
        /// </summary>
        internal bool SetText()
        {
            try
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                foreach (DocumentManager dm in DocumentList)
                {
                    // A LineSelfIndex above zero is shown, so 12 shows "12"; zero or below leaves
                    // the number cell blank.
                    string number = (dm.LineSelfIndex > 0) ? dm.LineSelfIndex.ToString() : "";
                    rows.Add(CreateRow(new object[] { number, dm.Text }, new DifferenceTypes[] { dm.Difference, dm.Difference }));
                    CountType(dm.Difference);
                }
                Rows.AddRange(rows.ToArray());

                // The text column is at least as wide as the longest line, so long lines scroll.
                string longest = DocumentList.Select(dm => dm.Text).OrderByDescending(t => t.Length).FirstOrDefault() ?? "";
                // Ten pixels are added beyond the measured text, and the width is capped at 65535.
                Columns[1].MinimumWidth = Math.Min(TextRenderer.MeasureText(longest, Font).Width + 10, 65535);
            }
            catch
            {
                return true;
            }
            return false;
        }

        protected override bool AddDetail(FormDetailView form, int index, int row, int col)
        {
            // Grid rows index DocumentList directly, because SetText adds one row per entry in
            // order. The line's own number, not the row, goes to the form.
            DocumentManager dm = DocumentList[row];
            form.AddContents(index, dm.Text, dm.LineSelfIndex);
            return true;
        }
    }
}
