using System;

namespace RenveBex.DataModel {
	/// <summary>
	/// POV geometry and LED chip settings kept as a history item. Every setter sets IsUpdated, and
	/// only ResetUpdate clears it.
	/// </summary>
	class SettingPov : HistoryItem {
		#region 定数

		/// <summary>
		/// オフセット値の最大値
		/// </summary>
		public const double OFFSET_MAX = 1000d;

		/// <summary>
		/// オフセット値の最小値
		/// </summary>
		public const double OFFSET_MIN = 0d;

		/// <summary>
		/// 円のピッチの最大値
		/// </summary>
		public const double PITCH_MAX = 100d;

		/// <summary>
		/// 円のピッチの最小値
		/// </summary>
		public const double PITCH_MIN = 1d;

		/// <summary>
		/// 行数の最大値
		/// </summary>
		public const int ROW_MAX = 1000;

		/// <summary>
		/// 行数の最小値
		/// </summary>
		public const int ROW_MIN = 1;

		/// <summary>
		/// 列数の最大値
		/// </summary>
		public const int COLUMN_MAX = 100;

		/// <summary>
		/// 列数の最小値
		/// </summary>
		public const int COLUMN_MIN = 1;

		/// <summary>
		/// 1つのLEDチップで制御できるLEDの数
		/// </summary>
		public const int CONTROL_LED = 8;

		/// <summary>
		/// 画像の最大保存数
		/// </summary>
		public const int IMAGE_ENTRY_MAX = 56;
		#endregion

		#region プロパティ

		/// <summary>
		/// LEDを円とした時のオフセット値
		/// </summary>
		public double Offset {
			get {
				return _offset;
			}
			set {
				_offset = value;
				// The flag is set even when the new value equals the old one.
				IsUpdated = true;
			}
		}

		/// <summary>
		/// LEDの列方向のピッチ
		/// </summary>
		public double RowPitch {
			get {
				return _row_pitch;
			}
			set {
				_row_pitch = value;
				IsUpdated = true;
			}
		}

		/// <summary>
		/// LEDの周方向のピッチ
		/// </summary>
		public double ColumnPitch {
			get {
				return _column_pitch;
			}
			set {
				_column_pitch = value;
				IsUpdated = true;
			}
		}

		/// <summary>
		/// LEDの行の数
		/// </summary>
		public int RowCount {
			get {
				return _row_count;
			}
			set {
				_row_count = value;
				IsUpdated = true;
			}
		}

		/// <summary>
		/// LEDの列の数
		/// </summary>
		public int ColumnCount {
			get {
				return _column_count;
				}
			set {
				_column_count = value;
				// One chip drives CONTROL_LED LEDs, so the count rounds up: 24 columns need 3
				// chips and 25 need 4. This setter is the only place ControlChipCount changes.
				ControlChipCount = (int)Math.Ceiling( (double)value / CONTROL_LED );
				IsUpdated = true;
			}
			}

		/// <summary>
		/// 表示に必要なLEDを制御するチップの数
		/// </summary>
		public int ControlChipCount {
			get;
			private set;
		}

		/// <summary>
		/// LEDチップの種類
		/// </summary>
		public PaletteCode LedType {
			get {
				return _led_type;
			}
			set {
				_led_type = value;
				IsUpdated = true;
			}
		}

		/// <summary>
		/// このインスタンスのデータが更新されたことを表す値
		/// </summary>
		public bool IsUpdated {
			get;
			private set;
		}
		#endregion

		#region フィールド
		/// <summary>
		/// 初期設定対策でプロパティ外した奴、ごめんよ
		/// </summary>
		public double OFFSET_DEFAULT = 60d;
		/// <summary>
		/// These are instance fields, not constants, so DefaultSetting uses this object's current
		/// values.
		/// </summary>
		public double ROW_PITCH_DEFAULT = 7d;
		public double COLUMN_PITCH_DEFAULT = 7d;
		public int ROW_COUNT_DEFAULT = 256;
		public int COLUMN_COUNT_DEFAULT = 24;
		public PaletteCode LED_TYPE_DEFAULT = PaletteCode.Digital8;

		/// <summary>
		/// バックアップのオフセット値
		/// </summary>
		private double _offset;

		/// <summary>
		/// バックアップのLEDの列方向のピッチ
		/// </summary>
		private double _row_pitch;

		/// <summary>
		/// バックアップのLEDの周方向のピッチ
		/// </summary>
		private double _column_pitch;

		/// <summary>
		/// バックアップのLEDの行の数
		/// </summary>
		private int _row_count;

		/// <summary>
		/// バックアップのLEDの列の数
		/// </summary>
		private int _column_count;

		/// <summary>
		/// バックアップのLEDチップの種類
		/// </summary>
		private PaletteCode _led_type = PaletteCode.Mono;
		#endregion

		#region メソッド
		
		/// <summary>
		/// 初期化
		/// </summary>
		public SettingPov() {
			HistoryDataType = HistoryDataCode.EnvPov;

			DefaultSetting();
			// The flag is cleared after DefaultSetting, because its setters mark the new object as
			// updated.
			ResetUpdate();
		}

		public SettingPov( SettingPov source ) {
			HistoryDataType = source.HistoryDataType;
			ParentID = source.ParentID;
			ID = source.ID;

			// Values go through the setters so that ControlChipCount is recomputed from
			// ColumnCount. ResetUpdate then clears the flag those setters raised.
			Offset = source.Offset;
			RowPitch = source.RowPitch;
			ColumnPitch = source.ColumnPitch;
			RowCount = source.RowCount;
			ColumnCount = source.ColumnCount;
			LedType = source.LedType;

			ResetUpdate();
		}

		/// <summary>
		/// このインスタンスが更新されていないことにします。
		/// </summary>
		public void ResetUpdate() {
			IsUpdated = false;
		}

		/// <summary>
		/// データを初期設定に戻します。
		/// </summary>
		public void DefaultSetting() {
			// The setters do not check the _MIN/_MAX constants, so callers must keep values within
			// range.
			Offset = OFFSET_DEFAULT;
			RowPitch = ROW_PITCH_DEFAULT;
			ColumnPitch = COLUMN_PITCH_DEFAULT;
			RowCount = ROW_COUNT_DEFAULT;
			ColumnCount = COLUMN_COUNT_DEFAULT;
			LedType = LED_TYPE_DEFAULT;
		}
		#endregion
	}
}
