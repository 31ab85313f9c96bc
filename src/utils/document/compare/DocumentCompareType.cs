/*
 * Three point states with fixed values: Find 1, NotFind -1, Unknown -2.
 */
namespace ixmeren.utils.document.compare
{
    /// <summary>
    /// ポイント情報
    /// </summary>
    internal enum DocumentCompareType
    {
        Find =1,
        NotFind =-1,
        Unknown =-2
    }
}
