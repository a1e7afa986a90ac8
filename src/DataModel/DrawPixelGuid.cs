/*
 * Computes the outline of a highlight over a range of pixel cells. It works for two layouts: a
 * circle, where rows are angular sectors, and a grid, where rows and columns map to pitches. The
 * caller sets Layout and the row and column range, then calls Make. Make normalizes the columns,
 * then fills width, height, rotation, base angle, base radius and BasePoint from the settings in
 * Pov. Make writes the corrected range back into the same properties, so a later call starts from
 * the corrected values.
 */
using RenveBex.ExtendType;

namespace RenveBex.DataModel
{
	/// <summary>
	/// ピクセル ガイドの図形
	/// </summary>
	internal class DrawPixelGuid : DrawFigure
	{
		/// <summary>
		///  環境データ
		/// </summary>
		protected SettingPov Pov { get; private set; }

		/// <summary>
		/// レイアウト コード(Get/Set)
		/// </summary>
		public LayoutCode Layout { get; set; }

		/// <summary>
		/// 幅(Get)
		/// </summary>
		public double Width { get { return _width.Get(); } }

		/// <summary>
		/// 高さ(Get)
		/// </summary>
		public double Height { get { return _height.Get(); } }

		/// <summary>
		/// 回転角(Get)
		/// </summary>
		public double RotateAngle { get { return _rotate_angle.Get(); } }

		/// <summary>
		/// 基準半径(Get)
		/// </summary>
		public double BaseRadius { get { return _base_radius.Get(); } }

		/// <summary>
		/// 基準角度(Get)
		/// </summary>
		public double BaseAngle { get { return _base_angle.Get(); } }

		/// <summary>
		/// 行インデックス開始値(Get/Set)
		/// </summary>
		public int BeginRow
		{
			get { return _begin_row.Get(); }
			set { _begin_row.Set(value); }
		}

		/// <summary>
		/// 行インデックス終了値(Get/Set)
		/// </summary>
		public int EndRow
		{
			get { return _end_row.Get(); }
			set { _end_row.Set(value); }
		}

		/// <summary>
		/// 列インデックス開始値(Get/Set)
		/// </summary>
		public int BeginColumn
		{
			get { return _begin_colum.Get(); }
			set { _begin_colum.Set(value); }
		}

		/// <summary>
		/// 列インデックス終了値(Get/Set)
		/// </summary>
		public int EndColumn
		{
			get { return _end_colum.Get(); }
			set { _end_colum.Set(value); }
		}

		/// <summary>
		/// Values are only reached through Get and Set. All start at zero except _base_radius and
		/// _base_angle, which use the parameterless constructor; Make sets every one of them.
		/// </summary>
		private XVDouble _width = new XVDouble(0);
		private XVDouble _height = new XVDouble(0);
		private XVDouble _rotate_angle = new XVDouble(0);
		private XVDouble _base_radius = new XVDouble();
		private XVDouble _base_angle = new XVDouble();
		private XVInt _begin_row = new XVInt(0);
		private XVInt _end_row = new XVInt(0);
		private XVInt _begin_colum = new XVInt(0);
		private XVInt _end_colum = new XVInt(0);


		#region コンストラクタ

		/// <summary>
		/// DrawPixelGuid constructor.
		/// </summary>
		/// <param name="env_pov">環境データ</param>
		public DrawPixelGuid(SettingPov env_pov)
		{
			Pov = env_pov;
			FigureType = FigureCode.PixelGuid;
		}

		#endregion

		#region パブリック メソッド

		/// <summary>
		/// 図形生成処理
		/// </summary>
		/// <returns></returns>
		public override bool Make()
		{
			#region 列数補正

			// 開始列番号が終了列番号以下になるように調整する
			if (BeginColumn > EndColumn)
			{
				// Swaps the bounds so begin never exceeds end, e.g. 5 and 2 become 2 and 5.
				int buf = BeginColumn;
				BeginColumn = EndColumn;
				EndColumn = buf;
			}

			// 列番号はゼロ・インデックス
			if (BeginColumn < 0)
			{
				BeginColumn = 0;
			}

			// 列数を補正する
			if (EndColumn >= Pov.ColumnCount)
			{
				// Clamps to the last column, e.g. ColumnCount 8 turns EndColumn 10 into 7; columns
				// are corrected this way in both layouts.
				EndColumn = Pov.ColumnCount - 1;
			}

			#endregion

			if ( Layout == LayoutCode.Circle )
			{
				#region Circle

				int row_count = 0;

				// 行数計算
				if (BeginRow > EndRow)
				{
					// In the circle, begin above end wraps past row zero, e.g. RowCount 12,
					// BeginRow 10, EndRow 1 gives 12 - 10 + 1 + 1 = 4 rows (10, 11, 0, 1).
					row_count = Pov.RowCount - BeginRow + EndRow + 1;
				}
				else
				{
					row_count = EndRow - BeginRow + 1;
				}

				// 図形外接矩形の幅
				double one_angle = 360.0 / Pov.RowCount;
				// Width is an angle here: with RowCount 12 each row spans 30 degrees, so 4 rows
				// give 120.
				_width.Set(one_angle * row_count);

				// 図形外接矩形の高さ
				int column_count = EndColumn - BeginColumn + 1;
				_height.Set(Pov.ColumnPitch * column_count);

				// 回転角
				double rotate_angle = one_angle * BeginRow;
				// Rotation starts at the first row's sector, e.g. BeginRow 10 at 30 degrees gives
				// 300.
				_rotate_angle.Set(rotate_angle);

				// 基準角度設定
				double base_angle = rotate_angle - 90.0;
				// Keeps the base angle in 0 to 360, e.g. BeginRow 1 gives 30 - 90 = -60, stored as
				// 300.
				if (base_angle < 0)
				{
					base_angle += 360.0;
				}
				_base_angle.Set(base_angle);

				// 基準半径設定
				// ビットマップ基準位置のY軸位置に円周方向オフセットを追加し、
				// ピクセル位置を図形外接矩形頂点に調整する
				_base_radius.Set(Pov.ColumnPitch * BeginColumn + Pov.Offset - Pov.ColumnPitch / 2.0);

				// 図形外接矩形頂点計算
				double x = BaseRadius;
				double y = 0;
				// Starts on the x axis at BaseRadius and rotates it by BaseAngle, passed through
				// ConvertAngle, to place the outline's corner.
				Geometry.RotateCoordinate(ConvertAngle(BaseAngle), ref x, ref y);
				BasePoint.Set(x, y);

				#endregion
			}
			else
			{
				#region Grid

				// 行数補正：開始行が終了行以下になるように補正する
				if (BeginRow > EndRow)
				{
					// Unlike the circle, the grid has no wraparound, so rows are swapped and
					// clamped the same way as columns.
					int	buf = BeginRow;
					BeginRow = EndRow;
					EndRow = buf;
				}

				// 行数補正：行インデックスはゼロから開始する
				if (BeginRow < 0)
				{
					BeginRow = 0;
				}

				if (EndRow >= Pov.RowCount)
				{
					EndRow = Pov.RowCount - 1;
				}

				// 図形外接矩形の幅
				int row_count = EndRow - BeginRow + 1;
				// In the grid rows lie along x, so width is RowPitch times the row count.
				_width.Set(Pov.RowPitch * row_count);

				// 図形外接矩形の高さ
				int column_count = EndColumn - BeginColumn + 1;
				_height.Set(Pov.ColumnPitch * column_count);

				_rotate_angle.Set(0.0);

				// The grid outline is never rotated and always uses a fixed base angle of 270.
				_base_angle.Set(270.0);

				// 図形外接矩形頂点計算
				double x = Pov.RowPitch * BeginRow;
				double y = Pov.ColumnPitch * BeginColumn;
				// Corner from the pitches, e.g. RowPitch 4, ColumnPitch 3, BeginRow 2, BeginColumn
				// 5 gives (8, 15).
				BasePoint.Set(x, y);

				// Base radius is the corner's distance from the origin; for (8, 15) that is 17.
				_base_radius.Set(Geometry.Distance(0, 0, x, y));

				#endregion
			}

			// Both layouts end here, so Make always reports success.
			return true;
		}

		#endregion
	}
}
