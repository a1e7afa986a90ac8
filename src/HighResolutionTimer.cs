using System;
using System.Runtime.InteropServices;

namespace RenveBex
{
	/// <summary>
	/// 高分解能タイマーのラッパー クラス
	/// </summary>
	internal class HighResolutionTimer
	{
		/// <summary>
		/// 時間単位 [ms]
		/// </summary>
		private const double TIME_UNIT = 1000.0;

		#region 外部定義関数

		/// <summary>
		/// 算出の根拠となるタイマー値を取得する
		/// </summary>
		/// <param name="lpPerformanceCount">カウンター値</param>
		/// <returns>戻り値 0=失敗, 0以外=成功</returns>
		[DllImport("kernel32.dll")]
		private extern static Int16 QueryPerformanceCounter(ref Int64 lpPerformanceCount);

		/// <summary>
		/// タイマーの単位時間（カウント数/秒）を取得する
		/// </summary>
		/// <param name="lpFrequency">単位時間</param>
		/// <returns>戻り値 0=失敗, 0以外=成功</returns>
		[DllImport("kernel32.dll")]
		private extern static Int16 QueryPerformanceFrequency(ref Int64 lpFrequency);

		#endregion


		#region プロパティ

		/// <summary>
		/// 搭載フラグ(搭載:true, 非搭載:false)
		/// </summary>
		public bool IsEquipped { get; private set; }

		/// <summary>
		/// 計測時間 [ms]
		/// </summary>
		public double Time { get; private set; }

		#endregion

		#region フィールド

		/// <summary>
		/// 単位時間
		/// </summary>
		private Int64 _frequency;

		/// <summary>
		/// 計測開始カウンター値
		/// </summary>
		private Int64 _start_count;

		#endregion

		#region コンストラクタ

		public HighResolutionTimer()
		{
			_frequency = 0;
			// A zero return means there is no high-resolution counter, and the fallback frequency
			// is used instead.
			IsEquipped = (QueryPerformanceFrequency(ref _frequency) != 0);
			if (IsEquipped == false)
			{
				// DateTime ticks are 100 ns each, so a rate of 10,000,000 per second keeps the
				// millisecond formula unchanged.
				_frequency = 10 * 1000 * 1000;
			}

			Time = 0;
			// Constructing the timer starts it, so LapsedTime works without an explicit Start.
			Start();
		}

		#endregion

		#region パブリック メソッド

		/// <summary>
		/// 計測開始処理
		/// </summary>
		public void Start()
		{
			if (IsEquipped == true)
			{
				_start_count = 0;
				QueryPerformanceCounter(ref _start_count);
			}
			else
			{
				_start_count = DateTime.Now.Ticks;
			}
		}

		/// <summary>
		/// 計測終了処理
		/// </summary>
		public void Stop()
		{
			// Time keeps the last Stop result. The start count is not reset, so later calls still
			// measure from Start.
			Time = LapsedTime();
		}

		/// <summary>
		/// 計測開始後の経過時間をms単位で算出する
		/// </summary>
		/// <returns>経過時間 [ms]</returns>
		public double LapsedTime()
		{
			Int64 now = 0;

			if (IsEquipped == true)
			{
				QueryPerformanceCounter(ref now);
			}
			else
			{
				now = DateTime.Now.Ticks;
			}

			// For example, 3,500,000 counts at 10,000,000 per second is 0.35 s, which returns 350
			// ms.
			double	ret = ((double)( now - _start_count ) / (double)_frequency) * TIME_UNIT;
			return	ret;
		}

		/// <summary>
		/// 現在時間値を算出する
		/// </summary>
		/// <returns>現在時間値 [ms]</returns>
		public double ElapsedTime()
		{
			Int64 now = 0;

			if (IsEquipped == true)
			{
				QueryPerformanceCounter(ref now);
			}
			else
			{
				now = DateTime.Now.Ticks;
			}
			
			// Converts the raw counter rather than a difference, so the zero point depends on
			// which source is in use.
			double ret = ((double)now / (double)_frequency) * TIME_UNIT;
			return	ret;
		}

		#endregion
	}
}
