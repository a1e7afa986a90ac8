namespace RenveBex.Request
{
    /// <summary>
    /// 表示座標更新依頼のリクエストメッセージクラス
    /// </summary>
    class RMViewPosition : RequestMessage
    {
        /// <summary>
        /// 更新する画像のID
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
        /// 更新する座標
        /// </summary>
        public ViewPosition Position { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="response_manager">レスポンスを返すスレッドのメッセージマネージャ。nullの場合依頼者へは結果を返さない。</param>
        /// <param name="image_id">描画する画像のID</param>
        /// <param name="view_area_width">表示エリア横幅</param>
        /// <param name="view_area_height">表示エリア縦幅</param>
        /// <param name="position">更新する座標</param>
        public RMViewPosition(MessageManager<Notice.NoticeMessage> response_manager, uint image_id, int view_area_width, int view_area_height, ViewPosition position)
            : base(response_manager)
        {
            // This request uses the ViewSide code, not a code named after position, so handlers
            // must match on ViewSide.
            Request = RequestCode.ViewSide;
            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            // The position object is stored by reference, so changes made to it after sending are
            // seen by the handler.
            Position = position;
        }
    }
}
