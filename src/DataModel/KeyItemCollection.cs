using System;
using System.Collections.Generic;

namespace RenveBex.DataModel {
	/// <summary>
	/// IDで管理するアイテムのコレクション
	/// </summary>
	class KeyItemCollection<T> where T : IKeyItem {
		/// <summary>
		/// Items keeps insertion order for index access and enumeration, and Hash indexes the same
		/// items by ID. Every change must update both so they stay in step.
		/// </summary>
		private List<T> Items {
			get;
			set;
		}

		private Dictionary<uint, T> Hash {
			get;
			set;
		}

		#region Property

		/// <summary>
		/// 指定したindexのアイテムを取得します
		/// </summary>
		public T this[int index] {
			get {
				return Items[index];
			}
		}

		/// <summary>
		/// 指定したIDのアイテムを取得します
		/// </summary>
		public T this[uint id] {
			get {
				//存在しないID指定の場合は例外とする
				return Hash[id];
			}
		}

		public int Count {
			get {
				return Items.Count;
			}
		}
		#endregion

		public KeyItemCollection() {
			Items = new List<T>();
			Hash = new Dictionary<uint, T>();
		}

		public KeyItemCollection( IEnumerable<T> collection ) {
			Items = new List<T>( collection );
			Hash = new Dictionary<uint, T>( Items.Count );

			foreach( T item in Items ) {
				Hash.Add( item.ID, item );
			}
		}

		public KeyItemCollection( KeyItemCollection<T> source ) {
			// The copy gets its own list and dictionary, so adding or removing in one collection
			// leaves the other unchanged.
			T[] array = source.ToArray();
			Items = new List<T>( array );
			Hash = new Dictionary<uint, T>( array.Length );

			foreach( T item in array ) {
				Hash.Add( item.ID, item );
			}
		}

		#region Function

		/// <summary>
		/// 全ての要素を削除します。
		/// </summary>
		public void Clear() {
			lock( _lock ) {
				Items.Clear();
				Hash.Clear();
			}
		}

		/// <summary>
		/// オブジェクトをリストに追加します
		/// </summary>
		public void Add( T item ) {
			lock( _lock ) {
				Items.Add( item );
				// IDs must be unique; Dictionary.Add throws ArgumentException on a duplicate.
				Hash.Add( item.ID, item );
			}
		}

		/// <summary>
		/// オブジェクトを複数個追加します
		/// </summary>
		public void AddRange( IEnumerable<T> collection ) {
			lock( _lock ) {
				Items.AddRange( collection );

				foreach( T item in collection ) {
					Hash.Add( item.ID, item );	//IDの重複チェック対策はあやしい
				}
			}
		}

		/// <summary>
		/// オブジェクトを削除します。
		/// </summary>
		public void Remove( uint id ) {
			lock( _lock ) {
				// this[id] throws KeyNotFoundException for an unknown ID before anything is
				// removed.
				Items.Remove( this[id] );
				Hash.Remove( id );
			}
		}

		/// <summary>
		/// オブジェクトを削除します。
		/// </summary>
		public void Remove( T item ) {
			lock( _lock ) {
				// An item that is not held is ignored. Like Contains, this matches by ID, so an
				// older copy of a held item removes the held one.
				T held;
				if( Hash.TryGetValue( item.ID, out held ) ) {
					Items.Remove( held );
					Hash.Remove( item.ID );
				}
			}
		}

		/// <summary>
		/// 指定した要素が含まれているかを確認します。
		/// </summary>
		public bool Contains( uint id ) {
			return Hash.ContainsKey( id );
		}

		/// <summary>
		/// 指定した要素が含まれているかを確認します。
		/// </summary>
		public bool Contains( T item ) {
			// Membership is matched by ID only, not by instance.
			return Hash.ContainsKey( item.ID );
		}

		/// <summary>
		/// リストの指定した範囲をコピーした新しいリストを返します。
		/// </summary>
		public List<T> GetRange( int index, int count ) {
			return Items.GetRange( index, count );
		}

		/// <summary>
		/// 列挙子を取得します。
		/// </summary>
		public IEnumerator<T> GetEnumerator() {
			// This iterates the live list, so adding or removing items during enumeration makes
			// List throw InvalidOperationException.
			foreach( T item in Items ) {
				yield return item;
			}
		}

		/// <summary>
		/// シーケンスの値を含む配列を返します。
		/// </summary>
		public T[] ToArray() {
			return Items.ToArray();
		}
		#endregion

		/// <summary>
		/// スレッドセーフにするためのオブジェクト
		/// </summary>
		private object _lock = new object();
	}
}
