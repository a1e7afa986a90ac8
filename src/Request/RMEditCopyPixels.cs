namespace RenveBex.Request
{
    /// <summary>
    /// Edit-Copy Pixels 要求メッセージクラス
    /// </summary>
    class RMEditCopyPixels : RequestMessage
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
        /// 開始行位置(行番号)
        /// </summary>
        public int Row { get; private set; }

        /// <summary>
        /// 開始列位置(列番号)
        /// </summary>
        public int Column { get; private set; }

        /// <summary>
        /// 行個数(行位置)
        /// </summary>
        public int RowCount { get; private set; }

        /// <summary>
        /// 列個数(列位置)
        /// </summary>
        public int ColumnCount { get; private set; }


        /// <summary>
        /// Edit-Copy Pixels 要求メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="response_manager">応答元コマンドのメッセージ管理クラス</param>
        /// <param name="image_id">表示域画像ID</param>
        /// <param name="view_area_width">表示域の幅</param>
        /// <param name="view_area_height">表示域の高さ</param>
        /// <param name="row">開始行位置(行番号)</param>
        /// <param name="column">開始列位置(列番号)</param>
        /// <param name="row_count">行個数(行位置)</param>
        /// <param name="column_count">列個数(列位置)</param>
        public RMEditCopyPixels(MessageManager<Notice.NoticeMessage> response_manager,
                            uint image_id,
                            int view_area_width, int view_area_height,
                            int row, int column,
                            int row_count, int column_count)
            : base(response_manager)
        {
            Request = RequestCode.EditCopy;

            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            Row = row;
            Column = column;
            RowCount = row_count;
            ColumnCount = column_count;
        }
    }
}
