/*
 * Fills the grid from parsed CSV cells in the constructor: one numbered column up to columnLength,
 * then one row per cell list, then columns sized to their content. Errors while building are
 * reported through iserr instead of being thrown. The cell lists are kept so a double-clicked
 * cell's text can go to the detail view.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ixmeren.controls.detailview;
using ixmeren.utils.csv;
using ixmeren.utils.diff;
using ixmeren.utils.encode;

namespace ixmeren.controls.tableview
{
    /// <summary>
    /// CSV or TSV rows cell by cell in their difference colours; rows shorter than the column count
    /// are padded with empty cells.
    /// </summary>
    class TableViewer : GridViewer
    {
        private List<List<CsvManager>> _rows;

        internal TableViewer(string path, List<List<CsvManager>> rows, int columnLength, EncodingTypes type, out bool iserr)
            : base(path, type, 0)
        {
            _rows = rows;
            iserr = false;
            try
            {
                for (int column = 0; column < columnLength; column++)
                {
                    // Headers are 1-based: a columnLength of 3 gives columns headed 1, 2 and 3.
                    AddColumn((column + 1).ToString(), 80);
                }

                List<DataGridViewRow> list = new List<DataGridViewRow>();
                foreach (List<CsvManager> cells in rows)
                {
                    object[] values = new object[columnLength];
                    DifferenceTypes[] types = new DifferenceTypes[columnLength];
                    for (int column = 0; column < columnLength; column++)
                    {
                        values[column] = (column < cells.Count) ? cells[column].Text : "";
                        // A row of 2 cells in 3 columns gets a third, empty cell in Null colours
                        // that is not counted. Cells beyond columnLength are dropped.
                        types[column] = (column < cells.Count) ? cells[column].Type : DifferenceTypes.Null;
                        if (column < cells.Count)
                        {
                            CountType(types[column]);
                        }
                    }
                    list.Add(CreateRow(values, types));
                }
                Rows.AddRange(list.ToArray());
                AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            }
            catch
            {
                iserr = true;
            }
        }

        protected override bool AddDetail(FormDetailView form, int index, int row, int col)
        {
            // A position outside the parsed data, such as a padded cell, gives empty text. Row and
            // column go to the form 1-based.
            string text = (row < _rows.Count && col < _rows[row].Count) ? _rows[row][col].Text : "";
            form.AddContents(index, text, row + 1, col + 1);
            return true;
        }
    }
}
