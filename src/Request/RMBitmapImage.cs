namespace RenveBex.Request
{
    /// <summary>
    /// Bitmap Image Create 要求メッセージクラス
    /// </summary>
    class RMBitmapImage : RequestMessage
    {
        /// <summary>
        /// 画像ID
        /// </summary>
        public uint ImageID { get; private set; }

        /// <summary>
        /// ビットマップの幅
        /// </summary>
        public int Width { get; private set; }

        /// <summary>
        /// ビットマップの高さ
        /// </summary>
        public int Height { get; private set; }

        /// <summary>
        /// 余白
        /// </summary>
        public int Margin { get; private set; }

        /// <summary>
        /// Bitmap Image Create 要求メッセージのインスタンスを作成します。
        /// </summary>
        public RMBitmapImage(MessageManager<Notice.NoticeMessage> response_manager,
                            uint image_id, int width, int height, int margin)
            : base(response_manager)
        {
            Request = RequestCode.BitmapImageCreate;

            ImageID = image_id;
            Width = width;
            Height = height;
            Margin = margin;
        }
    }
}
