/*
 * Handles input for the fill tool on an image view, turning the pointer position into a row and
 * column through Parent.CM. A left or right click fills from that cell with the main or sub color.
 * With Ctrl alone, the click instead copies that cell's color into the main or sub slot. Moves
 * post a guide request only when the hovered cell changes, or a hide request when off the grid.
 * Releasing the button commits through Execute. The cursor shows picker, filler or cross by the
 * same Ctrl-only rule.
 */
using System.Windows.Forms;

using RenveBex.Forms;
using RenveBex.Request;
using RenveBex.UserControls;

namespace RenveBex.Operation
{
	/// <summary>
	/// OpFill Operation.
	/// </summary>
	internal class OpFill : Operation
	{
		#region private フィールド

		/// <summary>
		/// The last hovered cell. It starts at -1, so a first hover on any cell posts a guide.
		/// </summary>
		private int	_select_row = -1;
		private int	_select_column = -1;

		#endregion


		#region コンストラクタ

		/// <summary>
		/// OpFill Constructor.
		/// </summary>
		/// <param name="main_form">参照メイン画面</param>
		public OpFill(MainForm main_form) : base(main_form)
		{
			this.OperationCode = OperationCode.Fill;
			this.IsExclusive = true;
			this.IsContinue = true;
			this.ViewMoveEnable = true;
			this.ViewZoomEnable = true;
		}

		#endregion

		#region パブリック メソッド

		public override void Execute(ImageView iv)
		{
			// Decides the image's pending data before the base handling runs; Cancel mirrors this
			// with DataReject.
			DataDecide(iv.ImageID);
			base.Execute(iv);
		}

		public override void Cancel(ImageView iv)
		{
			DataReject(iv.ImageID);
			base.Cancel(iv);
		}

		#endregion


		#region パブリック イベント ハンドラ

		public override void MouseDown(ImageView sender, MouseEventArgs e)
		{
			// インデックスを算出する
			double x = 0;
			double y = 0;
			Parent.CM.GetRealCoordinate(sender.ImageID, e.X, e.Y, out x, out y);

			int row_index = 0;
			int column_index = 0;
			// Only presses off the grid reach base.MouseDown; on the grid, a button other than
			// left or right does nothing.
			if (Parent.CM.GetRowColumn(sender.ImageID, x, y, out row_index, out column_index))
			{
				// Ctrl combined with Shift or Alt does not pick; it falls to the fill branch.
				if (ShiftKey == false && CtrlKey == true && AltKey == false)
				{
					if (e.Button == MouseButtons.Left)
					{
						Parent.SetMainColor(Parent.CM.GetPixelColorIndex(sender.ImageID, row_index, column_index));
						return;
					}
					else if (e.Button == MouseButtons.Right)
					{
						Parent.SetSubColor(Parent.CM.GetPixelColorIndex(sender.ImageID, row_index, column_index));
						return;
					}
				}
				else
				{
					if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
					{
						// 描画色取得
						byte color_index = 0;
						if (e.Button == MouseButtons.Left)
						{
							color_index = Parent.CM.GetMainColorIndex();
						}
						else if (e.Button == MouseButtons.Right)
						{
							color_index = Parent.CM.GetSubColorIndex();
						}

						// 要求メッセージ生成
						var request = new RMPaintFill(Parent.NoticeQueue, sender.ImageID,
							sender.ViewArea.ClientSize.Width, sender.ViewArea.ClientSize.Height, row_index, column_index, color_index);

						// The request carries the view's client size with the cell and color
						// index, and no fill is applied here directly.
						PostRequest(request);

						return;
					}
				}
			}
			else
			{
				base.MouseDown(sender, e);
			}
		}

		public override void MouseUp(ImageView sender, MouseEventArgs e)
		{
			// Left or right release always calls Execute, also after a color pick or a press off
			// the grid.
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				Execute(sender);
			}

			base.MouseUp(sender, e);
		}

		public override void MouseMove(ImageView sender, MouseEventArgs e)
		{
			// インデックスを算出する
			double x = 0;
			double y = 0;
			Parent.CM.GetRealCoordinate(sender.ImageID, e.X, e.Y, out x, out y);

			int row_index = 0;
			int column_index = 0;
			if (Parent.CM.GetRowColumn(sender.ImageID, x, y, out row_index, out column_index))
			{
				// Posts only on a change of cell; the initial -1 makes the first hover on the grid
				// always post.
				if (_select_row != row_index || _select_column != column_index)
				{
					_select_row = row_index;
					_select_column = column_index;

					// Begin and end are the same cell, so the guide covers one cell; arguments
					// follow the constructor order: begin row, begin column, end row, end column.
					var request = new RMPixelGuidShow(Parent.NoticeQueue,
						sender.ImageID, row_index, column_index, row_index, column_index);

					PostRequest(request);
				}
			}
			else
			{
				// Resetting to -1 makes a return to any cell post a show again; a hide is posted
				// on every move off the grid.
				_select_row = -1;
				_select_column = -1;

				var request = new RMPixelGuidHide(Parent.NoticeQueue);
				PostRequest(request);
			}

			// ビューエリアにマウス カーソルを表示する
			SetCursor(sender, x, y);

			base.MouseMove(sender, e);
		}

		public override void MouseWheel(ImageView sender, MouseEventArgs e)
		{
			// ピクセル ガイドを非表示にする
			var request = new RMPixelGuidHide(Parent.NoticeQueue);
			// The remembered cell is kept, so the guide reappears only once the pointer reaches a
			// different cell.
			PostRequest(request);

			base.MouseWheel(sender, e);
		}

		public override void KeyDown(ImageView sender, KeyEventArgs e)
		{
			// SetCursor runs after the base handling, so the cursor reflects any change the base
			// makes to ShiftKey, CtrlKey or AltKey.
			base.KeyDown(sender, e);

			// ビューエリアにマウス カーソルを表示する
			SetCursor(sender);
		}

		public override void KeyUp(ImageView sender, KeyEventArgs e)
		{
			base.KeyUp(sender, e);

			// ビューエリアにマウス カーソルを表示する
			SetCursor(sender);
		}

		#endregion

		/// <summary>
		/// Takes real coordinates already converted by GetRealCoordinate, as MouseMove passes them.
		/// </summary>
		protected override void SetCursor(ImageView iv, double x, double y)
		{
			// 該当座標のインデックスを算出して，設定するカーソルを切り替える
			int row_index = 0;
			int column_index = 0;
			if (Parent.CM.GetRowColumn(iv.ImageID, x, y, out row_index, out column_index))
			{
				if (ShiftKey == false && CtrlKey == true && AltKey == false)
				{
					// スポイトカーソル
					iv.ViewArea.Cursor = Parent.OC.Picker;
				}
				else
				{
					// 塗りつぶしカーソル
					iv.ViewArea.Cursor = Parent.OC.Filler;
				}
			}
			else
			{
				// 十字カーソル
				iv.ViewArea.Cursor = Parent.OC.Cross;
			}
		}
	}
}
