namespace RenveBex.Notice
{
    /// <summary>
    /// 通知メッセージの親クラス
    /// </summary>
    class NoticeMessage
    {
        /// <summary>
        /// 通知コード取得用プロパティ
        /// </summary>
        public NoticeCode Notice { get; protected set; }
    }
}
