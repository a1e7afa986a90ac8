namespace RenveBex.Request {
	using RenveBex.Notice;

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
