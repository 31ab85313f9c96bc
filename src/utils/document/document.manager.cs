/*
 * Carries one line of document text with its difference type and its own line index; omitted
 * values default to the Null type and an index of -1, and the shortest form also defaults to empty
 * text.
 */
using System;

using ixmeren.utils.diff;
using ixmeren.utils.encode;

namespace ixmeren.utils.document
{
    class DocumentManager
    {
        internal String Text { get; set; }
        internal DifferenceTypes Difference { get; set; }
        internal Int32 LineSelfIndex { get; set; }

        internal DocumentManager(String text, DifferenceTypes type, Int32 self)
        {
            this.Text = text;
            this.Difference = type;
            this.LineSelfIndex = self;
        }
        internal DocumentManager(String text, DifferenceTypes type) : this(text, type, -1) { }
        internal DocumentManager(String text) : this(text, DifferenceTypes.Null, -1) { }
        internal DocumentManager() : this("", DifferenceTypes.Null, -1) { }
    }
}
