/*
 * Normalizes a line's tabs and vertical tabs to four spaces and orders lines only by the hash of
 * the result.
 */
using System;

namespace ixmeren.utils.document.compare
{
    public class DocumentLine : IComparable
    {
        public string Line;
        public int _hash;

        public DocumentLine(string str)
        {
            str = str.Replace("\t", "    ");
            Line = str.Replace("\v", "    ");
            _hash = Line.GetHashCode();
        }

        /// <summary>
        /// Hash order is not text order; distinct lines with equal hashes compare as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            DocumentLine l = (DocumentLine)obj;
            return (this._hash.CompareTo(l._hash));
        }

    }
}
