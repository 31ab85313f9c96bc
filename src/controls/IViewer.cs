/*
 * Contract for viewer controls: root path, ControlRight flag, encoding, difference info, and click
 * handlers for copying, difference navigation and moving to a location.
 */
namespace ixmeren.controls
{
    using System;
    using encode = utils.encode;
    using diff = utils.diff;

    public interface IViewer
    {
        string RootPath { get; set; }

        bool ControlRight { get; set; }

        encode.EncodingTypes EncodeType { get; set; }

        diff.DifferenceInfo DiffInfo { get; set; }

        void ItemCopy_Click(object sender, EventArgs e);

        void DiffPointPrev_Click(object sender, EventArgs e);

        void DiffPointNext_Click(object sender, EventArgs e);

        void MoveToLocation_Click(object sender, EventArgs e);
    }
}
