namespace RenveBex.DataModel {
	/// <summary>
	/// データに与える識別IDを生成する管理クラス
	/// </summary>
	internal class KeyGenerator {
		// 識別ID無指定
		public const uint NONE = uint.MaxValue;
		// 最大値
		public const uint MAX_KEY = NONE - 1;
		// 最後に生成された識別ID
		public uint LastKey { get; private set; }

		// コンストラクタ
		public KeyGenerator() {
			// 値込みの初期化処理
			Clear();
		}

		// コンストラクタ
		// o source : 変更前のデータ
		public KeyGenerator(KeyGenerator source) {
			LastKey = source.LastKey;
		}

		// 初期化
		public void Clear() {
			// 値込みの初期化処理
			LastKey = NONE;
		}

		// 識別IDの生成
		// r : 識別ID
		public uint NewKey() {
			uint new_key = LastKey;
			// NONE as the last key means no key has been issued yet, so the first key is 0.
			if (new_key == NONE) {
				new_key = 0;
			}
			else if (new_key < MAX_KEY) {
				new_key++;
			}
			else {
				// 識別IDが最大の時は紐づけしないデータを表す「KeyGenerator.NONE」を返す
				new_key = NONE;
			}
			LastKey = new_key;
			return new_key;
		}
	}
}
