/*
 * Holds one file's lines as DocumentLine entries in the order they were added. It exposes them
 * through IDocumentCompare by zero-based index, as the input to the comparison.
 */
using System;
using System.Collections.Generic;

namespace ixmeren.utils.document.compare
{
    /// <summary>
    /// 比較対象の要素リスト
    /// </summary>
    public class DocumentCompareList : IDocumentCompare
    {
        private List<DocumentLine> _lines = new List<DocumentLine>();

        public void AddCompareList(string str)
        {
            _lines.Add(new DocumentLine(str));
        }

        public int Count()
        {
            return _lines.Count;
        }

        public IComparable GetIndex(int idx)
        {
            return _lines[idx];
        }
    }
}
