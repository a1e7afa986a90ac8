/*
 * Data-reject request for a single image: it sets RequestCode.DataReject and carries only the
 * image ID, with the response manager passed through to the base message.
 */
namespace RenveBex.Request {
    using RenveBex.Notice;

    internal class RMDataReject : RequestMessage {

        /// <summary>
        /// 画像イメージ ID を取得します。
        /// </summary>
        public uint ImageID { get; private set; }

        /// <summary>
        /// データ差戻しリクエストを生成します。
        /// </summary>
        public RMDataReject(MessageManager<NoticeMessage> response_manager, uint image_id)
            : base(response_manager) {
            Request = RequestCode.DataReject;
            this.ImageID = image_id;
        }
    }
}
