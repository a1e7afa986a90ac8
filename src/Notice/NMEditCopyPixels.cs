namespace RenveBex.Notice
{
    /// <summary>
    /// 「編集/コピー」処理でドットパターンを通知する通知メッセージクラス
    /// </summary>
    class NMEditCopyPixels : NoticeMessage
    {
        /// <summary>
        /// 通知したいドットパターン
        /// </summary>
        public DataModel.PaintPixels Pixels { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pixels"></param>
        public NMEditCopyPixels(DataModel.PaintPixels pixels)
        {
            Notice = NoticeCode.EditCopyPixel;
            // Holds the pattern by reference, so the receiver sees whatever state it has when
            // read.
            Pixels = pixels;
        }
    }
}
