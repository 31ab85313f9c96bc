namespace ixmeren.controls.container
{
    /// <summary>
    /// 2画面表示モードを表します。
    /// </summary>
    internal enum PanelSplitType
    {
        /// <summary>
        /// 水平
        /// </summary>
        Horizon,

        /// <summary>
        /// 垂直
        /// </summary>
        Vertical
    }
}
