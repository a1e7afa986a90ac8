/*
 * Request to paint one pixel. It sets RequestCode.PaintDot and carries the target image ID, the
 * view area width and height, the pixel's row and column, and a one-byte colour value. All fields
 * are fixed in the constructor and can only be read afterwards.
 */
namespace RenveBex.Request {
    using RenveBex.Notice;

    internal class RMPaintDot : RequestMessage {

        /// <summary>
        /// 画像イメージ ID を取得します。
        /// </summary>
        public uint ImageID { get; private set; }
        /// <summary>
        /// ビュー表示領域の幅を取得します。
        /// </summary>
        public int ViewAreaWidth { get; private set; }
        /// <summary>
        /// ビュー表示領域の高さを取得します。
        /// </summary>
        public int ViewAreaHeight { get; private set; }
        /// <summary>
        /// 行位置を取得します。
        /// </summary>
        public int Row { get; private set; }
        /// <summary>
        /// 列位置を取得します。
        /// </summary>
        public int Column { get; private set; }
        /// <summary>
        /// 色を取得します。
        /// </summary>
        public byte Color { get; private set; }

        /// <summary>
        /// 点描画リクエストを生成します。
        /// </summary>
        public RMPaintDot(MessageManager<NoticeMessage> response_manager, uint image_id, int view_area_width, int view_area_height, int row, int column, byte color)
            : base(response_manager) {
            Request = RequestCode.PaintDot;
            this.ImageID = image_id;
            this.ViewAreaWidth = view_area_width;
            this.ViewAreaHeight = view_area_height;
            this.Row = row;
            this.Column = column;
            // The colour is a single byte, the same type as the palette index the line tool passes
            // in its paint requests.
            this.Color = color;
        }
    }
}
