/*
 * Holds one line of a diff result with its kind and display colours; every shorter constructor
 * chains to the four-argument one.
 */
using System;
using System.Drawing;

namespace ixmeren.utils.diff
{
    /// <summary>
    /// 行差分情報
    /// </summary>
    class Difference
    {
        internal string Text { get; set; }
        internal DifferenceTypes Type { get; set; }
        internal Color ForeColor { get; set; }
        internal Color BackColor { get; set; }

        internal Difference(string text, DifferenceTypes type,
            Color fore, Color back)
        {
            Text = text;
            Type = type;
            ForeColor = fore;
            BackColor = back;
        }

        /// <summary>
        /// Defaults fill in from the right: background White, then foreground Black, then type
        /// Null, then empty text, as in the parameterless form.
        /// </summary>
        internal Difference(string text, DifferenceTypes type, Color fore)
            : this(text, type, fore, Color.White)
        {
        }

        internal Difference(string text, DifferenceTypes type)
            : this(text, type, Color.Black, Color.White)
        {
        }

        internal Difference(string text)
            : this(text, DifferenceTypes.Null, Color.Black, Color.White)
        {
        }

        internal Difference()
            : this("", DifferenceTypes.Null, Color.Black, Color.White)
        {
        }
    }
}
