using System;

namespace RenveBex.UserControls
{
    /// <summary>
    /// 色選択処理イベントのイベントデータクラスです。
    /// </summary>
    public class ColorSelectEventArgs : EventArgs
    {
        /// <summary>
        /// メインカラー
        /// </summary>
        public byte MainColorIndex { get; private set; }
        /// <summary>
        /// サブカラー
        /// </summary>
        public byte SubColorIndex { get; private set; }


        /// <summary>
        /// 色選択処理イベントのイベントデータクラス
        /// </summary>
        /// <param name="main_color_index">メインカラー</param>
        /// <param name="sub_color_index">サブカラー</param>
        public ColorSelectEventArgs(byte main_color_index, byte sub_color_index)
        {
            // The event carries both palette indices together.
            MainColorIndex = main_color_index;
            SubColorIndex = sub_color_index;
        }
    }
}
