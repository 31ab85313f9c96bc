using System.Drawing;

using ixmeren.preferences.xml;

namespace ixmeren.utils.diff
{
    /// <summary>
    /// 差分種別と表示色の対応
    /// <br/>Form1 sets ColorInfo from the preferences; until then the defaults paint.
    /// </summary>
    static class DifferencesManager
    {
        internal static DiffColorInfo ColorInfo = new DiffColorInfo();

        internal static Color GetForeColor(DifferenceTypes type)
        {
            return GetDifference(type).ForeColor;
        }

        internal static Color GetBackColor(DifferenceTypes type)
        {
            return GetDifference(type).BackColor;
        }

        /// <summary>
        /// Gives back the type whose back colour is the given one; any other colour is None.
        /// </summary>
        internal static DifferenceTypes GetType(Color back)
        {
            foreach (Difference diff in new Difference[] { ColorInfo.Change, ColorInfo.Add, ColorInfo.Remove })
            {
                if (diff.BackColor.ToArgb() == back.ToArgb())
                {
                    return diff.Type;
                }
            }
            return DifferenceTypes.None;
        }

        /// <summary>
        /// Null and Unknown paint like None.
        /// </summary>
        private static Difference GetDifference(DifferenceTypes type)
        {
            switch (type)
            {
                case DifferenceTypes.Change:
                    return ColorInfo.Change;
                case DifferenceTypes.Add:
                    return ColorInfo.Add;
                case DifferenceTypes.Remove:
                    return ColorInfo.Remove;
                default:
                    return ColorInfo.None;
            }
        }
    }
}
