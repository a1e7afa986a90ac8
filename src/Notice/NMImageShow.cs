namespace RenveBex.Notice
{
    /// <summary>
    /// Notice that asks the receiver to show the image of ImageID.
    /// </summary>
    internal class NMImageShow : NoticeMessage
    {
        /// <summary>
        /// 指定の画像IDを返します。
        /// </summary>
        public uint ImageID { get; private set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="image_id">指定の画像IDを設定します。</param>
        public NMImageShow(uint image_id) : base()
        {
            // 通知コード
            this.Notice = NoticeCode.ImageShow;

            // パラメータ指定
            ImageID = image_id;
        }
    }
}
