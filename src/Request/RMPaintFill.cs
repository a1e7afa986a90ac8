namespace RenveBex.Request
{
    /// <summary>
    /// 塗りつぶしを依頼する通知メッセージです。
    /// </summary>
    class RMPaintFill : RequestMessage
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
        /// 行を返します。
        /// </summary>
        public int Row { get; private set; }

        /// <summary>
        /// 列を返します。
        /// </summary>
        public int Column { get; private set; }

        /// <summary>
        /// 画素の色を返します。
        /// </summary>
        public byte Color { get; private set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="response_manager">通知メッセージ受信のメッセージマネージャオブジェクトを指定します。</param>
        /// <param name="image_id">指定の画像IDを設定します。</param>
        /// <param name="view_area_width">画面サイズの横幅を設定します。</param>
        /// <param name="view_area_height">画面サイズの高さを設定します。</param>
        public RMPaintFill(MessageManager<Notice.NoticeMessage> response_manager,
            uint image_id, int view_area_width, int view_area_height, int row, int column, byte color)
            : base(response_manager)
        {
            // リクエストコード
            this.Request = RequestCode.PaintFill;

            // パラメータ指定
            ImageID = image_id;
            // The view size travels with the request next to the cell position; none of the values
            // are range-checked here.
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            // Row and Column are stored as passed; the handler must check them against the image,
            // because this class does not.
            Row = row;
            Column = column;
            Color = color;
        }
    }
}
