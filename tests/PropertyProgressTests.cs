/*
 * Tests the property window and the progress dialog. The first test compares two files and reads
 * counts, hashes and display names from the PropertyData shown in the property grid. The second
 * shows the progress dialog and cancels it. It then checks that the next AddPage opens no viewers,
 * while a later OpenStartPaths opens the pair and hides the dialog.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ixmeren.controls;
using ixmeren.controls.container;
using ixmeren.controls.progressview;
using ixmeren.controls.propertyview;
using ixmeren.controls.textview;
using Xunit;

namespace red_horn.Tests
{
    public class PropertyProgressTests : WindowTest
    {
        [Fact]
        public void PropertyShowsNamesCountsAndHashes()
        {
            string a = Write("a.txt", "one\ntwo\nthree\n");
            Form.Tabs.AddPage(new[] { a, Write("b.txt", "one\n2\nthree\nfour\n") }, PanelSplitType.Vertical);

            Click("プロパティ");

            PropertyGrid grid = Form.OwnedForms.Single(f => f.Text == "プロパティ").Controls.OfType<PropertyGrid>().Single();
            PropertyData data = (PropertyData)grid.SelectedObject;
            Assert.Equal("a.txt", data.Name);
            // Worked example: aligned rows are one/one None, two/2 Change, three/three None and a
            // blank against four, a Remove. Of 4 rows that gives 2 (50 %), 1 (25 %) and 1 (25 %).
            Assert.Equal("2 (50 %)", data.CountNone);
            Assert.Equal("1 (25 %)", data.CountChange);
            Assert.Equal("1 (25 %)", data.CountRemove);
            // Lowercase hex of the raw file bytes with the hyphens removed.
            Assert.Equal(System.BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.IO.File.ReadAllBytes(a))).Replace("-", "").ToLower(), data.MD5);
            // 512 bits are 64 bytes, which make 128 hex characters.
            Assert.Equal(128, data.SHA512.Length);

            PropertyDescriptorCollection props = TypeDescriptor.GetConverter(data).GetProperties(data);
            Assert.Equal("名前", props["Name"].DisplayName);
            Assert.Equal("一致", props["CountNone"].DisplayName);
            Assert.Equal(data.SHA256, props["SHA256"].GetValue(data));
        }

        [Fact]
        public void CancelStopsTheComparisonUntilTheNextCommand()
        {
            string a = Write("a.txt", "one\n"), b = Write("b.txt", "two\n");
            // The call is expected to return false and leave the dialog visible.
            Assert.False(Form1.ProgressChange_Send(null, 10, 1));
            ProgressViewer progress = Application.OpenForms.OfType<ProgressViewer>().Single();
            Assert.True(progress.Visible);

            progress._btnCancel.PerformClick();
            Form.Tabs.AddPage(new[] { a, b }, PanelSplitType.Vertical);

            // After the cancel, the new tab holds no viewers at all.
            Assert.Empty(Form1.Viewers(Page));

            Form.OpenStartPaths(new[] { a, b });
            Assert.Equal(2, Form1.Viewers((ixmeren.controls.tabs.ExTabPage)Form.Tabs.TabPages[1]).OfType<TextViewer>().Count());
            Assert.False(progress.Visible);
        }
    }
}
