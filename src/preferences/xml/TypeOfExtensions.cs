/*
 * Holds one extension list per file format. Each list starts empty, so PreferenceFile.Load can
 * keep or replace it without null checks.
 */
using System.Collections.Generic;

namespace ixmeren.preferences.xml
{
    /// <summary>
    /// 形式ごとの拡張子リストを表すクラスです。
    /// </summary>
    class TypeOfExtensions
    {
        internal List<string> Binary { get; set; }
        internal List<string> Text { get; set; }
        internal List<string> Csv { get; set; }
        internal List<string> Tab { get; set; }

        internal TypeOfExtensions()
        {
            Binary = new List<string>();
            Text = new List<string>();
            Csv = new List<string>();
            Tab = new List<string>();
        }
    }
}
