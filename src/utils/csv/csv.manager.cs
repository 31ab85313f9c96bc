/*
 * Pairs a line of CSV text with its difference type, defaulting to empty text and the Null type
 * when either is omitted.
 */
using System;

using ixmeren.utils.diff;

namespace ixmeren.utils.csv
{
    class CsvManager
    {
        internal DifferenceTypes Type { get; set; }
        internal String Text { get; set; }

        internal CsvManager(String text, DifferenceTypes type)
        {
            this.Text = text;
            this.Type = type;
        }
        internal CsvManager(String text) : this(text, DifferenceTypes.Null) { }
        internal CsvManager() : this("", DifferenceTypes.Null) { }
    }
}
