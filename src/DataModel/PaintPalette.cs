/*
 * Holds a list of palette colours as a history item, with a flag telling whether it changed since
 * the last reset. Initialize picks the table by PaletteCode, replaces all entries and makes entry
 * 0 the transparency key. The byte indexer reads entries and writes through SetColor, which raises
 * IsUpdated. The copy constructor copies the history type and IDs, palette type, entries and key,
 * then clears the flag, as ResetUpdate does; callers read IsUpdated and call ResetUpdate after
 * handling a change.
 */
using System.Collections.Generic;

using System.Drawing;

namespace RenveBex.DataModel
{
    /// <summary>
    /// ピクセルパレットのデータ構造の実装部分です。
    /// </summary>
    class PaintPalette : HistoryItem
    {
        /// <summary>
        /// モノクロモードの表示色数
        /// </summary>
        private const int COLOR_MONO = 2;
        /// <summary>
        /// デジタル８色モードの表示色数
        /// </summary>
        private const int COLOR_DIGITAL_8 = 8;


        /// <summary>
        /// ピクセルパレットの色を設定・取得します。
        /// </summary>
        /// <param name="index">ピクセルパレットの添え字</param>
        /// <returns>ピクセルパレットの色</returns>
        public Color this[byte index]
        {
            // index is a byte, so only 0 to 255 can be asked for, and only 0 to Count-1 exist; any
            // other index throws from the list. Reads never touch IsUpdated.
            get { return _colors[index]; }
            set
            {
                SetColor(index, value);
            }
        }


        /// <summary>
        /// Set only by Initialize and the copy constructor; it holds the enum's default until one
        /// of them runs.
        /// </summary>
        private PaletteCode _palette_type;


        /// <summary>
        /// ピクセルパレットの種類を取得します。
        /// </summary>
        public PaletteCode PaletteType
        {
            get { return _palette_type; }
        }

        /// <summary>
        /// ピクセルパレットの個数を取得します。
        /// </summary>
        public int Count
        {
            get { return _colors.Count; }
        }

        /// <summary>
        /// ピクセルパレットの透過色を取得します。
        /// </summary>
        public Color TransparencyKey { get; private set; }

        /// <summary>
        /// ピクセルパレットが更新されているかを取得します。
        /// </summary>
        public bool IsUpdated { get; private set; }

        /// <summary>
        /// 色パレットテーブルリスト
        /// </summary>
        private List<Color> _colors = new List<Color>();


        /// <summary>
        /// ピクセルパレットのクラスをデフォルトで生成する。
        /// </summary>
        public PaintPalette()
        {
            // ヒストリーデータタイプを登録する。
            HistoryDataType = HistoryDataCode.PaintPalette;

            // A new palette has no entries and is not marked updated until Initialize runs.
            ResetUpdate();
        }

        /// <summary>
        /// ピクセルパレットのクラスのインスタンスをコピーして作成する。
        /// </summary>
        /// <param name="source">コピー元のピクセルパレットデータ構造</param>
        public PaintPalette(PaintPalette source)
        {
            // ヒストリーデータタイプを登録する。
            HistoryDataType = source.HistoryDataType;

            // ヒストリーデータ親IDをコピーする。
            ParentID = source.ParentID;

            // ヒストリーデータIDをコピーする。
            ID = source.ID;

            // コピー元のパレットタイプをコピーする
            _palette_type = source.PaletteType;

            // ピクセルパレットがあったら
            if (source.Count > 0)
            {
                // パレットのメモリを確保する。
                _colors.Capacity = source.Count;

                // ピクセルパレットのデータをコピーする。
                for (int index = 0; index < source.Count; index++)
                {
                    // The byte cast reaches every entry, because Initialize adds at most eight
                    // colours and copies keep that size.
                    _colors.Add(source[(byte)index]);
                }
            }

            // ピクセルパレットの透過色
            TransparencyKey = source.TransparencyKey;

            // The copy starts unmodified even if the source had IsUpdated set.
            ResetUpdate();
        }

        /// <summary>
        /// ピクセルパレットの初期化を行います。
        /// ピクセルパレットの種類は、color_type で指定した通りになります。
        /// </summary>
        /// <param name="color_type">ピクセルパレットの種類を、
        /// PaletteCode 列挙型で指定します。</param>
        public void Initialize(PaletteCode color_type)
        {
            // Marked updated first, even when the same type is initialized again.
            IsUpdated = true;

            // そのままパレットタイプとして登録する。
            _palette_type = color_type;

            _colors.Clear();

            // Only Mono (2 entries) and Digital8 (8 entries) fill the list; any other code leaves
            // it empty, and reading entry 0 below then throws ArgumentOutOfRangeException.
            switch (color_type)
            {
                // モノクロモードの場合
                case PaletteCode.Mono:
                    _colors.Capacity = COLOR_MONO;
                    _colors.Add(Color.FromArgb(0, 0, 0));
                    _colors.Add(Color.FromArgb(0, 240, 0));
                    break;

                // デジタル8色モードの場合
                case PaletteCode.Digital8:
                    _colors.Capacity = COLOR_DIGITAL_8;
                    _colors.Add(Color.FromArgb(0, 0, 0));
                    _colors.Add(Color.FromArgb(0, 0, 240));
                    _colors.Add(Color.FromArgb(240, 0, 0));
                    _colors.Add(Color.FromArgb(240, 0, 240));
                    _colors.Add(Color.FromArgb(0, 240, 0));
                    _colors.Add(Color.FromArgb(0, 240, 240));
                    _colors.Add(Color.FromArgb(240, 240, 0));
                    _colors.Add(Color.FromArgb(240, 240, 240));
                    break;
            }

            // パレットインデックス0番目を透過色にする
            TransparencyKey = _colors[0];
        }

        /// <summary>
        /// ピクセルパレットの更新をリセットする。
        /// </summary>
        public void ResetUpdate()
        {
            IsUpdated = false;
        }

        /// <summary>
        /// ピクセルパレットの更新
        /// </summary>
        /// <param name="index">ピクセルパレットの添え字</param>
        /// <param name="value">ピクセルパレットの色</param>
        private void SetColor(byte index, Color value)
        {
            IsUpdated = true;

            // TransparencyKey is not refreshed here, so overwriting entry 0 keeps the key taken in
            // Initialize or copied from the source.
            _colors[index] = value;
        }
    }
}
