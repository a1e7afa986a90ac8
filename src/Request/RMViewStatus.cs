namespace RenveBex.Request
{
    /// <summary>
    /// View-Status 要求メッセージクラス
    /// </summary>
    class RMViewStatus : RequestMessage
    {
        /// <summary>
        /// View-Status 要求メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="response_manager">応答元コマンドのメッセージ管理クラス</param>
        public RMViewStatus(MessageManager<Notice.NoticeMessage> response_manager)
            : base(response_manager)
        {
            Request = RequestCode.ViewStatus;
        }
    }
}
