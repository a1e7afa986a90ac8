using RenveBex.Notice;

namespace RenveBex.Request
{
	/// <summary>
	/// RMRubberBandHide Request Message.
	/// </summary>
	internal class	RMRubberBandHide	: RequestMessage
	{
		/// <summary>
		/// RMRubberBandHide Request Message Constructor.
		/// </summary>
		/// <param name="response_manager">NoticeMessage queue</param>
		public RMRubberBandHide(MessageManager<NoticeMessage> response_manager)
			: base(response_manager)
		{
			// Carries no payload; the request code alone asks for the rubber band to be hidden.
			this.Request = RequestCode.RubberBandHide;
		}
	}
}
