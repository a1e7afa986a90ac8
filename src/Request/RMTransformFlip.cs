namespace RenveBex.Request
{
    /// <summary>
    /// 指定の画像IDに対して鏡像反転を依頼する通知メッセージです。
    /// </summary>
    class RMTransformFlip : RequestMessage
    {
        /// <summary>
        /// 指定の画像IDを返します。
        /// </summary>
        public uint ImageID { get; private set; }
        /// <summary>
        /// 画面サイズの横幅を返します。
        /// </summary>
        public int ViewAreaWidth { get; private set; }
        /// <summary>
        /// 画面サイズの高さを返します。
        /// </summary>
        public int ViewAreaHeight { get; private set; }
        /// <summary>
        /// 反転方向を返します。
        /// </summary>
        public TransformDirection FlipDirection { get; private set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="response_manager">通知メッセージ受信のメッセージマネージャオブジェクトを指定します。</param>
        /// <param name="image_id">指定の画像IDを設定します。</param>
        /// <param name="view_area_width">画面サイズの横幅を設定します。</param>
        /// <param name="view_area_height">画面サイズの高さを設定します。</param>
        /// <param name="flip_direction">反転方向を設定します。</param>
        public RMTransformFlip(MessageManager<Notice.NoticeMessage> response_manager,
            uint image_id, int view_area_width, int view_area_height, TransformDirection flip_direction)
            : base(response_manager)
        {
            // リクエストコード
            this.Request = RequestCode.TransformFlip;

            // パラメータ指定
            ImageID = image_id;
            // Unlike a fill request, no row or column is carried. The handler gets only the image,
            // the current view size and the flip direction.
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            FlipDirection = flip_direction;
        }
    }
}
