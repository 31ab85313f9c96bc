namespace ixmeren.utils.diff
{
    /// <summary>
    /// 差分状況を表します。
    /// </summary>
    public enum DifferenceTypes
    {
        /// <summary>
        /// 表示対象外
        /// </summary>
        Null = -5,

        /// <summary>
        /// 未検出
        /// </summary>
        Unknown = -4,

        /// <summary>
        /// 変更なし
        /// </summary>
        None = 0,

        /// <summary>
        /// 変更
        /// </summary>
        Change = 1,

        /// <summary>
        /// 追加
        /// </summary>
        Add = -2,

        /// <summary>
        /// 削除
        /// </summary>
        Remove = -1
    }
}
