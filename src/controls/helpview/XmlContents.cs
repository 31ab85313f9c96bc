namespace ixmeren.controls.helpview
{
    /// <summary>
    /// 製品情報を含む目次XMLを表すクラスです。
    /// </summary>
    internal class XmlContents
    {
        /// <summary>
        /// 製品名
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// 製品バージョン
        /// </summary>
        internal string Version { get; set; }

        /// <summary>
        /// 製品日付
        /// </summary>
        internal string Date { get; set; }

        /// <summary>
        /// コンテンツ格納URL
        /// </summary>
        internal string ContentsUrl { get; set; }

        /// <summary>
        /// 製品一覧格納URL
        /// </summary>
        internal string ProductsUrl { get; set; }

        /// <summary>
        /// 最新版かどうか
        /// </summary>
        internal bool IsLatest { get; set; }

        /// <summary>
        /// インスタンスを初期化する
        /// </summary>
        internal XmlContents() : this("", "", "", "", "")
        {
        }

        /// <summary>
        /// インスタンスを初期化する
        /// </summary>
        /// <param name="name">製品名</param>
        /// <param name="version">バージョン</param>
        /// <param name="date">製品日付</param>
        /// <param name="contents">コンテンツ格納URL</param>
        /// <param name="products">製品一覧格納URL</param>
        internal XmlContents(string name, string version, string date, string contents, string products)
        {
            this.Name = name;
            this.Version = version;
            this.Date = date;
            this.ContentsUrl = contents;
            this.ProductsUrl = products;
            // Starts as not latest until something else sets it.
            this.IsLatest = false;
        }
    }
}
