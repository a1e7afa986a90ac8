namespace RenveBex.Notice
{
    /// <summary>
    /// 指定の画像IDの現在表示している画像を更新する依頼の通知メッセージです。
    /// </summary>
    class NMViewUpdate : NoticeMessage
    {
        /// <summary>
        /// 指定の画像IDを返します。
        /// </summary>
        public uint ImageID { get; private set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="image_id">指定の画像IDを設定します。</param>
        public NMViewUpdate(uint image_id) : base()
        {
            // 通知コード
            this.Notice = NoticeCode.ViewUpdate;

            // パラメータ指定
            ImageID = image_id;
        }
    }
}
