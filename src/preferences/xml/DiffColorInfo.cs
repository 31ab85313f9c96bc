/*
 * Holds the four difference display styles with default colors, and converts colors to and from
 * comma-separated R,G,B text.
 */
using System.Drawing;
using ixmeren.utils.diff;

namespace ixmeren.preferences.xml {
    /// <summary>
    /// 差分色情報クラス
    /// </summary>
    internal class DiffColorInfo {

        internal Difference None {
            get;
            set;
        }

        internal Difference Change {
            get;
            set;
        }

        internal Difference Add {
            get;
            set;
        }

        internal Difference Remove {
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal DiffColorInfo() {
            // Each Difference gets a label, its type and two colors; Remove uses light gray for
            // both.
            None = new Difference("一致", DifferenceTypes.None, Color.Black, Color.White);
            Change = new Difference("不一致", DifferenceTypes.Change, Color.Black, Color.MistyRose);
            Add = new Difference("追加", DifferenceTypes.Add, Color.Black, Color.PaleTurquoise);
            Remove = new Difference("削除", DifferenceTypes.Remove, Color.LightGray, Color.LightGray);
        }

        /// <summary>
        /// Needs exactly three integer strings; otherwise it returns false and leaves color White.
        /// Values outside 0 to 255 make Color.FromArgb throw.
        /// </summary>
        internal static bool SetColor(out Color color, string[] ar) {
            color = Color.White;
            if (ar.Length != 3) return false;
            int r = -1;
            int g = -1;
            int b = -1;
            if (!int.TryParse(ar[0], out r)) return false;
            if (!int.TryParse(ar[1], out g)) return false;
            if (!int.TryParse(ar[2], out b)) return false;
            color = Color.FromArgb(r, g, b);
            return true;
        }

        /// <summary>
        /// Example: Color.FromArgb(10, 20, 30) gives "10,20,30", the three-part form SetColor reads
        /// back once split.
        /// </summary>
        internal static string GetColor(Color clr) {
            return System.String.Format("{0},{1},{2}", clr.R.ToString(), clr.G.ToString(), clr.B.ToString());
        }
    }
}
