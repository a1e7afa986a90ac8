/*
 * Keeps a list of binary items together with a running total of their Size values. Size gives the
 * serialized length without walking the list, and ToByteArray joins each item's bytes in insertion
 * order.
 */
using System.Collections.Generic;

namespace RenveBex.FileInterface
{
	internal class FICollection<T>
		where T : IBinaryData
	{
		private int _size;
		private List<T> _items;

		public T this[int index]
		{
			get { return _items[index]; }
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public int Size
		{
			get { return _size; }
		}

		public FICollection()
		{
			_items = new List<T>();
		}

		public void Clear()
		{
			_items.Clear();
			_size = 0;
		}

		public void Add(T item)
		{
			_items.Add(item);
			// Add, Remove, RemoveAt and Clear each adjust the total in step with the list.
			_size += item.Size;
		}

		public void Remove(T item)
		{
			if (_items.Remove(item))
			{
				// Subtracts only when the item was actually found and removed.
				_size -= item.Size;
			}
		}

		public void RemoveAt(int index)
		{
			// Reads the size before removal, while the index still points at this item.
			_size -= _items[index].Size;
			_items.RemoveAt(index);
		}

		public IEnumerator<T> GetEnumerator()
		{
			foreach (T item in _items)
			{
				yield return item;
			}
		}

		public byte[] ToByteArray()
		{
			List<byte> byte_array = new List<byte>();

			foreach (T item in _items)
			{
				byte_array.AddRange(item.ToByteArray());
			}

			return byte_array.ToArray();
		}
	}
}
