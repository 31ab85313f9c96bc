namespace ixmeren.utils.encode
{
    /// <summary>
    /// 符号化方式を表します。
    /// </summary>
    public enum EncodingTypes
    {
        /// <summary>
        /// 指定なし
        /// </summary>
        Null = 0,

        /// <summary>
        /// 自動判定
        /// </summary>
        Auto = 1,

        /// <summary>
        /// Shift_JIS
        /// </summary>
        Sjis = 2,

        /// <summary>
        /// ISO-2022-JP
        /// </summary>
        Jis = 3,

        /// <summary>
        /// EUC-JP
        /// </summary>
        Euc = 4,

        /// <summary>
        /// UTF-16LE
        /// </summary>
        Utf16Le = 5,

        /// <summary>
        /// UTF-16BE
        /// </summary>
        Utf16Be = 6,

        /// <summary>
        /// UTF-8
        /// </summary>
        Utf8 = 7

    }
}
