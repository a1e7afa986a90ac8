namespace RenveBex.Request {
	using RenveBex.Notice;

	/// <summary>
	/// 画像の順番変更要求メッセージクラス
	/// </summary>
	internal class RMImageSequence : RequestMessage {
		// 配列の順番
		public uint[] Sequence { get; private set; }

		// コンストラクタ
		// o response_manager：応答処理メッセージ管理クラス
		// o sequence        ：順番配列
		public RMImageSequence(MessageManager<NoticeMessage> response_manager, uint[] sequence) : base(response_manager) {
			// Sequence is stored as given, without a copy.
			Request = RequestCode.ImageSequence;
			Sequence = sequence;
		}
	}
}
