using RenveBex.Notice;

namespace RenveBex.Request
{
	/// <summary>
	/// RMImageRemove Request Message.
	/// </summary>
	internal class	RMImageRemove : RequestMessage
	{
		/// <summary>
		/// 対象ビットマップのイメージ識別ID(Get)
		/// </summary>
		public uint ImageID { get; private set; }

		/// <summary>
		/// RMImageRemove Request Message Constructor.
		/// </summary>
		/// <param name="response_manager">NoticeMessage queue</param>
		public RMImageRemove(MessageManager<NoticeMessage> response_manager, uint image_id) : base(response_manager)
		{
			// The id is stored as given; nothing here checks that the image exists.
			this.Request = RequestCode.ImageRemove;

			this.ImageID = image_id;
		}
	}
}
