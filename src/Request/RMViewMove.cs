namespace RenveBex.Request
{
    /// <summary>
    /// Inquire ViewMove 要求メッセージクラス
    /// </summary>
    class RMViewMove : RequestMessage
    {
        /// <summary>
        /// 画像ID
        /// </summary>
        public uint ImageID { get; private set; }
        /// <summary>
        /// 表示域の幅
        /// </summary>
        public int ViewAreaWidth { get; private set; }
        /// <summary>
        /// 表示域の高さ
        /// </summary>
        public int ViewAreaHeight { get; private set; }
        /// <summary>
        /// 絶対X座標
        /// </summary>
        public int X { get; private set; }
        /// <summary>
        /// 絶対Y座標
        /// </summary>
        public int Y { get; private set; }


        /// <summary>
        /// Inquire ViewMove 要求メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="response_manager">応答元コマンドのメッセージ管理クラス</param>
        /// <param name="image_id">表示域画像ID</param>
        /// <param name="view_area_width">表示域の幅</param>
        /// <param name="view_area_height">表示域の高さ</param>
        /// <param name="x">表示域絶対x座標</param>
        /// <param name="y">表示域絶対y座標</param>
        public RMViewMove(MessageManager<Notice.NoticeMessage> response_manager, uint image_id, int view_area_width, int view_area_height, int x, int y)
            : base(response_manager)
        {
            // The request code tells the receiver which kind of message this is.
            Request = RequestCode.ViewMove;

            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            // X and Y are the absolute position of the view area, sent together with the view size
            // for the image.
            X = x;
            Y = y;
        }
    }
}
