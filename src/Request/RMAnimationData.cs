/*
 * Request message asking for an animation image to be created. It carries the width, height and
 * margin set once at construction.
 */
namespace RenveBex.Request {
	/// <summary>
	/// アニメーション画像を作成する要求のメッセージ
	/// </summary>
	class RMAnimationData : RequestMessage {
		/// <summary>
		/// 画像の幅
		/// </summary>
		public int Width {
			get;
			private set;
		}

		/// <summary>
		/// 画像の高さ
		/// </summary>
		public int Height {
			get;
			private set;
		}

		/// <summary>
		/// 画像の余白
		/// </summary>
		public int Margin {
			get;
			private set;
		}

		/// <summary>
		/// Tags itself with AnimationDataCreate and passes the response manager to the base class.
		/// </summary>
		public RMAnimationData( MessageManager<RenveBex.Notice.NoticeMessage> response_manager, int width, int height, int margin ) : base( response_manager ) {
			Request = RequestCode.AnimationDataCreate;

			Width = width;
			Height = height;
			Margin = margin;
		}
	}
}
