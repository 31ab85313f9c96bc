/*
 * Shows a small fixed-size window that lays out one or two strings character by character, and for
 * two strings highlights their differences side by side. A caller adds one root path per document
 * with AddRoot, feeds each string with AddContents at the matching index, then calls
 * CheckContents. CheckContents builds per-character entries into each ContentsManager and then
 * creates the viewers through SetComponent. With two documents, Result turns the stored compare
 * results into aligned entry lists, padding with spaces so both viewers stay in column step, and
 * the checkbox reruns Result with or without padding. The two viewers point at each other through
 * Sync, so scrolling one scrolls the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ixmeren.utils.diff;
using ixmeren.utils.document;
using ixmeren.utils.document.compare;

namespace ixmeren.controls.detailview {
    /// <summary>
    /// 比較 表示フォーム
    /// </summary>
    public class FormDetailView : System.Windows.Forms.Form {
        /// <summary>フォーム 差分コンテンツ用 クラス</summary>
        private class ContentsManager {
            /// <summary>
            /// Path of the document; only its file name is used, in the panel caption.
            /// </summary>
            internal string RootPath {
                get;
                set;
            }

            /// <summary>
            /// Entries shown in the viewer, one per character in order; Result and CheckContents
            /// append to it, so it must be empty before they run.
            /// </summary>
            internal List<DocumentManager> Contents {
                get;
                set;
            }

            /// <summary>
            /// Per-character compare units built by AddContents; it stays null until AddContents
            /// succeeds for this index, and CheckContents needs it set.
            /// </summary>
            internal DocumentCompareList Compares {
                get;
                set;
            }

            /// <summary>
            /// Line and cell numbers start at -1, and any value of zero or below is left out of the
            /// caption.
            /// </summary>
            private int _lineNumber = -1;
            private int _cellNumber = -1;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="path"></param>
            internal ContentsManager(string path) {
                this.RootPath = path;
                this.Contents = new List<DocumentManager>();
                this.Compares = null;
            }

            /// <summary>
            /// 行番号設定
            /// </summary>
            /// <param name="num"></param>
            internal void SetLineNumber(int num) {
                _lineNumber = num;
            }

            /// <summary>
            /// 行番号表示
            /// </summary>
            /// <returns></returns>
            internal string GetLineNumber() {
                // Example: 12 gives " line:12", with a leading space so it can follow the
                // caption's dash; 0 or -1 gives an empty string.
                if (_lineNumber <= 0) return "";
                return " line:" + _lineNumber;
            }

            /// <summary>
            /// セル番号設定
            /// </summary>
            /// <param name="num"></param>
            internal void SetCellNumber(int num) {
                _cellNumber = num;
            }

            /// <summary>
            /// セル番号表示
            /// </summary>
            /// <returns></returns>
            internal string GetCellNumber() {
                // Same rule as the line number: the default -1 passed by the three-argument
                // AddContents yields nothing.
                if (_cellNumber <= 0) return "";
                return " cell:" + _cellNumber;
            }
        }

        #region カーソル位置変更 API
        /// <summary>
        /// Rich edit scroll-position messages (WM_USER + 221 and 222); the out Point receives the
        /// position on a get and supplies it on a set.
        /// </summary>
        [DllImport("USER32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wp, out Point lp);
        private const int EM_GETSCROLLPOS = 0x0400 + 221;
        private const int EM_SETSCROLLPOS = 0x0400 + 222;
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One ContentsManager per AddRoot call; index 0 is the source and index 1 the target, and
        /// only counts of one or two produce any view.
        /// </summary>
        private List<ContentsManager> _items;
        /// <summary>
        /// Compare results from CompareProcessor, computed once in CheckContents and reused by
        /// every later Result call.
        /// </summary>
        private ArrayList _compareList;
        /// <summary>
        /// Viewers created by SetComponent; the target exists only in the two-document layout.
        /// </summary>
        private DetailViewer _textsource;
        private DetailViewer _texttarget;

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDetailView));
            this.SuspendLayout();
            // 
            // FormDetailView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(774, 134);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDetailView";
            this.ShowIcon = false;
            this.Text = "比較";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormDetailView() {
            InitializeComponent();

            _items = new List<ContentsManager>();
            _compareList = new ArrayList();

            // The form's own KeyDown fires only while the form itself holds focus, so SetComponent
            // also hooks the same handler onto each child control.
            this.KeyDown += new KeyEventHandler(OnKeyDown);
        }

        /// <summary>
        /// ソースパスの追加
        /// </summary>
        /// <param name="path"></param>
        public void AddRoot(string path) {
            // Order matters: the first call becomes index 0 (source) and the second becomes index
            // 1 (target).
            _items.Add(new ContentsManager(path));
        }

        /// <summary>
        /// 比較データの追加
        /// </summary>
        /// <param name="index"></param>
        /// <param name="str"></param>
        public void AddContents(int index, string str, int linenum) {
            // Passing -1 as the cell number keeps the cell part out of the caption.
            AddContents(index, str, linenum, -1);
        }

        /// <summary>
        /// 比較データの追加
        /// </summary>
        /// <param name="index"></param>
        /// <param name="str"></param>
        public void AddContents(int index, string str, int linenum, int cellnum)
        {
            // Indexes past the added roots are ignored without any error.
            if (index >= _items.Count) return;

            try
            {
                // Each character becomes its own compare unit, so the diff works at character
                // granularity: "abc" yields three units.
                DocumentCompareList cmps = new DocumentCompareList();
                foreach (char c in str)
                {
                    cmps.AddCompareList(c.ToString());
                }

                _items[index].Compares = cmps;
                _items[index].SetLineNumber(linenum);
                _items[index].SetCellNumber(cellnum);
            }
            catch
            {
                // Any failure in the block, such as a negative index, is rethrown as a plain
                // Exception whose message begins with the input string; the original exception is
                // not kept.
                throw new Exception(str + "\nの解析に失敗しました");
            }
        }

        /// <summary>
        /// ウィンドウ位置の設定
        /// </summary>
        /// <param name="pt"></param>
        public void SetLocation(Point pt) {
            this.Left = pt.X;
            this.Top = pt.Y;
        }

        /// <summary>
        /// 差分データの取得
        /// </summary>
        public void CheckContents() {
            // Requires AddContents to have set Compares for every root. With one root, its units
            // are copied as uncolored entries numbered from 0. With zero or more than two roots,
            // nothing is built and SetComponent adds no controls.
            if (_items.Count == 2) {
                // 差分表示（ソース - ターゲット）
                CompareProcessor cp = new CompareProcessor(_items[0].Compares, _items[1].Compares);
                _compareList = cp.CompareResults();
                // Padded mode, matching the checkbox's initial checked state.
                Result(true);
            } else if (_items.Count == 1) {
                // 選択状態（差分なし、色なし）
                for (int i = 0; i < _items[0].Compares.Count(); i++) {
                    // DocumentLine instance -> line
                    _items[0].Contents.Add(new DocumentManager(((DocumentLine)_items[0].Compares.GetIndex(i)).Line, DifferenceTypes.None, i));
                }
            }
            SetComponent();
        }

        private void SetComponent() {
            // フォーム用 Text追加
            if (_items.Count == 1) {
                // Single-document layout: one panel, with the form size locked by equal minimum
                // and maximum.
                PanelDetail pd = new PanelDetail(DockStyle.None, 750, 64);
                pd.Location = new Point(0, 5);
                _textsource = new DetailViewer();

                // コンテンツ設定
                SetText(_textsource, _items[0].Contents);
                // Puts the caret at the start with nothing selected.
                _textsource.Select(0, 0);

                _textsource.KeyDown += new KeyEventHandler(OnKeyDown);

                pd.AddComponent(_textsource, System.String.Format(" {0} -{1} {2}",
                    new System.IO.FileInfo(_items[0].RootPath).Name,
                    _items[0].GetLineNumber(),
                    _items[0].GetCellNumber()));

                Controls.Add(pd);
                // ソース用サイズ
                Size = new Size(782, 115);
                MinimumSize = new Size(782, 115);
                MaximumSize = new Size(782, 115);
                _textsource.Focus();
            } else if (_items.Count == 2) {
                // パネル追加
                PanelDetail pds = new PanelDetail(DockStyle.None, 750, 62);
                PanelDetail pdt = new PanelDetail(DockStyle.None, 750, 62);
                pds.Location = new Point(0, 5);
                pdt.Location = new Point(0, 73);

                // TextBox追加
                _textsource = new DetailViewer();
                SetText(_textsource, _items[0].Contents);
                // Colors are applied after the text is set, because SetCompareColor selects by
                // character offset in the existing text.
                SetCompareColor(_textsource, _items[0].Contents);
                
                _texttarget = new DetailViewer();
                SetText(_texttarget, _items[1].Contents);
                SetCompareColor(_texttarget, _items[1].Contents);

                // SetCompareColor leaves its last colored character selected; this clears that
                // selection and moves the caret to the start.
                _textsource.Select(0, 0);
                _texttarget.Select(0, 0);

                // Mutual links let OnHScroll and OnVScroll copy the scroll position from whichever
                // viewer moved to the other.
                _textsource.Sync = _texttarget;
                _texttarget.Sync = _textsource;

                _textsource.KeyDown += new KeyEventHandler(OnKeyDown);
                _texttarget.KeyDown += new KeyEventHandler(OnKeyDown);
                _textsource.HScroll += new System.EventHandler(this.OnHScroll);
                _texttarget.HScroll += new System.EventHandler(this.OnHScroll);
                _textsource.VScroll += new System.EventHandler(this.OnVScroll);
                _texttarget.VScroll += new System.EventHandler(this.OnVScroll);

                pds.AddComponent(
                    _textsource,
                    System.String.Format(
                        " {0} -{1} {2}",
                        new System.IO.FileInfo(_items[0].RootPath).Name,
                        _items[0].GetLineNumber(),
                        _items[0].GetCellNumber()));

                pdt.AddComponent(
                    _texttarget,
                    System.String.Format(
                        " {0} -{1} {2}",
                        new System.IO.FileInfo(_items[1].RootPath).Name,
                        _items[1].GetLineNumber(),
                        _items[1].GetCellNumber()));

                // Comparison-mode checkbox, checked by default to match the padded Result already
                // run; toggling it rebuilds both views in OnCheckedChanged.
                CheckBox cb = new CheckBox();
                cb.Checked = true;
                cb.Location = new Point(680, 145);
                cb.Size = new Size(146, 16);
                cb.Text = "比較モード";
                cb.CheckedChanged += new EventHandler(this.OnCheckedChanged);
                cb.KeyDown += new KeyEventHandler(OnKeyDown);

                Controls.Add(cb);
                Controls.Add(pds);
                Controls.Add(pdt);
                // 差分表示用 サイズ
                Size = new Size(782, 203);
                MinimumSize = new Size(782, 203);
                MaximumSize = new Size(782, 203);
                _textsource.Focus();
            }
        }

        /// <summary>
        /// Concatenates each entry's Text in order, so the viewer's character offsets follow the
        /// entry order.
        /// </summary>
        private void SetText(DetailViewer tb, List<DocumentManager> dms) {
            StringBuilder sb = new StringBuilder();
            foreach (DocumentManager dm in dms) {
                sb.Append(dm.Text);
            }
            tb.Text = sb.ToString();
        }

        /// <summary>
        /// Colors entry i at text offset i, so the highlighting lines up only while every entry
        /// contributes exactly one character; None entries keep the default background.
        /// </summary>
        private void SetCompareColor(DetailViewer tb, List<DocumentManager> dms) {
            // 差分色の設定
            Color addColor = DifferencesManager.GetBackColor(DifferenceTypes.Add);
            Color removeColor = DifferencesManager.GetBackColor(DifferenceTypes.Remove);
            Color changeColor = DifferencesManager.GetBackColor(DifferenceTypes.Change);

            int i = 0;
            foreach (DocumentManager dm in dms) {
                DifferenceTypes dt = dm.Difference;
                if (dt == DifferenceTypes.Add) {
                    tb.Select(i, 1);
                    tb.SelectionBackColor = addColor;
                } else if (dt == DifferenceTypes.Remove) {
                    tb.Select(i, 1);
                    tb.SelectionBackColor = removeColor;
                } else if (dt == DifferenceTypes.Change) {
                    tb.Select(i, 1);
                    tb.SelectionBackColor = changeColor;
                }
                i++;
            }
        }

        /// <summary>
        /// Appends aligned entries for both documents from _compareList. With padding true, it
        /// inserts one space for each missing or narrower character, so both viewers keep the same
        /// number of entries. With false, it inserts empty placeholders and no width padding.
        /// Callers must clear both Contents lists first.
        /// </summary>
        private void Result(bool padding) {
            // No compare results means no entries, which leaves both viewers empty.
            if (_compareList.Count <= 0) return;

            // それぞれの比較数
            int sc = 0;
            int tc = 0;

            // 比較クラス（共通利用）
            DocumentCompareList sdcl = _items[0].Compares;
            DocumentCompareList tdcl = _items[1].Compares;

            // 比較結果をもとに、差分データを追加
            foreach (CompareResultBetween crb in _compareList) {
                switch (crb.Status) {
                    // Units found only in the source: the source entry is tagged Add, and the
                    // target gets a placeholder tagged Remove that is as wide as the source
                    // character.
                    case CompareResultStatus.Remove:
                        // ソース側 削除差分 -> 空白表示
                        for (int i = 0; i < crb.Length; i++) {
                            // DocumentLine instance -> line
                            string sold = ((DocumentLine)sdcl.GetIndex(crb.SourceIndex + i)).Line;
                            int l = CheckTotalByteCount(sold);
                            // Example: source unit "あ" has width 2, so PaddingSpace(2) yields one
                            // full-width space.
                            string tnew = (padding) ? PaddingSpace(l) : "";
                            _items[0].Contents.Add(new DocumentManager(sold, DifferenceTypes.Add, ++sc));
                            _items[1].Contents.Add(new DocumentManager(tnew, DifferenceTypes.Remove));
                        }
                        break;
                    // Matching runs copy both sides untagged and advance both counters.
                    case CompareResultStatus.NoChange:
                        // 一致
                        for (int i = 0; i < crb.Length; i++) {
                            // DocumentLine instance -> line
                            _items[0].Contents.Add(new DocumentManager(((DocumentLine)sdcl.GetIndex(crb.SourceIndex + i)).Line, DifferenceTypes.None, ++sc));
                            _items[1].Contents.Add(new DocumentManager(((DocumentLine)tdcl.GetIndex(crb.TargetIndex + i)).Line, DifferenceTypes.None, ++tc));
                        }
                        break;
                    // Units found only in the target: the mirror of the Remove case, with the
                    // placeholder on the source side.
                    case CompareResultStatus.Add:
                        // タゲット側 追加差分 -> 空白表示
                        for (int i = 0; i < crb.Length; i++) {
                            // DocumentLine instance -> line
                            string tnew = ((DocumentLine)tdcl.GetIndex(crb.TargetIndex + i)).Line;
                            int l = CheckTotalByteCount(tnew);
                            string sold = (padding) ? PaddingSpace(l) : "";
                            _items[0].Contents.Add(new DocumentManager(sold, DifferenceTypes.Remove));
                            _items[1].Contents.Add(new DocumentManager(tnew, DifferenceTypes.Add, ++tc));
                        }
                        break;
                    // Changed units are paired index by index, and the narrower side is padded up
                    // to the wider side's width.
                    case CompareResultStatus.Change:
                        // 上書き
                        for (int i = 0; i < crb.Length; i++) {
                            // DocumentLine instance -> line
                            string s = ((DocumentLine)sdcl.GetIndex(crb.SourceIndex + i)).Line;
                            int sl = CheckTotalByteCount(s);
                            string t = ((DocumentLine)tdcl.GetIndex(crb.TargetIndex + i)).Line;
                            int tl = CheckTotalByteCount(t);

                            _items[0].Contents.Add(new DocumentManager(s, DifferenceTypes.Change, ++sc));
                            _items[1].Contents.Add(new DocumentManager(t, DifferenceTypes.Change, ++tc));
                            if (padding) {
                                // Example: source "あ" (width 2) against target "a" (width 1) gives
                                // sl - tl = 1, so the target gets one half-width space tagged
                                // Change.
                                if (sl > tl) {
                                    // タゲット側に必要なだけ 空白追加
                                    _items[1].Contents.Add(new DocumentManager(PaddingSpace(sl - tl), DifferenceTypes.Change, ++tc));
                                } else if (tl > sl) {
                                    // ソース側に必要なだけ 空白追加
                                    _items[0].Contents.Add(new DocumentManager(PaddingSpace(tl - sl), DifferenceTypes.Change, ++sc));
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Approximates display width: a character whose UTF-8 encoding is one byte counts 1, and
        /// any other counts 2, so "aあ" gives 3.
        /// </summary>
        private int CheckTotalByteCount(string str) {
            int ttlcnt = 0;
            foreach (char c in str) {
                int l = System.Text.Encoding.UTF8.GetByteCount(c.ToString());
                ttlcnt += (l == 1) ? 1 : 2;
            }
            return ttlcnt;
        }

        /// <summary>
        /// A count of 1 yields a half-width space, and any other count yields one full-width
        /// ideographic space, so the result is always a single character.
        /// </summary>
        private string PaddingSpace(int cnt) {
            if (cnt == 1) {
                return " ";
            }
            return "　";
        }

        /// <summary>
        /// CheckBox CHECK 動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCheckedChanged(object sender, EventArgs e) {
            // Reads the new state before the guards; true rebuilds the padded, colored view and
            // false builds an unpadded, uncolored one.
            bool b = ((CheckBox)sender).Checked;
            if (_items.Count < 2) return;
            if (_textsource == null || _texttarget == null) return;

            // Fresh lists are required because Result appends; reusing the old ones would
            // duplicate every entry.
            _items[0].Contents = new List<DocumentManager>();
            _items[1].Contents = new List<DocumentManager>();
            _textsource.Text = "";
            _texttarget.Text = "";
            _textsource.ClearBackColor();
            _texttarget.ClearBackColor();

            // Reuses the compare results from CheckContents instead of diffing again.
            Result(b);

            // 再描画
            SetText(_textsource, _items[0].Contents);
            SetText(_texttarget, _items[1].Contents);
            // Colors are skipped when unpadded, because empty placeholders add no characters and
            // would shift every offset that SetCompareColor relies on.
            if (b) {
                SetCompareColor(_textsource, _items[0].Contents);
                SetCompareColor(_texttarget, _items[1].Contents);
            }
            _textsource.Select(0, 0);
            _texttarget.Select(0, 0);
        }

        /// <summary>
        /// キーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyDown(object sender, KeyEventArgs e) {
            // Ctrl+W and Alt+F4 both close the form; other keys pass through.
            if (e.Control) {
                switch (e.KeyCode) {
                    case Keys.W:
                        // フォームを閉じる
                        Close();
                        break;
                }
            } else if (e.Alt) {
                switch (e.KeyCode) {
                    case Keys.F4:
                        // フォームを閉じる
                        Close();
                        break;
                }
            }
        }

        /// <summary>
        /// 水平スクロール イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHScroll(object sender, EventArgs e) {
            // Copies the sender's scroll position to its Sync partner; only the two-document
            // layout subscribes, and there Sync is always set.
            if (sender is DetailViewer) {
                DetailViewer textBox = (DetailViewer)sender;
                Point p;
                SendMessage(textBox.Handle, EM_GETSCROLLPOS, 0, out p);
                SendMessage(textBox.Sync.Handle, EM_SETSCROLLPOS, 0, out p);
            }
        }

        /// <summary>
        /// 垂直スクロール イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnVScroll(object sender, EventArgs e) {
            // Same copy as OnHScroll, so either scrollbar keeps both viewers at one position.
            if (sender is DetailViewer) {
                DetailViewer textBox = (DetailViewer)sender;
                Point p;
                SendMessage(textBox.Handle, EM_GETSCROLLPOS, 0, out p);
                SendMessage(textBox.Sync.Handle, EM_SETSCROLLPOS, 0, out p);
            }
        }
    }
}
