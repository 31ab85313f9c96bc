/*
 * Tests text comparison in TextViewer. OpenPair opens two five-line files that differ by one
 * changed, one removed and one added line, and keeps their views in _left and _right. Column reads
 * one column's text, and Types reads the difference type behind each line's back colour. The tests
 * cover alignment and numbering, single files, encodings, the character diff window, navigation
 * and copying, paired scrolling and rereading.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ixmeren.controls.container;
using ixmeren.controls.detailview;
using ixmeren.controls.inputview;
using ixmeren.controls.textview;
using ixmeren.utils.diff;
using Xunit;

namespace red_horn.Tests
{
    public class TextTests : WindowTest
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so these start null until OpenPair or
        /// the test sets them.
        /// </summary>
        private TextViewer _left, _right;

        private void OpenPair()
        {
            Form.Tabs.AddPage(new[] {
                Write("a.txt", "one\ntwo\nthree\ngone\nfour\n"),
                Write("b.txt", "one\n2\nthree\nfour\nadded\n") }, PanelSplitType.Vertical);
            _left = View<TextViewer>(0);
            _right = View<TextViewer>(1);
        }

        private static string[] Column(TextViewer view, int column)
        {
            return view.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[column].Value).ToArray();
        }

        private static DifferenceTypes[] Types(TextViewer view)
        {
            // Column 1 holds the line text, and its back colour carries the type.
            return view.Rows.Cast<DataGridViewRow>().Select(r => DifferencesManager.GetType(r.Cells[1].Style.BackColor)).ToArray();
        }

        private static int Selected(TextViewer view)
        {
            // Single throws unless exactly one row is selected.
            return view.SelectedRows.Cast<DataGridViewRow>().Single().Index;
        }

        [Fact]
        public void LinesAlignWithPaddingColoursAndNumbers()
        {
            OpenPair();

            // "gone" has no partner, so right row 3 is padding, and "added" gets a padding row 5
            // on the left.
            Assert.Equal(new[] { "one", "two", "three", "gone", "four", "" }, Column(_left, 1));
            Assert.Equal(new[] { "one", "2", "three", "", "four", "added" }, Column(_right, 1));
            // Padding rows have an empty number, and each side keeps its own numbering: left 1–5,
            // right 1, 2, 3, blank, 4, 5.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "" }, Column(_left, 0));
            Assert.Equal(new[] { "1", "2", "3", "", "4", "5" }, Column(_right, 0));
            // Types are seen from each side: row 3 is Add on the left and Remove on the right, and
            // row 5 is the reverse.
            Assert.Equal(new[] { DifferenceTypes.None, DifferenceTypes.Change, DifferenceTypes.None, DifferenceTypes.Add, DifferenceTypes.None, DifferenceTypes.Remove }, Types(_left));
            Assert.Equal(new[] { DifferenceTypes.None, DifferenceTypes.Change, DifferenceTypes.None, DifferenceTypes.Remove, DifferenceTypes.None, DifferenceTypes.Add }, Types(_right));
            // Rows 0, 2 and 4 match, which gives 3.
            Assert.Equal(3, _left.DiffInfo.CountNone);
            Assert.Equal(1, _right.DiffInfo.CountNotExists);
        }

        [Fact]
        public void OneFileShowsItsLines()
        {
            Form.Tabs.AddPage(new[] { Write("a.txt", "one\ntwo\n") }, PanelSplitType.Vertical);

            Assert.Equal(new[] { "one", "two" }, Column(View<TextViewer>(0), 1));
            Assert.Equal(new[] { DifferenceTypes.None, DifferenceTypes.None }, Types(View<TextViewer>(0)));
        }

        [Fact]
        public void JapaneseTextReadsInEveryEncoding()
        {
            const string text = "日本語のテキストです。\n比較します。\n";
            Encoding.GetEncoding("shift_jis");
            foreach (Encoding encoding in new[] { Encoding.GetEncoding("shift_jis"), new UTF8Encoding(false), Encoding.Unicode })
            {
                // Naming the file by CodePage gives each encoding its own file. Each file opens in
                // a new tab, which View then reads.
                Form.Tabs.NewPage(new[] { Write("sjis" + encoding.CodePage + ".txt", text, encoding) }, true, PanelSplitType.Vertical);
                Assert.Equal("日本語のテキストです。", Column(View<TextViewer>(0), 1)[0]);
            }

            // UTF-8 whose bytes also pair up as Shift_JIS, and a big-endian UTF-32 mark.
            Form.Tabs.NewPage(new[] { Write("utf8.txt", "日本\n") }, true, PanelSplitType.Vertical);
            Assert.Equal("日本", Column(View<TextViewer>(0), 1)[0]);
            // UTF32Encoding(true, true) writes big-endian with a byte order mark, and Check is
            // expected to report that encoding's code page, 12001.
            Assert.Equal(12001, ixmeren.utils.encode.EncodeManaged.Check(Write("utf32.txt", text, new UTF32Encoding(true, true))).CodePage);

            // EUC-JP ties with Shift_JIS in auto detection; エンコード reopens the tab with it.
            Form.Tabs.NewPage(new[] { Write("euc.txt", text, Encoding.GetEncoding("euc-jp")) }, true, PanelSplitType.Vertical);
            // Auto detection reads the EUC-JP bytes wrongly, which the following click then
            // corrects.
            Assert.NotEqual("日本語のテキストです。", Column(View<TextViewer>(0), 1)[0]);
            Click("EUC-JP");
            Assert.Equal("日本語のテキストです。", Column(View<TextViewer>(0), 1)[0]);
            Assert.Equal(ixmeren.utils.encode.EncodingTypes.Euc, View<TextViewer>(0).EncodeType);
        }

        [Fact]
        public void DoubleClickOpensTheLinesDiffedByCharacter()
        {
            OpenPair();

            // Row 1, column 1 is the changed pair "two" and "2".
            FormDetailView detail = _right.ShowDetail(1, 1);

            DetailViewer[] texts = detail.Controls.OfType<PanelDetail>().Select(p => p.Controls.OfType<DetailViewer>().Single()).ToArray();
            // In compare mode "2" is padded with two spaces to the length of "two".
            Assert.Equal(new[] { "two", "2  " }, texts.Select(t => t.Text));
            Assert.Equal(" a.txt - line:2 ", detail.Controls.OfType<PanelDetail>().First().Controls.OfType<Label>().Single().Text);

            // 比較モード off drops the padding; Ctrl+W closes.
            detail.Controls.OfType<CheckBox>().Single().Checked = false;
            Assert.Equal("2", texts[1].Text);
            // Sends Ctrl+W through the protected OnKeyDown.
            Call(detail, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.W));
            Assert.True(detail.IsDisposed);
        }

        [Fact]
        public void NavigationMovesBothViews()
        {
            OpenPair();
            Form.Tabs.Focus();

            Click("先頭へ移動");
            Click("次の差分");
            // The differences sit at rows 1, 3 and 5. Top then next gives 1, next gives 3, the end
            // gives 5, and previous goes back to 3, with both views moving together.
            Assert.Equal(1, Selected(_left));
            Assert.Equal(1, Selected(_right));
            Click("次の差分");
            Assert.Equal(3, Selected(_right));
            Click("末尾へ移動");
            Assert.Equal(5, Selected(_left));
            Click("前の差分");
            Assert.Equal(3, Selected(_left));

            // Queued before the click so it can answer the input window that 指定行へ移動 opens,
            // entering 3 and pressing OK.
            Form.BeginInvoke(new MethodInvoker(() =>
            {
                InputViewer input = Application.OpenForms.OfType<InputViewer>().Single();
                input.Value = "3";
                input.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            }));
            Click("指定行へ移動");
            Assert.Equal(2, Selected(_right));

            Click("コピー");
            // コピー copies the text of the selected row, "three".
            Assert.Equal("three", Clipboard.GetText());
        }

        [Fact]
        public void ScrollingOneViewScrollsItsPartner()
        {
            string lines = string.Concat(Enumerable.Range(1, 200).Select(i => "line " + i + "\n"));
            Form.Tabs.AddPage(new[] { Write("a.txt", lines), Write("b.txt", lines) }, PanelSplitType.Vertical);
            _left = View<TextViewer>(0);
            _right = View<TextViewer>(1);

            // Moving the current cell to row 150 scrolls the left view. OnScroll raises the scroll
            // handling, and DoEvents lets the layout finish.
            _left.CurrentCell = _left.Rows[150].Cells[0];
            Call(_left, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 0, ScrollOrientation.VerticalScroll));
            Application.DoEvents();

            Assert.NotEqual(0, _left.VerticalScrollingOffset);
            // The files are identical, so matching offsets show the partner followed.
            Assert.Equal(_left.VerticalScrollingOffset, _right.VerticalScrollingOffset);
        }

        [Fact]
        public void RefreshRereadsTheFiles()
        {
            OpenPair();
            // b is rewritten to one line before the reread.
            Write("b.txt", "one\n");

            Click("再描画");

            // After the reread, b's single line stands against a's five, padded with four empty
            // rows.
            Assert.Equal(new[] { "one", "", "", "", "" }, Column(View<TextViewer>(1), 1));
        }
    }
}
