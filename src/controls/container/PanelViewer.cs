namespace ixmeren.controls.container
{
    using System.Drawing;
    using System.Windows.Forms;

    using ixmeren.controls.detailview;

    /// <summary>
    /// タブ内の表示領域のパネル
    /// <br/>PanelDetailの拡張
    /// </summary>
    internal class PanelViewer : PanelDetail
    {
        internal PanelViewer(DockStyle dock) : base(dock)
        {
        }

        internal PanelViewer(DockStyle dock, int width, int height) : base(dock, width, height)
        {
        }

        /// <summary>
        /// Adds the view under a label showing its RootPath.
        /// </summary>
        internal void AddComponent(Control value)
        {
            AddComponent(value, ((IViewer)value).RootPath);
        }

        /// <summary>
        /// Marks the panel of the focused view; its partner's panel is unmarked.
        /// </summary>
        internal void SetSelectionColor(bool focus)
        {
            BackColor = focus ? SystemColors.GradientActiveCaption : SystemColors.Control;
        }
    }
}
