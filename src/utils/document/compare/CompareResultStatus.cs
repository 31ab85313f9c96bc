namespace ixmeren.utils.document.compare
{
    /// <summary>
    /// 表示文字列の差分状態を表します。
    /// Kinds of run reported by CompareProcessor: an Add has no source index and a Remove has no
    /// target index.
    /// </summary>
    public enum CompareResultStatus
    {
        /// <summary>
        /// 変更なし
        /// </summary>
        NoChange,

        /// <summary>
        /// 変更
        /// </summary>
        Change,

        /// <summary>
        /// 追加
        /// </summary>
        Add,

        /// <summary>
        /// 削除
        /// </summary>
        Remove
    }
}
