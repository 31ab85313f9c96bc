/*
 * Window tests for folder comparison, built on WindowTest's Form, Dir, Write, View, Page, Call and
 * Click helpers. The constructor writes two folders that share same.txt and sub/x.txt, differ in
 * changed.txt, and differ in only.txt, which exists only in d1. The tests check row order,
 * colours, icons and counts after opening both folders, sorting, copying from the context menu,
 * opening a pair of files, and reloading.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ixmeren.controls.container;
using ixmeren.controls.fileview;
using ixmeren.controls.textview;
using ixmeren.utils.diff;
using Xunit;

namespace red_horn.Tests
{
    public class FolderTests : WindowTest
    {
        /// <summary>
        /// The viewers of the two sides, filled by OpenBoth.
        /// </summary>
        private FileViewer _left, _right;

        public FolderTests()
        {
            Write("d1/same.txt", "same");
            Write("d2/same.txt", "same");
            Write("d1/changed.txt", "one");
            Write("d2/changed.txt", "two");
            Write("d1/only.txt", "only");
            Write("d1/sub/x.txt", "x");
            Write("d2/sub/x.txt", "x");
        }

        private void OpenBoth()
        {
            // d1 becomes the left view (index 0) and d2 the right view (index 1).
            Form.Tabs.AddPage(new[] { Dir + "/d1", Dir + "/d2" }, PanelSplitType.Vertical);
            _left = View<FileViewer>(0);
            _right = View<FileViewer>(1);
        }

        private static string[] Names(FileViewer view)
        {
            return view.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static DifferenceTypes[] Types(FileViewer view)
        {
            // The types are read back from the row colours through DifferencesManager.GetType, so
            // the checks follow whatever colours are set.
            return view.Items.Cast<ListViewItem>().Select(i => DifferencesManager.GetType(i.BackColor)).ToArray();
        }

        [Fact]
        public void EntriesLineUpByNameWithTheirColoursAndIcons()
        {
            OpenBoth();

            Assert.Equal(new[] { "changed.txt", "only.txt", "same.txt", "sub" }, Names(_left));
            // only.txt is Add on the side that has it and Remove on the opposite side; changed.txt
            // is Change on both.
            Assert.Equal(new[] { DifferenceTypes.Change, DifferenceTypes.Add, DifferenceTypes.None, DifferenceTypes.None }, Types(_left));
            Assert.Equal(new[] { DifferenceTypes.Change, DifferenceTypes.Remove, DifferenceTypes.None, DifferenceTypes.None }, Types(_right));
            Assert.Equal(new[] { "名前", "サイズ", "種類", "更新日時", "パス" }, _left.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            Assert.Equal("TXT ファイル", _left.Items[0].SubItems[2].Text);
            Assert.Equal("ファイル フォルダー", _left.Items[3].SubItems[2].Text);
            // Each row has its own icon, in row order.
            Assert.Equal(_left.Items.Count, _left.SmallImageList.Images.Count);
            Assert.Equal(Enumerable.Range(0, 4), _left.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
            // Matches are counted, so the property shares add up.
            Assert.Equal(2, _left.DiffInfo.CountNone);
            Assert.Equal(1, _left.DiffInfo.CountExists);
        }

        [Fact]
        public void OneFolderListsItsEntries()
        {
            Form.Tabs.AddPage(new[] { Dir + "/d1" }, PanelSplitType.Vertical);

            Assert.Equal(new[] { "changed.txt", "only.txt", "same.txt", "sub" }, Names(View<FileViewer>(0)));
        }

        [Fact]
        public void ColumnClickSortsBothListsAlike()
        {
            OpenBoth();

            // Clicking the name column reverses the ascending order, and the right list follows
            // the same order.
            Call(_left, "OnColumnClick", new ColumnClickEventArgs(0));

            Assert.Equal(new[] { "sub", "same.txt", "only.txt", "changed.txt" }, Names(_left));
            Assert.Equal(new[] { DifferenceTypes.None, DifferenceTypes.None, DifferenceTypes.Remove, DifferenceTypes.Change }, Types(_right));

            // A row removed after the sort takes its own icon with it.
            _left.Remove(0);
            // After the first row is removed, the three remaining rows keep their icons and the
            // image list shrinks to three entries.
            Assert.Equal(new[] { 2, 1, 0 }, _left.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
            Assert.Equal(3, _left.SmallImageList.Images.Count);
        }

        [Fact]
        public void ContextMenuCopiesTheSelectedRows()
        {
            OpenBoth();
            _left.Items[0].Selected = true;
            _left.Items[1].Selected = true;
            // The context menu entries at 0, 2, 4 and 5 copy the names, the types, the full paths
            // and whole rows with five tab-separated columns.
            MenuItem[] menu = _left.ContextMenu.MenuItems.Cast<MenuItem>().ToArray();

            menu[0].PerformClick();
            Assert.Equal("changed.txt\nonly.txt", Clipboard.GetText());
            menu[2].PerformClick();
            Assert.Equal("TXT ファイル\nTXT ファイル", Clipboard.GetText());
            menu[4].PerformClick();
            Assert.Equal(Dir + "/d1/changed.txt\n" + Dir + "/d1/only.txt", Clipboard.GetText());
            menu[5].PerformClick();
            Assert.Equal(5, Clipboard.GetText().Split('\n')[0].Split('\t').Length);
        }

        [Fact]
        public void CompareOpensThePairInANewTab()
        {
            OpenBoth();
            _left.Items[0].Selected = true;

            _left.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "ファイル比較").PerformClick();

            // The pair opens as a second tab, with the left file first.
            Assert.Equal(2, Form.Tabs.TabCount);
            Assert.Equal(new[] { Dir + "/d1/changed.txt", Dir + "/d2/changed.txt" }, Page.Files);
            Assert.IsType<TextViewer>(View<TextViewer>(1));

            // Enter on the right list opens the pair in the same order; a row alone opens alone.
            Form.Tabs.SelectedIndex = 0;
            _right.Items[0].Selected = true;
            Call(_right, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal(new[] { Dir + "/d1/changed.txt", Dir + "/d2/changed.txt" }, Page.Files);
            Form.Tabs.SelectedIndex = 0;
            _left.SelectedItems.Clear();
            _left.Items[1].Selected = true;
            Call(_left, "OnDoubleClick", System.EventArgs.Empty);
            Assert.Equal(new[] { Dir + "/d1/only.txt" }, Page.Files);
        }

        [Fact]
        public void RefreshAndAutoReloadRereadTheFolders()
        {
            OpenBoth();
            // d2 now has only.txt as well, so after the reload that row should match on both
            // sides.
            Write("d2/only.txt", "only");

            Form.Form1_Activated(Form, System.EventArgs.Empty);

            // With 自動リロード on, an activation rebuilds the folder tab in place, so the same viewer
            // instance remains.
            Assert.Same(_left, View<FileViewer>(0));
            Assert.Equal(DifferenceTypes.None, Types(_right)[1]);

            Write("d1/new.txt", "new");
            // 再描画 goes through the menu, which rereads the folders.
            Click("再描画");
            Assert.Contains("new.txt", Names(View<FileViewer>(0)));

            // With 自動リロード off, an activation leaves the folder lists unchanged.
            Form.Preference.Screen.AutoRefresh = false;
            Write("d1/newer.txt", "newer");
            Form.Form1_Activated(Form, System.EventArgs.Empty);
            Assert.DoesNotContain("newer.txt", Names(View<FileViewer>(0)));
        }
    }
}
