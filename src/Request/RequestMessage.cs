using RenveBex.Notice;

namespace RenveBex.Request
{
    /// <summary>
    /// 要求メッセージの親クラス
    /// </summary>
    class RequestMessage
    {
        /// <summary>
        /// 返信用メッセージマネージャ取得用プロパティ
        /// </summary>
        public MessageManager<NoticeMessage> ResponseManager { get; private set; }
        /// <summary>
        /// 要求コード取得用プロパティ
        /// </summary>
        public RequestCode Request { get; protected set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="response_manager">返信用メッセージマネージャ</param>
        public RequestMessage(MessageManager< NoticeMessage> response_manager)
        {
            // The manager is held so the data layer can post its notices back to whoever sent this
            // request; it is set once and never changed afterwards.
            ResponseManager = response_manager;
        }
    }
}
