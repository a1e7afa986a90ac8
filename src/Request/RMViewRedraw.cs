namespace RenveBex.Request
{
    /// <summary>
    /// 表示画像再描画依頼のリクエストメッセージクラス
    /// </summary>
    class RMViewRedraw : RequestMessage
    {
        /// <summary>
        /// 描画する画像のID
        /// </summary>
        public uint ImageID { get; private set; }
        /// <summary>
        /// 表示エリア横幅
        /// </summary>
        public int ViewAreaWidth { get; private set; }
        /// <summary>
        /// 表示エリア縦幅
        /// </summary>
        public int ViewAreaHeight { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="response_manager">レスポンスを返すスレッドのメッセージマネージャ。nullの場合依頼者へは結果を返さない。</param>
        /// <param name="image_id">描画する画像のID</param>
        /// <param name="view_area_width">表示エリア横幅</param>
        /// <param name="view_area_height">表示エリア縦幅</param>
        public RMViewRedraw(MessageManager<Notice.NoticeMessage> response_manager, uint image_id, int view_area_width, int view_area_height)
            : base(response_manager)
        {
            // Carries only the image ID and view area size; the handler decides how to draw.
            Request = RequestCode.ViewRedraw;
            ImageID = image_id;
            // Width and height are in the same units as the caller passes; they are stored without
            // checking.
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
        }
    }
}
