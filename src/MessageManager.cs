using System.Collections.Generic;

namespace RenveBex {
	/// <summary>
	/// メッセージのキュー
	/// </summary>
	class MessageManager<T> {
		/// <summary>
		/// メッセージの数
		/// </summary>
		public int Count {
			get {
				return _queue.Count;
			}
		}

		/// <summary>
		/// プログレスバーの値
		/// </summary>
		public int ProgressValue {
			get {
				return _progress_value;
			}
		}

		/// <summary>
		/// プログレスバーの最大値
		/// </summary>
		public int ProgressCount {
			get {
				return _progress_count;
			}
		}

		/// <summary>
		/// プログレスバーの値
		/// </summary>
		private int _progress_value = 0;

		/// <summary>
		/// プログレスバーの最大値
		/// </summary>
		private int _progress_count = 0;

		/// <summary>
		/// メッセージを格納するキュー
		/// </summary>
		private Queue<T> _queue = new Queue<T>();

		/// <summary>
		/// メッセージを全て削除し、進捗状況もリセットします。
		/// </summary>
		public void Clear() {
			lock( _queue ) {
				_queue.Clear();

				_progress_value = 0;
				_progress_count = 0;
			}
		}

		/// <summary>
		/// 進捗状況をリセットします。
		/// </summary>
		public void InitializeProgress() {
			lock( _queue ) {
				_progress_value = 0;

				// The maximum restarts at the number of messages still queued, so the bar runs
				// from 0 to what is pending. Later Post calls raise it further.
				_progress_count = Count;
			}
		}

		/// <summary>
		/// メッセージを挿入します。
		/// </summary>
		/// <param name="message"></param>
		public void Post( T message ) {
			lock( _queue ) {
				_queue.Enqueue( message );

				// Both counters stop at int.MaxValue instead of wrapping to a negative value.
				if( _progress_count < int.MaxValue ) {
					_progress_count++;
				}
			}
		}

		/// <summary>
		/// 先頭のメッセージを取り出します。
		/// </summary>
		/// <returns></returns>
		public T GetMessage() {
			// When the queue is empty this returns default(T), which is null for reference types,
			// and progress does not advance.
			T message = default( T );

			lock( _queue ) {
				if( _queue.Count > 0 ) {
					message = _queue.Dequeue();

					if( _progress_value < int.MaxValue ) {
						_progress_value++;
					}
				}
			}

			return message;
		}

		/// <summary>
		/// 全てのメッセージを取り出します。
		/// </summary>
		/// <returns></returns>
		public T[] GetAllMessage() {
			// Returns null, not an empty array, when nothing is queued.
			T[] message = null;

			lock( _queue ) {
				if( _queue.Count > 0 ) {
					message = new T[_queue.Count];

					for( int i = 0 ; i < message.Length ; i++ ) {
						message[i] = _queue.Dequeue();

						if( _progress_value < int.MaxValue ) {
							_progress_value++;
						}
					}
				}
			}

			return message;
		}
	}
}
