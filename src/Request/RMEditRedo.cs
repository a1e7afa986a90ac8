using RenveBex.Notice;

namespace RenveBex.Request
{
	/// <summary>
	/// RMEditRedo Request Message.
	/// </summary>
	internal class	RMEditRedo	: RequestMessage
	{
		/// <summary>
		/// 対象ビットマップのイメージ識別ID(Get)
		/// </summary>
		public uint ImageID { get; private set; }

		/// <summary>
		/// 実効ビューエリアの幅(Get)
		/// </summary>
		public int ViewAreaWidth { get; private set; }

		/// <summary>
		/// 実効ビューエリアの高さ(Get)
		/// </summary>
		public int ViewAreaHeight { get; private set; }

		/// <summary>
		/// RMEditRedo Request Message Constructor.
		/// </summary>
		/// <param name="response_manager">NoticeMessage queue</param>
		public RMEditRedo(MessageManager<NoticeMessage> response_manager,
			uint image_id, int view_area_width, int view_area_height) : base(response_manager)
		{
			// Carries the current view area size along with the image id. Both values are stored
			// unchecked.
			this.Request = RequestCode.EditRedo;

			this.ImageID = image_id;
			this.ViewAreaWidth = view_area_width;
			this.ViewAreaHeight = view_area_height;
		}
	}
}
