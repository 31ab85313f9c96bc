namespace ixmeren.preferences.xml
{
    /// <summary>
    /// ツールバー表示設定を表すクラスです。
    /// </summary>
    internal class ToolbarInfo
    {
        /// <summary>
        /// ファイルを開く
        /// <br/>フォルダを開く
        /// <br/>アーカイブを開く
        /// </summary>
        internal bool Open { get; set; }

        /// <summary>
        /// タブ追加
        /// </summary>
        internal bool Tab { get; set; }

        /// <summary>
        /// ファイル情報参照
        /// </summary>
        internal bool Property { get; set; }

        /// <summary>
        /// 操作履歴参照
        /// </summary>
        internal bool Explorer { get; set; }

        /// <summary>
        /// 差分情報をコピー
        /// </summary>
        internal bool Copy { get; set; }

        /// <summary>
        /// 差分情報に戻る
        /// </summary>
        internal bool DiffPrev { get; set; }

        /// <summary>
        /// 差分情報に進む
        /// </summary>
        internal bool DiffNext { get; set; }

        /// <summary>
        /// ファイルの先頭に移動
        /// </summary>
        internal bool MoveHead { get; set; }

        /// <summary>
        /// ファイルの末尾に移動
        /// </summary>
        internal bool MoveFoot { get; set; }

        /// <summary>
        /// 指定行に移動
        /// </summary>
        internal bool MoveLine { get; set; }

        /// <summary>
        /// 全画面表示
        /// </summary>
        internal bool ViewScreen { get; set; }

        /// <summary>
        /// 画面表示設置
        /// </summary>
        internal bool ViewMode { get; set; }

        /// <summary>
        /// エンコードタイプ設定
        /// </summary>
        internal bool ViewEncode { get; set; }

        /// <summary>
        /// 再描画
        /// </summary>
        internal bool Refresh { get; set; }

        /// <summary>
        /// ヘルプ目次表示
        /// </summary>
        internal bool Help { get; set; }

        /// <summary>
        /// 環境設定
        /// </summary>
        internal bool Preference { get; set; }

        /// <summary>
        /// Every toolbar button is shown by default.
        /// </summary>
        internal ToolbarInfo()
        {
            Open = true;
            Tab = true;
            Property = true;
            Explorer = true;
            Copy = true;
            DiffPrev = true;
            DiffNext = true;
            MoveHead = true;
            MoveFoot = true;
            MoveLine = true;
            ViewScreen = true;
            ViewMode = true;
            ViewEncode = true;
            Refresh = true;
            Help = true;
            Preference = true;
        }
    }
}
