/*
 * Sort keys from Null through Diff, numbered from zero in declaration order.
 */
namespace ixmeren.controls.fileview
{
    using System;
    using System.Windows.Forms;

    using ixmeren.controls.binaryview;

    /// <summary>
    /// Order情報
    /// </summary>
    public enum SortOrders
    {
        Null,
        Name,
        Size,
        Type,
        Date,
        Path,
        Diff
    }
}
