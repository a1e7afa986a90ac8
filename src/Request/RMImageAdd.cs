namespace RenveBex.Request
{
    /// <summary>
    /// Utility-Inquire-Image Add 要求メッセージクラス
    /// </summary>
    class RMImageAdd : RequestMessage
    {
        /// <summary>
        /// 描画域の幅
        /// </summary>
        public int DrawAreaWidth { get; private set; }
        /// <summary>
        /// 描画域の高さ
        /// </summary>
        public int DrawAreaHeight { get; private set; }
        /// <summary>
        /// 画像情報DPI(X)
        /// </summary>
        public float DpiX { get; private set; }
        /// <summary>
        /// 画像情報DPI(Y)
        /// </summary>
        public float DpiY { get; private set; }


        /// <summary>
        /// Utility-Inquire-Image Add 要求メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="response_manager">応答元コマンドのメッセージ管理クラス</param>
        /// <param name="draw_area_width">描画域の幅</param>
        /// <param name="draw_area_height">描画域の高さ</param>
        /// <param name="dpi_x">画像情報DPI(X)</param>
        /// <param name="dpi_y">画像情報DPI(Y)</param>
        public RMImageAdd(MessageManager<Notice.NoticeMessage> response_manager, int draw_area_width, int draw_area_height, float dpi_x, float dpi_y)
            : base(response_manager)
        {
            // The request code tells the receiver to add a new image.
            Request = RequestCode.ImageAdd;

            DrawAreaWidth = draw_area_width;
            DrawAreaHeight = draw_area_height;
            // The DPI values are sent with the draw-area size so the new image gets its resolution
            // information.
            DpiX = dpi_x;
            DpiY = dpi_y;
        }
    }
}
