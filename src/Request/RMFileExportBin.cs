namespace RenveBex.Request
{
    /// <summary>
    /// バイナリファイルの書き出しを依頼する通知メッセージです。
    /// </summary>
    class RMFileExportBin : RequestMessage
    {
        /// <summary>
        /// 要求されるファイル名を返します。
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="response_manager">通知メッセージ受信のメッセージマネージャオブジェクトを指定します。</param>
        public RMFileExportBin(MessageManager<Notice.NoticeMessage> response_manager, string filename)
            : base(response_manager)
        {
            // リクエストコード
            this.Request = RequestCode.FileExportBin;

            // パラメータ指定
            FileName =  filename;
        }
    }
}
