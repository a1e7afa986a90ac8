using RenveBex.Notice;

namespace RenveBex.Request
{
	/// <summary>
	/// RMRubberBandShow Request Message.
	/// </summary>
	internal class	RMRubberBandShow : RequestMessage
	{
		/// <summary>
		/// ラバーバンドの始点X座標(Get)
		/// </summary>
		public double BaseX { get; private set; }

		/// <summary>
		/// ラバーバンドの始点Y座標(Get)
		/// </summary>
		public double BaseY { get; private set; }

		/// <summary>
		/// ラバーバンドの終点X座標(Get)
		/// </summary>
		public double CurrentX { get; private set; }

		/// <summary>
		/// ラバーバンドの終点Y座標(Get)
		/// </summary>
		public double CurrentY { get; private set; }

		/// <summary>
		/// RMRubberBandShow Request Message Constructor.
		/// </summary>
		/// <param name="response_manager">NoticeMessage queue</param>
		public RMRubberBandShow(MessageManager<NoticeMessage> response_manager,
			double base_x, double base_y, double current_x, double current_y) : base(response_manager)
		{
			this.Request = RequestCode.RubberBandShow;

			this.BaseX = base_x;
			this.BaseY = base_y;
			this.CurrentX = current_x;
			this.CurrentY = current_y;
		}
	}
}
