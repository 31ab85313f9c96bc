/*
 * Lays a byte dump into the grid. The constructor builds an offset column and sixteen byte
 * columns. The caller fills ByteList and TypeList side by side, then calls SetText, which turns
 * each run of sixteen entries into one row.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ixmeren.utils.diff;
using ixmeren.utils.encode;

namespace ixmeren.controls.binaryview
{
    /// <summary>
    /// Bytes in hex, 16 to a row behind their offset, each in its difference colours.
    /// </summary>
    class BinaryViewer : GridViewer
    {
        private const int RowBytes = 16;

        /// <summary>
        /// Hex pairs, "" for padding.
        /// </summary>
        internal string[] ByteList { get; set; }

        internal DifferenceTypes[] TypeList { get; set; }

        internal BinaryViewer(string path) : base(path, EncodingTypes.Null, 1)
        {
            ByteList = new string[0];
            TypeList = new DifferenceTypes[0];
            AddColumn("Offset", 80);
            for (int i = 0; i < RowBytes; i++)
            {
                AddColumn(i.ToString("X2"), 26);
            }
        }

        /// <summary>
        /// Shows ByteList in the colours of TypeList; returns true on failure.
        /// </summary>
        internal bool SetText()
        {
            try
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                for (int offset = 0; offset < ByteList.Length; offset += RowBytes)
                {
                    // Slot 0 holds the offset label and slots 1 to 16 hold bytes. For example, 20
                    // bytes give rows labelled 00000000 and 00000010, and the second row has 4
                    // bytes and 12 empty cells.
                    object[] values = new object[RowBytes + 1];
                    DifferenceTypes[] types = new DifferenceTypes[RowBytes + 1];
                    values[0] = offset.ToString("X8");
                    types[0] = DifferenceTypes.None;
                    for (int i = 0; i < RowBytes; i++)
                    {
                        bool exists = offset + i < ByteList.Length;
                        values[i + 1] = exists ? ByteList[offset + i] : "";
                        // Padding cells take Null colours and are never passed to CountType, so
                        // DiffInfo counts only real bytes. TypeList must be at least as long as
                        // ByteList, or the index throws and SetText returns true.
                        types[i + 1] = exists ? TypeList[offset + i] : DifferenceTypes.Null;
                        if (exists)
                        {
                            CountType(types[i + 1]);
                        }
                    }
                    rows.Add(CreateRow(values, types));
                }
                // Rows go in as one batch, so a failure partway through adds none of them to the
                // grid.
                Rows.AddRange(rows.ToArray());
            }
            catch
            {
                return true;
            }
            return false;
        }
    }
}
