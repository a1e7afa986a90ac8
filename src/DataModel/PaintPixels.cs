/*
 * Stores a grid of byte colour indexes, RowCount by ColumnCount, as one row-major list inside a
 * history item. Initialize sets the size and fills every cell with the default index. Both
 * indexers read straight from the list and write through SetColorIndex, the single place that
 * raises IsUpdated, and Clear reuses that path for every cell. The copy constructor duplicates
 * history type, IDs, size and cells and then clears the flag, as ResetUpdate does, so a copy
 * starts unmodified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RenveBex.DataModel
{
    /// <summary>
    /// ピクセルのデータ構造の実装部分です。
    /// </summary>
    [Serializable]
    class PaintPixels : HistoryItem
    {
        /// <summary>
        /// ピクセルの既定のカラーインデックス
        /// </summary>
        private const byte COLOR_INDEX_DEFAULT = 0;


        /// <summary>
        /// ピクセルカラーを取得、設定します。
        /// </summary>
        /// <param name="index">ピクセルカラーのインデックス</param>
        /// <returns>インデックスに対するピクセルカラーが返ります。</returns>
        public byte this[int index]
        {
            // Flat access in row-major order with no row or column arithmetic, valid for 0 to
            // Count-1.
            get { return _pixels[index]; }
            set
            {
                SetColorIndex(index, value);
            }
        }

        /// <summary>
        /// ピクセルカラーを取得、設定します。
        /// </summary>
        /// <param name="row_index">行位置のインデックス</param>
        /// <param name="column_index">列位置のインデックス</param>
        /// <returns>位置に対するピクセルカラーが返ります。</returns>
        public byte this[int row_index, int column_index]
        {
            // Row-major index ColumnCount*row+column: with 16 columns, row 2 column 3 is element
            // 35. Column is not checked against ColumnCount, so column 16 lands on row 3 column 0;
            // only the list's own range throws.
            get { return _pixels[ColumnCount * row_index + column_index]; }
            set
            {
                SetColorIndex(row_index, column_index, value);
            }
        }

        /// <summary>
        ///  ピクセルの数を取得します。
        /// </summary>
        public int Count
        {
            get { return _pixels.Count; }
        }

        /// <summary>
        /// 行数を取得します。
        /// </summary>
        public int RowCount { get; private set; }

        /// <summary>
        /// 列数を取得します。
        /// </summary>
        public int ColumnCount { get; private set; }

        /// <summary>
        /// 点情報が更新されているかを取得します。
        /// </summary>
        public bool IsUpdated { get; private set; }

        /// <summary>
        /// カラーコードリスト
        /// </summary>
        private List<byte> _pixels = new List<byte>();


        /// <summary>
        /// ピクセルのクラスをデフォルトで生成する。
        /// </summary>
        public PaintPixels()
        {
            // ヒストリーデータタイプを登録する。
            HistoryDataType = HistoryDataCode.PaintPixel;

            // Starts with zero rows, zero columns and no pixels until Initialize runs.
            ResetUpdate();
        }


        /// <summary>
        /// ピクセルのクラスのインスタンスをコピーして作成する。
        /// </summary>
        /// <param name="source">コピー元のピクセルデータ構造</param>
        public PaintPixels(PaintPixels source)
        {
            // ヒストリーデータタイプを登録する。
            HistoryDataType = source.HistoryDataType;

            // ヒストリーデータ親IDをコピーする。
            ParentID = source.ParentID;

            // ヒストリーデータIDをコピーする。
            ID = source.ID;

            // 行数をコピーする。
            RowCount = source.RowCount;

            // 列数をコピーする。
            ColumnCount = source.ColumnCount;

            // ピクセルがあったら
            if (source.Count > 0)
            {
                // ピクセルのメモリを確保する。
                _pixels.Capacity = source.Count;
                // ピクセルのデータをコピーする。
                for (int index = 0; index < source.Count; index++)
                {
                    // Read through the source's flat indexer, so bytes are copied in list order
                    // and the grid layout is kept.
                    _pixels.Add(source[index]);
                }
            }

            // 点情報の更新フラグをリセットする。
            ResetUpdate();
        }


        /// <summary>
        /// ピクセルの初期化を行います。
        /// 全ピクセルは既定のカラーインデックスになります。
        /// </summary>
        /// <param name="row_count">行数</param>
        /// <param name="column_count">列数</param>
        public void Initialize(int row_count, int column_count)
        {
            RowCount = row_count;
            ColumnCount = column_count;

            _pixels.Clear();

            // Zero or negative dimensions give no pixels, though RowCount and ColumnCount still
            // keep the values passed in.
            int capacity = row_count * column_count;

            //- ピクセル数が0個以上だったら
            if (capacity > 0)
            {
                //- ピクセルのメモリを確保する。
                _pixels.Capacity = capacity;

                //- ピクセルを初期化する。
                for (int index = 0; index < capacity; index++)
                {
                    // Every cell starts at COLOR_INDEX_DEFAULT, 0, and IsUpdated is raised
                    // afterwards even when no cell was added.
                    _pixels.Add(COLOR_INDEX_DEFAULT);
                }
            }

            // 点情報が更新されたことにする。
            IsUpdated = true;
        }

        /// <summary>
        /// 点情報の更新状態をリセットする。
        /// </summary>
        public void ResetUpdate()
        {
            IsUpdated = false;
        }

        /// <summary>
        /// 全点のカラーコードを
        /// 指定したカラーコードで塗りつぶす。
        /// </summary>
        /// <param name="color_index">カラーコード</param>
        public void Clear(byte color_index)
        {
            // 指定したカラーコードで塗りつぶす。
            for (int index = 0; index < _pixels.Count; index++)
            {
                // Each cell goes through SetColorIndex so IsUpdated is raised, but only when there
                // is at least one pixel; clearing an empty grid leaves the flag as it was.
                SetColorIndex(index, color_index);
            }
        }

        /// <summary>
        /// 全点のカラーコードを既定のカラーコードで塗りつぶす。
        /// </summary>
        public void Clear()
        {
            Clear(COLOR_INDEX_DEFAULT);
        }

        /// <summary>
        /// カラーコードコレクションの列挙子を返します。
        /// </summary>
        /// <returns>コレクションをループする列挙子</returns>
        public IEnumerator<byte> GetEnumerator()
        {
            // Yields the live list in row-major order; a public GetEnumerator of this shape is
            // enough for foreach over the class.
            foreach (var pixel in _pixels)
            {
                yield return pixel;
            }
        }

        /// <summary>
        /// カラーインデックス配列を返す。
        /// </summary>
        /// <returns>カラーインデックスの配列</returns>
        public byte[] ToArray()
        {
            // Returns a new array, so later changes to the grid do not show up in it.
            return _pixels.ToArray();
        }

        /// <summary>
        /// 点情報配列のインデックス部分のカラーインデックスを更新する。
        /// </summary>
        /// <param name="index">点情報配列のインデックス</param>
        /// <param name="value">カラーコード</param>
        private void SetColorIndex(int index, byte value)
        {
            // Single write path for both indexers and Clear; the flag is raised after the write,
            // so an out-of-range index throws without marking the grid updated.
            _pixels[index] = value;

            // 点情報が更新されたことにする。
            IsUpdated = true;
        }

        /// <summary>
        /// 点情報配列の行位置番号・列位置
        /// 番号のインデックス部分のカラーインデックスを更新する。
        /// </summary>
        /// <param name="row_index">行位置番号</param>
        /// <param name="column_index">列位置番号</param>
        /// <param name="value">カラーコード</param>
        private void SetColorIndex(int row_index, int column_index, byte value)
        {
            // 点情報のインデックス番号を求める。
            // （行位置番号＊列数）＋列位置番号
            SetColorIndex((ColumnCount * row_index) + column_index, value);
        }
    }
}
