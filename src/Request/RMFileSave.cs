using RenveBex.Notice;

namespace RenveBex.Request
{
	/// <summary>
	/// RMFileSave Request Message.
	/// </summary>
	internal class	RMFileSave	: RequestMessage
	{
		/// <summary>
		/// ファイル名(Get)
		/// </summary>
		public string FileName	{ get; private set; }

		/// <summary>
		/// 対象ビットマップのイメージ識別ID(Get)
		/// </summary>
		public uint ImageID { get; private set; }

		/// <summary>
		/// RMFileSave Request Message Constructor.
		/// </summary>
		/// <param name="response_manager">NoticeMessage queue</param>
		/// <param name="filename">保存ファイル名</param>
		/// <param name="image_id">対象ビットマップのイメージ識別ID</param>
		public RMFileSave(MessageManager<NoticeMessage> response_manager, string filename, uint image_id)
			: base(response_manager)
		{
			this.Request = RequestCode.FileSave;

			this.FileName = filename;

			this.ImageID = image_id;
		}
	}
}
