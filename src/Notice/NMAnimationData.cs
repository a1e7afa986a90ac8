/*
 * Notice message of type AnimationDataCreate carrying animation images with their duplicate
 * counts; both arrays are stored as passed.
 */
namespace RenveBex.Notice {
	using System.Drawing;

	/// <summary>
	/// アニメーションデータ生成通知メッセージクラス
	/// </summary>
	internal class NMAnimationData : NoticeMessage {
		// 画像配列
		public Image[] Images { get; private set; }
		// 重複回数
		public int[] DuplicateCount { get; private set; }

		// コンストラクタ
		public NMAnimationData(Image[] images, int[] duplicate_count) {
			Notice = NoticeCode.AnimationDataCreate;
			Images = images;
			DuplicateCount = duplicate_count;
		}
	}
}
