namespace RenveBex.DataModel {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using RenveBex.DrawSystem;
	using RenveBex.Notice;

	/// <summary>
	/// 識別IDを持つモノを管理するクラス
	/// </summary>
	/// <typeparam name="T"> 管理するデータ型 </typeparam>
	internal class ItemManager<T> : HistoryItem where T : IKeyItem {
		// 項目リスト
		private KeyItemCollection<T> Items { get; set; }
		// 識別ID管理
		private KeyGenerator Generator { get; set; }

		// インデクサー
		// o index : indexで指定した位置の項目を取得する
		// o id    : idで指定した項目を取得する
		public T this[int index] { get { return Items[index]; } }
		/// <summary>
		/// The uint indexer looks up by id, the int indexer by position; passing the wrong integer
		/// type picks the other lookup.
		/// </summary>
		public T this[uint id]   { get { return Items[id];    } }

		// プロパティ
		// 項目数
		public   int    Count           { get { return Items.Count;      } }
		// 最終IDキー値
		public   uint   LastKey         { get { return Generator.LastKey;} }
		// 初期化直後の状態か判定
		public	bool	IsUpdated		{ get; private set; }

		// 排他処理用のロック空変数
		private object _lock = new object();

		// コンストラクタ
		// o history_data_type : 変更履歴データタグ
		public ItemManager(HistoryDataCode history_data_type) {
			HistoryDataType = history_data_type;
			Items = new KeyItemCollection<T>();
			Generator = new KeyGenerator();
			// A new manager starts with IsUpdated false; importers treat that as the initial state
			// and save a history copy before changing it.
			ResetUpdate();		// IsUpdatedリセット
		}

		// コンストラクタ
		// o source : 変更前のデータ
		public ItemManager(ItemManager<T> source) {
			HistoryDataType = source.HistoryDataType;
			ParentID = source.ParentID;
			ID = source.ID;
			// 項目リスト
			Items = new KeyItemCollection<T>(source.Items);
			// 識別ID管理
			Generator = new KeyGenerator(source.Generator);
			// A copy starts with IsUpdated false, because it records a state for history rather
			// than a change.
			ResetUpdate();		// IsUpdatedリセット
		}

		// IsUpdatedリセット
		public void ResetUpdate() {
			IsUpdated = false;
		}

		// 初期化
		public void Initialize() {
			// 項目リストクリア
			Items.Clear();
			// 識別ID管理初期化
			Generator.Clear();
		}

		// クリア
		public void Clear() {
			// 項目リストクリア
			Items.Clear();
			IsUpdated = true;
		}

		// 項目の追加
		// o add : 追加するデータ
		// r : 追加されたデータの識別ID
		public uint Add(T item) {
			lock (_lock) {
				// IDキーを作る
				uint new_id = Generator.NewKey();
				item.ID = new_id;
				// 指定された項目の追加
				Items.Add(item);
				IsUpdated = true;
				// 与えたID値を戻り値とする
				return new_id;
			}
		}

		// 項目の一括追加
		// o collection : 追加する項目のコレクション
		public void AddRange(IEnumerable<T> collection) {
			lock (_lock) {
				// Ids are assigned in enumeration order before the items are added; the collection
				// is enumerated once, into a list, so a lazily built one keeps its ids.
				List<T> items = new List<T>(collection);
				foreach (T item in items) {
					// IDキーを作る
					item.ID = Generator.NewKey();
				}
				// 指定された項目の追加
				Items.AddRange(items);
				IsUpdated = true;
			}
		}

		// 項目の修正
		// o object : 修正するデータ
		public void Modify(T item) {
			lock (_lock) {
				// 指定されたIDの項目を一度削除し、新しい物に置き換える
				Items.Remove(item.ID);
				Items.Add(item);
				IsUpdated = true;
			}
		}

		// 項目の削除
		// o object : 削除するデータ
		public void Remove(T item) {
			// Remove and the read methods do not take the lock used by Add, AddRange and Modify.
			Items.Remove(item);
			IsUpdated = true;
		}

		// 項目の存在判定
		// o id : 項目ID
		// r    : 存在の有無
		public bool Contains(uint id) {
			return Items.Contains(id);
		}

		// 項目の存在判定
		// o item : 指定のデータ
		// r      : 存在の有無
		public bool Contains(T item) {
			return Items.Contains(item);
		}

		// 指定された開始位置以降の列を指定された項目数分作成し、取得
		// o index             : 開始位置
		// o count             : 項目数
		// r                   : 項目リスト
		public List<T> GetRange(int index, int count) {
			return Items.GetRange(index, count);
		}

		// 反復処理用の列挙子生成
		// r   : 列挙子
		public IEnumerator<T> GetEnumerator() {
			foreach (T item in Items) {
				yield return item;
			}
		}

		// 配列の作成
		// r : 項目配列
		public T[] ToArray() {
			return Items.ToArray();
		}
	}
}
