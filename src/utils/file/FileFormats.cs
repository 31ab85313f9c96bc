namespace ixmeren.utils.file
{
    /// <summary>
    /// ファイル形式を表します。
    /// </summary>
    internal enum FileFormats
    {
        /// <summary>
        /// 未指定
        /// </summary>
        Null,

        /// <summary>
        /// フォルダ
        /// </summary>
        Directory,

        /// <summary>
        /// ファイル
        /// </summary>
        File,

        /// <summary>
        /// テキスト
        /// </summary>
        Text,

        /// <summary>
        /// CSV
        /// </summary>
        Csv,

        /// <summary>
        /// Tab区切り
        /// </summary>
        Tab,

        /// <summary>
        /// バイナリ
        /// </summary>
        Binary,

        /// <summary>
        /// 空白
        /// </summary>
        None
    }
}
