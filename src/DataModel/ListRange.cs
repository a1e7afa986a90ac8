namespace RenveBex.DataModel
{
	/// <summary>
	/// リスト アイテム・インデックスの範囲を保持する
	/// </summary>
	internal class ListRange
	{
		/// <summary>
		/// 開始インデックス値(Get/Set)
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// アイテム数(Get/Set)
		/// </summary>
		public int Count { get; set; }

		#region コンストラクタ

		/// <summary>
		/// An empty range, with index zero and count zero.
		/// </summary>
		public ListRange()
		{
			Index = 0;
			Count = 0;
		}


		/// <summary>
		/// Count is the number of items starting at Index, not an end index.
		/// </summary>
		public ListRange(int index, int count)
		{
			Index = index;
			Count = count;
		}

		#endregion
	}
}
