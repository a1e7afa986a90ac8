using RenveBex.Notice;

namespace RenveBex.Request
{
	/// <summary>
	/// RMDataDecide Request Message.
	/// </summary>
	internal class RMDataDecide : RequestMessage
	{
		/// <summary>
		/// 対象ビットマップのイメージ識別ID(Get)
		/// </summary>
		public uint ImageID { get; private set; }

		/// <summary>
		/// RMDataDecide Request Message Constructor.
		/// </summary>
		/// <param name="response_manager">NoticeMessage queue</param>
		/// <param name="image_id">対象ビットマップのイメージ識別ID</param>
		public RMDataDecide(MessageManager<NoticeMessage> response_manager, uint image_id)
			: base(response_manager)
		{
			this.Request = RequestCode.DataDecide;

			this.ImageID = image_id;
		}
	}
}
