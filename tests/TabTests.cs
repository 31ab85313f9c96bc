/*
 * Exercises tab handling. The tests cover how AddPage puts up to two files of one format into a
 * tab or starts a new one, and folder pairs, dropped files and empty tabs. They also cover closing
 * through the tab's [×] and through the menu, the split direction, and the screen, status bar and
 * toolbar settings. Page and View read whichever tab is selected, so each assertion follows the
 * tab the last action selected.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ixmeren.controls.container;
using ixmeren.controls.fileview;
using ixmeren.controls.tabs;
using ixmeren.controls.textview;
using Xunit;

namespace red_horn.Tests
{
    public class TabTests : WindowTest
    {
        [Fact]
        public void FilesOfOneFormatShareATabUpToTwo()
        {
            string a = Write("a.txt", "a\n"), b = Write("b.txt", "b\n"), c = Write("c.txt", "c\n");

            Form.Tabs.AddPage(new[] { a }, PanelSplitType.Vertical);
            Form.Tabs.AddPage(new[] { b }, PanelSplitType.Vertical);

            Assert.Equal(1, Form.Tabs.TabCount);
            // The caption joins the two file names with " - ".
            Assert.Equal("a.txt - b.txt", Page.Text);
            PanelViewer[] panels = Page.Controls.OfType<PanelViewer>().ToArray();
            Assert.Equal(2, panels.Length);
            // Each panel carries one Label whose text is the full path of one of the two files.
            Assert.All(panels, p => Assert.Contains(p.Controls.OfType<Label>().Single().Text, new[] { a, b }));

            // A full tab, or another format, opens a new one.
            Form.Tabs.AddPage(new[] { c }, PanelSplitType.Vertical);
            Assert.Equal(2, Form.Tabs.TabCount);
            Form.Tabs.AddPage(new[] { Write("d.csv", "1,2\n") }, PanelSplitType.Vertical);
            // d.csv is another format, so it opens a third tab and leaves c alone in the second.
            Assert.Equal(new[] { c }, ((ExTabPage)Form.Tabs.TabPages[1]).Files);
            Assert.Equal(3, Form.Tabs.TabCount);

            // A file already shown adds nothing, and leaves room for one more only.
            string d = Page.Files[0], e = Write("e.csv", "1,2\n");
            Form.Tabs.AddPage(new[] { d }, PanelSplitType.Vertical);
            Form.Tabs.AddPage(new[] { e, Write("f.csv", "1,2\n") }, PanelSplitType.Vertical);
            Assert.Equal(new[] { d, e }, Page.Files);
        }

        [Fact]
        public void TwoFoldersOpenedOneAfterTheOtherCompare()
        {
            string d1 = Write("d1/x.txt", "1"), d2 = Write("d2/x.txt", "2");

            Form.Tabs.AddPage(new[] { Dir + "/d1" }, PanelSplitType.Vertical);
            Form.Tabs.AddPage(new[] { Dir + "/d2" }, PanelSplitType.Vertical);

            Assert.Equal(1, Form.Tabs.TabCount);
            // The second folder joins the first tab, and its FileViewer becomes the first viewer's
            // Sync partner.
            Assert.Equal(2, Form1.Viewers(Page).OfType<FileViewer>().Count());
            Assert.Same(View<FileViewer>(1), View<FileViewer>(0).Sync);
        }

        [Fact]
        public void DroppedPathsOpen()
        {
            string a = Write("a.txt", "a\n"), b = Write("b.txt", "b\n");
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { a, b });

            // Calls the drop handler directly with FileDrop data holding both paths.
            Form.Tabs_DragDrop(Form.Tabs, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal(new[] { a, b }, Page.Files);
        }

        [Fact]
        public void EmptyTabIsFilledByTheNextOpenAndTabsClose()
        {
            string a = Write("a.txt", "a\n");
            Form.Tabs.AddPage(new[] { a }, PanelSplitType.Vertical);

            Click("タブ追加");
            Assert.Equal("(無題2)", Page.Text);
            // The empty tab takes b.bin instead of a new tab being opened, so the count stays 2.
            Form.Tabs.AddPage(new[] { Write("b.bin", "b") }, PanelSplitType.Vertical);
            Assert.Equal(2, Form.Tabs.TabCount);
            Assert.Equal("b.bin", Page.Text);

            // The [×] of the selected tab closes it.
            Rectangle rc = Form.Tabs.GetTabRect(1);
            // Aims at the middle of a square as wide as the tab is high at the tab's right end.
            // For a rect at 0,0 sized 100 by 20, that is point 90,10.
            Call(Form.Tabs, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, rc.Right - rc.Height / 2, rc.Top + rc.Height / 2, 0));
            Assert.Equal(1, Form.Tabs.TabCount);

            // The focus in a view of the closing tab stays out of the way of the removal and of
            // the paint after it.
            Form.Tabs.NewEmptyPage(true);
            Form.Tabs.AddPage(new[] { a }, PanelSplitType.Vertical);
            // Focus returns true only if the view really took focus, which makes the close below
            // happen from inside the tab.
            Assert.True(View<TextViewer>(0).Focus());
            Click("タブを閉じる");
            Assert.Equal(1, Form.Tabs.TabCount);
            // Refresh paints synchronously, so a paint that still reached the removed page would
            // fail here.
            Form.Tabs.Refresh();
            Assert.Equal("a.txt", Page.Text);

            Assert.True(View<TextViewer>(0).Focus());
            Click("すべてのタブを閉じる");
            Assert.Equal(0, Form.Tabs.TabCount);
            Form.Tabs.Refresh();
            // With no tabs left, SelectedTab is null.
            Assert.Null(Form.Tabs.SelectedTab);
        }

        [Fact]
        public void SplitModeAppliesToOpenAndNewTabs()
        {
            string a = Write("a.txt", "a\n"), b = Write("b.txt", "b\n");
            Form.Tabs.AddPage(new[] { a, b }, Form.Preference.Screen.ViewMode);

            Click("水平");
            PanelViewer docked = Page.Controls.OfType<PanelViewer>().Single(p => p.Dock != DockStyle.Fill);
            // Horizontal split docks one panel Top and the other Fill, and stores Horizon in the
            // preferences.
            Assert.Equal(DockStyle.Top, docked.Dock);
            Assert.Equal(PanelSplitType.Horizon, Form.Preference.Screen.ViewMode);

            Form.Tabs.NewPage(new[] { a, b }, true, Form.Preference.Screen.ViewMode);
            docked = Page.Controls.OfType<PanelViewer>().Single(p => p.Dock != DockStyle.Fill);
            Assert.Equal(DockStyle.Top, docked.Dock);
            // A new tab opened in horizontal mode gives the docked panel half the tab control's
            // height, for example 200 of 400.
            Assert.Equal(Form.Tabs.Height / 2, docked.Height);

            Click("垂直");
            // Switching to vertical changes the panel already open to Left.
            Assert.Equal(DockStyle.Left, docked.Dock);
        }

        [Fact]
        public void ScreenBarsAndToolbarFollowTheirSettings()
        {
            Click("全画面表示");
            // Full screen removes the border, and a second click restores Sizable.
            Assert.Equal(FormBorderStyle.None, Form.FormBorderStyle);
            Click("全画面表示");
            Assert.Equal(FormBorderStyle.Sizable, Form.FormBorderStyle);

            StatusStrip status = Form.Controls.OfType<StatusStrip>().Single();
            // MenuStrip and StatusStrip both derive from ToolStrip, so they are excluded to find
            // the toolbar.
            ToolStrip toolbar = Form.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip) && !(t is StatusStrip));
            Click("ステータスバー");
            Click("ツールバー");
            Assert.False(status.Visible);
            Assert.False(toolbar.Visible);
            Assert.False(Form.Preference.Screen.Statusbar);
            Assert.False(Form.Preference.Screen.Toolbar);

            // Buttons are there only for the flags a command stands behind, as the flags say.
            Assert.True(toolbar.Items.Cast<ToolStripItem>().Single(i => i.Text == "コピー").Available);
            Assert.DoesNotContain(toolbar.Items.Cast<ToolStripItem>(), i => i.Text == "タブを閉じる");
        }
    }
}
