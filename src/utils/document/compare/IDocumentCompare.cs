namespace ixmeren.utils.document.compare
{
    using System;

    /// <summary>
    /// 表示文字列の差分状態を表すクラスです。
    /// </summary>
    public interface IDocumentCompare
    {
        /// <summary>
        /// 行数を取得する
        /// </summary>
        /// <returns></returns>
        int Count();

        /// <summary>
        /// 要素を取得する
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        IComparable GetIndex(int idx);
    }
}
