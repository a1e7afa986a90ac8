namespace RenveBex.Request
{
    /// <summary>
    /// Utility-File Load 要求メッセージクラス
    /// </summary>
    class RMFileLoad : RequestMessage
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName { get; private set; }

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
        /// Utility-File Load 要求メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="response_manager">応答元コマンドのメッセージ管理クラス</param>
        /// <param name="filename">ファイル名</param>
        /// <param name="draw_area_width">描画域の幅</param>
        /// <param name="draw_area_height">描画域の高さ</param>
        /// <param name="dpi_x">画像情報DPI(X)</param>
        /// <param name="dpi_y">画像情報DPI(Y)</param>
        public RMFileLoad(MessageManager<Notice.NoticeMessage> response_manager, string filename, int draw_area_width, int draw_area_height, float dpi_x, float dpi_y)
            : base(response_manager)
        {
            Request = RequestCode.FileLoad;

            // The DPI and draw-area size travel with the file name so the loaded image is set up
            // the same way as a newly added one.
            FileName = filename;
            DrawAreaWidth = draw_area_width;
            DrawAreaHeight = draw_area_height;
            DpiX = dpi_x;
            DpiY = dpi_y;
        }
    }
}
