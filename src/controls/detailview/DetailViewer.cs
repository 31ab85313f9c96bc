using System.Drawing;
using System.Windows.Forms;

namespace ixmeren.controls.detailview
{
    /// <summary>
    /// 比較文字列の表示領域
    /// <br/>RichTextBoxの拡張
    /// </summary>
    internal class DetailViewer : RichTextBox
    {
        /// <summary>
        /// The paired viewer that follows this one's scrolling.
        /// </summary>
        internal DetailViewer Sync { get; set; }

        internal DetailViewer()
        {
            Dock = DockStyle.Fill;
            ReadOnly = true;
            BackColor = SystemColors.Window;
            WordWrap = false;
            Font = new Font("ＭＳ ゴシック", 9.0f);
        }

        /// <summary>
        /// Takes every highlight off the text.
        /// </summary>
        internal void ClearBackColor()
        {
            SelectAll();
            SelectionBackColor = BackColor;
            Select(0, 0);
        }
    }
}
