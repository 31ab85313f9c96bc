/*
 * Opens the window with the paths a command line would pass, including the program's own path. It
 * checks that only a and b open, as one comparison in one tab, and that 終了 disposes the window and
 * leaves a preference file.
 */
using System.IO;
using System.Windows.Forms;

using ixmeren.controls.textview;
using Xunit;

namespace red_horn.Tests
{
    public class StartTests : WindowTest
    {
        [Fact]
        public void StartPathsOpenAsOneComparisonWithoutTheExecutable()
        {
            string a = Write("a.txt", "one\ntwo\n");
            string b = Write("b.txt", "one\n2\n");

            Form.OpenStartPaths(new[] { Application.ExecutablePath, a, b });

            Assert.Equal(1, Form.Tabs.TabCount);
            Assert.Equal(new[] { a, b }, Page.Files);
            // Row 1 of the right view holds b's line "2", aligned against a's "two".
            Assert.Equal("2", View<TextViewer>(1).Rows[1].Cells[1].Value);

            // 終了 closes the window, which writes the preferences, and reads nothing of it after.
            Click("終了");
            Assert.True(Form.IsDisposed);
            Assert.True(File.Exists(Form1.PreferencePath));
        }
    }
}
