/*
 * Covers the preference file round trip. A window writes its settings when it closes, and edited
 * XML then changes how the next window assigns formats, colours differences and shows toolbar
 * buttons. A missing file or a refused colour falls back to the defaults, and extension lists
 * survive Save followed by Load.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using ixmeren.controls.binaryview;
using ixmeren.controls.container;
using ixmeren.controls.textview;
using ixmeren.preferences.xml;
using ixmeren.utils.diff;
using Xunit;

namespace red_horn.Tests
{
    public class PreferenceTests : WindowTest
    {
        [Fact]
        public void SettingsAreWrittenAtExitAndDecideFormatsAndColours()
        {
            Click("ツールバー");
            // Closing writes preference.xml; the toolbar click before it makes the saved Toolbar
            // attribute false.
            Form.Close();
            XElement saved = XDocument.Load(Form1.PreferencePath).Root;
            Assert.Equal("false", saved.Element("screen").Attribute("Toolbar").Value);
            Assert.Equal("red horn", saved.Element("application").Attribute("name").Value);
            // 255,228,225 is Color.MistyRose, the default Change colour that the next test also
            // expects.
            Assert.Equal("255,228,225", saved.Element("color").Element("Change").Attribute("back").Value);

            // .log moves from the Text list to the Binary list, Change takes another colour.
            XElement ext = saved.Element("extension");
            ext.SetAttributeValue("text", ext.Attribute("text").Value.Replace(".log", ""));
            ext.SetAttributeValue("binary", ".log");
            saved.Element("color").Element("Change").SetAttributeValue("back", "1,2,3");
            saved.Element("toolbar").SetAttributeValue("Copy", "False");
            saved.Document.Save(Form1.PreferencePath);

            // This second window reads the edited file from the same PreferencePath.
            // WindowTest.Dispose closes it through Application.OpenForms.
            Form1 next = new Form1();
            next.Show();
            next.Tabs.AddPage(new[] { Write("a.log", "x") }, PanelSplitType.Vertical);
            next.Tabs.NewPage(new[] { Write("a.txt", "a\n"), Write("b.txt", "b\n") }, true, PanelSplitType.Vertical);

            // Tab 0 holds a.log, which now opens as binary because of the edited extension lists.
            Assert.IsType<BinaryViewer>(Form1.Viewers((ixmeren.controls.tabs.ExTabPage)next.Tabs.TabPages[0]).Single());
            TextViewer view = (TextViewer)Form1.Viewers((ixmeren.controls.tabs.ExTabPage)next.Tabs.TabPages[1])[0];
            // In row 0, "a" against "b" is a Change, so its text cell takes the edited colour
            // 1,2,3.
            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), view.Rows[0].Cells[1].Style.BackColor.ToArgb());
            Assert.False(next.Preference.Screen.Toolbar);
            ToolStrip toolbar = next.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip) && !(t is StatusStrip));
            // Copy="False" in the toolbar element leaves the コピー button unavailable.
            Assert.False(toolbar.Items.Cast<ToolStripItem>().Single(i => i.Text == "コピー").Available);
        }

        [Fact]
        public void MissingFileOrRefusedColourGivesTheDefaults()
        {
            PreferenceStructer pref = PreferenceFile.Load(Path.Combine(Dir, "none.xml"));
            Assert.Contains(".txt", pref.TypeOfExtension.Text);
            Assert.True(pref.Screen.AutoRefresh);

            // "1,2" has only two parts and 300 is outside the byte range, so both entries are
            // refused and Change and Add keep their defaults.
            File.WriteAllText(Form1.PreferencePath, "<preference><color><Change back=\"1,2\" /><Add back=\"300,0,0\" /></color></preference>");
            pref = PreferenceFile.Load(Form1.PreferencePath);
            Assert.Equal(Color.MistyRose.ToArgb(), pref.DiffColor.Change.BackColor.ToArgb());
            Assert.Equal(Color.PaleTurquoise.ToArgb(), pref.DiffColor.Add.BackColor.ToArgb());
        }

        [Fact]
        public void ExtensionListsRoundTrip()
        {
            PreferenceStructer pref = new PreferenceStructer();
            // The empty pieces between bars are dropped: "|.csv||.dat|" comes back as .csv and
            // .dat.
            pref.TypeOfExtension.Csv = PreferenceStructer.SetTypeOfExtension("|.csv||.dat|");
            PreferenceFile.Save(Form1.PreferencePath, pref);

            PreferenceStructer read = PreferenceFile.Load(Form1.PreferencePath);

            Assert.Equal(new[] { ".csv", ".dat" }, read.TypeOfExtension.Csv);
            Assert.Equal(pref.TypeOfExtension.Text, read.TypeOfExtension.Text);
        }
    }
}
