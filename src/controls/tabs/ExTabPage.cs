using System.IO;
using System.Linq;
using System.Windows.Forms;

using ixmeren.controls.container;
using ixmeren.utils.file;

namespace ixmeren.controls.tabs
{
    /// <summary>
    /// One comparison: the paths it shows, their format and how its panels are split.
    /// </summary>
    class ExTabPage : TabPage
    {
        internal string[] Files { get; private set; }

        internal FileFormats ReservedFormat { get; set; }

        internal PanelSplitType PanelSplit { get; set; }

        internal int ComponentCount { get; set; }

        internal ExTabPage(string[] files)
        {
            FilesUpdate(files);
        }

        /// <summary>
        /// Files only; the title stays.
        /// </summary>
        internal void SetFiles(string[] files)
        {
            Files = files;
        }

        /// <summary>
        /// Files and the title made of their names.
        /// </summary>
        internal void FilesUpdate(string[] files)
        {
            Files = files;
            Text = string.Join(" - ", files.Select(f => Path.GetFileName(f.TrimEnd(Path.DirectorySeparatorChar))));
        }

        /// <summary>
        /// Removes the panels and the splitter before they are laid out again.
        /// </summary>
        internal void ClearComponent()
        {
            foreach (Control ctrl in Controls.Cast<Control>().ToArray())
            {
                if (ctrl is PanelViewer || ctrl is ExSplitter)
                {
                    Controls.Remove(ctrl);
                    ctrl.Dispose();
                }
            }
        }
    }
}
