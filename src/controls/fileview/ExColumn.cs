/*
 * A list column header set in one call from its text, width and alignment; the two-argument form
 * aligns left.
 */
using System.Windows.Forms;

namespace ixmeren.controls.fileview
{
    /// <summary>
    /// 一覧の列ヘッダ
    /// </summary>
    class ExColumn : ColumnHeader
    {
        internal ExColumn(string text, int width) : this(text, width, HorizontalAlignment.Left)
        {
        }

        internal ExColumn(string text, int width, HorizontalAlignment align)
        {
            Text = text;
            Width = width;
            TextAlign = align;
        }
    }
}
