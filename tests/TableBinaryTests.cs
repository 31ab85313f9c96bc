/*
 * Checks table and binary comparison. Values and Types turn a grid into its cell texts and into
 * the difference type that DifferencesManager reads back from each cell's back colour. Comma and
 * tab files are compared cell by cell with padding, and a single CSV shows its own table. Binary
 * files show an offset column followed by one column per byte.
 */
using System.Linq;
using System.Windows.Forms;

using ixmeren.controls.binaryview;
using ixmeren.controls.container;
using ixmeren.controls.detailview;
using ixmeren.controls.tableview;
using ixmeren.utils.diff;
using Xunit;

namespace red_horn.Tests
{
    public class TableBinaryTests : WindowTest
    {
        private static string[][] Values(DataGridView view)
        {
            // Casts each value to string; null stays null.
            return view.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToArray();
        }

        private static DifferenceTypes[][] Types(DataGridView view)
        {
            return view.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => DifferencesManager.GetType(c.Style.BackColor)).ToArray()).ToArray();
        }

        [Theory]
        [InlineData("csv", ",")]
        [InlineData("tab", "\t")]
        public void TablesCompareCellByCell(string ext, string sep)
        {
            Form.Tabs.AddPage(new[] {
                Write("a." + ext, string.Join(sep, "a", "b") + "\n" + string.Join(sep, "1", "2") + "\n"),
                Write("b." + ext, string.Join(sep, "a", "X", "c") + "\n" + string.Join(sep, "1", "2") + "\n" + string.Join(sep, "3", "4") + "\n") },
                PanelSplitType.Vertical);
            TableViewer left = View<TableViewer>(0), right = View<TableViewer>(1);

            // Left has 2 columns and 2 rows and right has 3 of each, so left is padded to 3 by 3
            // with empty cells.
            Assert.Equal(new[] { new[] { "a", "b", "" }, new[] { "1", "2", "" }, new[] { "", "", "" } }, Values(left));
            Assert.Equal(new[] { "a", "X", "c" }, Values(right)[0]);
            // Row 0: a matches a, b against X is a Change, and the cell opposite c is a Remove on
            // the left and an Add on the right.
            Assert.Equal(new[] { DifferenceTypes.None, DifferenceTypes.Change, DifferenceTypes.Remove }, Types(left)[0]);
            Assert.Equal(new[] { DifferenceTypes.None, DifferenceTypes.Change, DifferenceTypes.Add }, Types(right)[0]);
            // Right's third row 3,4 has no partner, so it is an Add; the third column is empty on
            // both sides, so it is None.
            Assert.Equal(new[] { DifferenceTypes.Add, DifferenceTypes.Add, DifferenceTypes.None }, Types(right)[2]);
            Assert.Equal(3, right.DiffInfo.CountExists);

            // A double click on the changed cell diffs it with its row and cell numbers.
            FormDetailView detail = right.ShowDetail(0, 1);
            Assert.Equal(new[] { " a." + ext + " - line:1  cell:2", " b." + ext + " - line:1  cell:2" },
                detail.Controls.OfType<PanelDetail>().Select(p => p.Controls.OfType<Label>().Single().Text).OrderBy(t => t));
        }

        [Fact]
        public void OneCsvShowsItsTable()
        {
            Form.Tabs.AddPage(new[] { Write("a.csv", "a,b\n1\n") }, PanelSplitType.Vertical);

            // The row "1" has one field, so it is padded with "" to the width of 2.
            Assert.Equal(new[] { new[] { "a", "b" }, new[] { "1", "" } }, Values(View<TableViewer>(0)));
        }

        [Fact]
        public void BinariesCompareByteByByte()
        {
            Form.Tabs.AddPage(new[] { Write("a.pdf", "ABC"), Write("b.pdf", "AXCDE") }, PanelSplitType.Vertical);
            BinaryViewer left = View<BinaryViewer>(0), right = View<BinaryViewer>(1);

            // "ABC" is written as the bytes 41 42 43, after an 8-digit hex offset. The left side
            // is padded with empty cells opposite the right's 44 and 45.
            Assert.Equal(new[] { "00000000", "41", "42", "43", "", "" }, Values(left)[0].Take(6));
            Assert.Equal(new[] { "00000000", "41", "58", "43", "44", "45" }, Values(right)[0].Take(6));
            // Skip(1) drops the offset column. B against X is a Change, and D and E exist only on
            // the right.
            Assert.Equal(new[] { DifferenceTypes.None, DifferenceTypes.Change, DifferenceTypes.None, DifferenceTypes.Remove, DifferenceTypes.Remove }, Types(left)[0].Skip(1).Take(5).ToArray());
            Assert.Equal(new[] { DifferenceTypes.None, DifferenceTypes.Change, DifferenceTypes.None, DifferenceTypes.Add, DifferenceTypes.Add }, Types(right)[0].Skip(1).Take(5).ToArray());
            // A byte cell opens no detail window, so ShowDetail returns null.
            Assert.Null(right.ShowDetail(0, 2));

            Form.Tabs.NewPage(new[] { Write("c.bin", "0123456789abcdefg") }, true, PanelSplitType.Vertical);
            // 17 bytes at 16 per row put the 17th, 'g' (0x67), on a second row with offset
            // 00000010.
            Assert.Equal(new[] { "00000010", "67" }, Values(View<BinaryViewer>(0))[1].Take(2));
        }
    }
}
