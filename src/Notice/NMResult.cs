using System.Collections.Generic;

namespace RenveBex.Notice
{
	/// <summary>
	/// NMResult Notice Message.
	/// </summary>
	internal class NMResult : NoticeMessage
	{
		/// <summary>
		/// 要求コード(Get)
		/// </summary>
		public RequestCode Request { get; private set; }

		/// <summary>
		/// 応答コード(Get)
		/// </summary>
		public ResultCode Result { get; private set; }

		/// <summary>
		/// 結果説明文(Get)
		/// </summary>
		public Stack<string> Descriptions { get; private set; }


		/// <summary>
		/// NMResult Notice Message Constructor.
		/// </summary>
		public NMResult(RequestCode request_code, ResultCode result, IEnumerable<string> descriptions)
		{
			this.Notice = NoticeCode.Result;

			this.Request = request_code;
			this.Result = result;
			// Stack copies the sequence in order, so Pop returns the last description first. A
			// null sequence throws ArgumentNullException.
			this.Descriptions = new Stack<string>(descriptions);
		}
	}
}
