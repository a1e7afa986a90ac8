/*
 * Request tagged RequestCode.ViewFit that carries an image ID and the width and height of the view
 * area, all set once in the constructor and read-only afterwards. The response manager is handed
 * to the base message unchanged.
 */
namespace RenveBex.Request {
    using RenveBex.Notice;

    internal class RMViewFit : RequestMessage {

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
        /// フィットリクエストを生成します。
        /// </summary>
        public RMViewFit(MessageManager<NoticeMessage> response_manager, uint image_id, int view_area_width, int view_area_height)
            : base(response_manager) {
            Request = RequestCode.ViewFit;
            this.ImageID = image_id;
            this.ViewAreaWidth = view_area_width;
            this.ViewAreaHeight = view_area_height;
        }
    }
}
