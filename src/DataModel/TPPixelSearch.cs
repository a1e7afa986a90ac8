using System;
using System.Collections.Generic;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 全点検査スレッド引数クラスです。
    /// </summary>
    class TPPixelSearch : ThreadParameter
    {
        /// <summary>
        /// 対象点リストの開始位置インデックスを取得する。
        /// </summary>
        public int ItemIndex { get { return ItemRange.Index; } }
        /// <summary>
        /// 対象点リストの件数を取得する。
        /// </summary>
        public int ItemCount { get { return ItemRange.Count; } }

        /// <summary>
        /// 対象件数範囲情報
        /// </summary>
        private ListRange ItemRange { get; set; }
        /// <summary>
        /// 描画点
        /// </summary>
        private List<DrawPixel> Pixels { get; set; }


        /// <summary>
        /// 全点検査スレッド引数クラスのインスタンスを作成します。
        /// </summary>
        /// <param name="item_range">対象件数範囲情報</param>
        public TPPixelSearch(ListRange item_range)
        {
            // Each search thread gets its own range of the point list and its own result list.
            ItemRange = item_range;
            Pixels = new List<DrawPixel>();
        }

        /// <summary>
        /// 検出した描画点を登録する。
        /// </summary>
        /// <param name="pixel">描画点</param>
        public void AddPixel(DrawPixel pixel)
        {
            // Each parameter object has its own result list, so threads do not share one list.
            Pixels.Add(pixel);
        }

        /// <summary>
        /// 描画点情報の列挙子を返します。
        /// </summary>
        /// <returns>コレクションをループする列挙子を返します</returns>
        public IEnumerable<DrawPixel> GetPixelCollection()
        {
            // The internal list itself is returned, not a copy.
            return Pixels;
        }
    }
}
