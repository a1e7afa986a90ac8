namespace RenveBex.Request
{
    /// <summary>
    /// Painting Device - Inquire - Color(Main) 要求メッセージクラス
    /// </summary>
    class RMColorMain : RequestMessage
    {
        /// <summary>
        /// カラーインデックス
        /// </summary>
        public byte ColorIndex { get; private set; }


        /// <summary>
        /// Painting Device - Inquire - Color(Main) 要求メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="response_manager">応答元コマンドのメッセージ管理クラス</param>
        /// <param name="color_index">カラーインデックス</param>
        public RMColorMain(MessageManager<Notice.NoticeMessage> response_manager, byte color_index)
            : base(response_manager)
        {
            // The index is a position in the palette, not a colour value.
            Request = RequestCode.ColorMain;

            ColorIndex = color_index;
        }
    }
}
