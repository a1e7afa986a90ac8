/*
 * Request with no payload that only sets RequestCode.PixelGuidHide; the line tool posts it when
 * the cursor leaves the grid or the wheel turns.
 */
namespace RenveBex.Request {
    using RenveBex.Notice;

    internal class RMPixelGuidHide : RequestMessage {

        /// <summary>
        /// ピクセルガイド非表示リクエストを生成します。
        /// </summary>
        public RMPixelGuidHide(MessageManager<NoticeMessage> response_manager)
            : base(response_manager) {
            Request = RequestCode.PixelGuidHide;
        }
    }
}
