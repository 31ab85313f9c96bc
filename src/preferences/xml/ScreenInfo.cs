namespace ixmeren.preferences.xml
{
    using ixmeren.controls.container;

    /// <summary>
    /// 画面表示設置を表すクラスです。
    /// </summary>
    internal class ScreenInfo
    {
        /// <summary>
        /// 2画面表示モード
        /// </summary>
        internal PanelSplitType ViewMode { get; set; }

        /// <summary>
        /// ステータスバーの表示
        /// </summary>
        internal bool Statusbar { get; set; }

        /// <summary>
        /// ツールバーの表示
        /// </summary>
        internal bool Toolbar { get; set; }

        /// <summary>
        /// 自動リロード機能
        /// </summary>
        internal bool AutoRefresh { get; set; }

        /// <summary>
        /// Defaults: vertical split, with status bar, toolbar and auto refresh all on.
        /// </summary>
        internal ScreenInfo()
        {
            ViewMode = PanelSplitType.Vertical;
            Statusbar = true;
            Toolbar = true;
            AutoRefresh = true;
        }
    }
}
