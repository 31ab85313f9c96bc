/*
 * Splitter whose constructors only set its dock side, which defaults to the left edge when none is
 * given.
 */
namespace ixmeren.controls.container
{
    using System.Windows.Forms;

    /// <summary>
    /// Control用のスプリッタ
    /// <br/>Splitterの拡張
    /// </summary>
    internal class ExSplitter : Splitter
    {
        internal ExSplitter() : this(DockStyle.Left)
        {
        }

        internal ExSplitter(DockStyle dock)
        {
            Dock = dock;
        }
    }
}
