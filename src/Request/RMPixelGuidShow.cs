using RenveBex.DataModel;
using RenveBex.Notice;

namespace RenveBex.Request
{
	/// <summary>
	/// RMPixelGuidShow Request Message.
	/// </summary>
	internal class RMPixelGuidShow : RequestMessage
	{
		/// <summary>
		/// 対象ビットマップのイメージ識別ID(Get)
		/// </summary>
		public uint ImageID { get; private set; }

		/// <summary>
		/// 開始行インデックス(Get)
		/// </summary>
		public int BeginRow { get; private set; }

		/// <summary>
		/// 開始列インデックス(Get)
		/// </summary>
		public int BeginColumn { get; private set; }

		/// <summary>
		/// 終了行インデックス(Get)
		/// </summary>
		public int EndRow { get; private set; }

		/// <summary>
		/// 終了列インデックス(Get)
		/// </summary>
		public int EndColumn { get; private set; }

		/// <summary>
		/// RMPixelGuidShow Request Message Constructor.
		/// </summary>
		/// <param name="response_manager">NoticeMessage queue</param>
		public RMPixelGuidShow(MessageManager<NoticeMessage> response_manager,
			uint image_id, int begin_row, int begin_column, int end_row, int end_column) : base(response_manager)
		{
			// OpFill sends the same cell as begin and end to outline a single pixel.
			this.Request = RequestCode.PixelGuidShow;

			this.ImageID = image_id;

			// Rows and columns are stored as given, with no ordering or range check here.
			this.BeginRow = begin_row;
			this.BeginColumn = begin_column;

			this.EndRow = end_row;
			this.EndColumn = end_column;
		}
	}
}
