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

	/// <summary>
	/// バイナリファイルからの読み込み要求メッセージクラス
	/// </summary>
	internal class RMFileImportBin : RequestMessage {
		// ファイル名
		public string FileName { get; private set; }
		// 描画エリア：横
		public int DrawAreaWidth  { get; private set; }
		// 描画エリア：高
		public int DrawAreaHeight { get; private set; }
		// DPI：横
		public float DpiX { get; private set; }
		// DPI：縦
		public float DpiY { get; private set; }

		// コンストラクタ
		// o response_manager : 応答処理メッセージ管理クラス
		// o filename    : ファイル名
		// o draw_area_width   : 描画エリアの幅
		// o draw_area_height  : 描画エリアの高さ
		// o dpi_x       ： DPI(X)
		// o dpi_y       ： DPI(Y)
		public RMFileImportBin(MessageManager<NoticeMessage> response_manager, string filename, int draw_area_width, int draw_area_height, float dpi_x, float dpi_y) : base(response_manager) {
			// All inputs are kept as given for the handler that performs the binary import.
			Request = RequestCode.FileImportBin;
			FileName = filename;
			DrawAreaWidth = draw_area_width;
			DrawAreaHeight = draw_area_height;
			DpiX = dpi_x;
			DpiY = dpi_y;
		}
	}
}
