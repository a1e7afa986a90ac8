namespace RenveBex.Request
{
    /// <summary>
    /// Utility－Data Saved 要求メッセージクラス
    /// </summary>

    class RMDataSaved : RequestMessage
    {
        /// <summary>
        /// Utility－Data Saved 要求メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="response_manager">応答元コマンドのメッセージ管理クラス</param>
        public RMDataSaved(MessageManager<Notice.NoticeMessage> response_manager)
            : base(response_manager)
        {
            // This request carries no data beyond its code.
            Request = RequestCode.DataSaved;
        }
    }
}
