namespace RenveBex.Notice
{
    /// <summary>
    /// Utility-Image Add 通知メッセージクラス
    /// </summary>
    class NMImageAdd : NoticeMessage
    {
        /// <summary>
        /// 画像情報
        /// </summary>
        public ImageDataInfo[] ImageInfo { get; private set; }


        /// <summary>
        /// Utility-Image Add 通知メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="image_info">画像情報</param>
        public NMImageAdd(ImageDataInfo[] image_info)
        {
            // One notice can carry several images, one array entry for each.
            Notice = NoticeCode.ImageAdd;

            ImageInfo = image_info;
        }
    }
}
