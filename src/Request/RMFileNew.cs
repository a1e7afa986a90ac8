using RenveBex.Notice;

namespace RenveBex.Request
{
	/// <summary>
	/// RMFileNew Request Message.
	/// </summary>
	internal class	RMFileNew : RequestMessage
	{
		/// <summary>
		/// ビットマップ描画エリアの幅(Get)
		/// </summary>
		public int DrawAreaWidth { get; private set; }

		/// <summary>
		/// ビットマップ描画エリアの高さ(Get)
		/// </summary>
		public int DrawAreaHeight { get; private set; }

		/// <summary>
		/// X軸方向の水平解像度（dpi）(Get)
		/// </summary>
		public float DpiX { get; private set; }

		/// <summary>
		/// Y軸方向の垂直解像度（dpi）(Get)
		/// </summary>
		public float DpiY { get; private set; }

		/// <summary>
		/// RMFileNew Request Message Constructor.
		/// </summary>
		/// <param name="response_manager">NoticeMessage queue</param>
		/// <param name="draw_area_width">ビットマップ描画エリアの幅</param>
		/// <param name="draw_area_height">ビットマップ描画エリアの高さ</param>
		/// <param name="dpi_x">X軸方向の水平解像度</param>
		/// <param name="dpi_y">Y軸方向の垂直解像度</param>
		public RMFileNew(MessageManager<NoticeMessage> response_manager,
			int draw_area_width, int draw_area_height, float dpi_x, float dpi_y) : base(response_manager)
		{
			this.Request = RequestCode.FileNew;

			this.DrawAreaWidth = draw_area_width;
			this.DrawAreaHeight = draw_area_height;

			this.DpiX = dpi_x;
			this.DpiY = dpi_y;
		}
	}
}
