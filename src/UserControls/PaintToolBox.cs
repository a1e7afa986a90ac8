/*
 * Connects a color palette and three tool radio buttons to the operation manager OM. Colors chosen
 * in the palette go to OM.PaintColorSelect as main and sub indexes. Checking a radio button adds
 * the matching operation unless it is already active. UpdateStatus copies OM's active operation
 * back into the buttons. The active-code check in each handler keeps that copying from adding the
 * same operation again.
 */
using System.Windows.Forms;

using RenveBex.DataModel;
using RenveBex.Forms;
using RenveBex.Operation;

namespace RenveBex.UserControls
{
	internal partial class PaintToolBox : UserControl
	{
		#region プロパティー

		/// <summary>
		/// 描画操作
		/// </summary>
		private OperationManager OM { get; set; }

		#endregion


		#region パブリック メソッド

		public PaintToolBox(OperationManager operation_manager, Cursor picker_cursor, PaintPalette palette, byte main_color, byte sub_color)
		{
			InitializeComponent();

			OM = operation_manager;

			cpColors.Alignment = Direction.Right;
			cpColors.PickerCursor = picker_cursor;
			cpColors.Initialize(palette, main_color, sub_color);
			// The handler is attached after Initialize, so any ColorSelect raised during
			// Initialize does not reach OM.
			cpColors.ColorSelect += cpColors_ColorSelect;
		}

		public void UpdateStatus()
		{
			OperationCode code = OM.GetActiveCommandCode();
			// If the active operation is none of the three, all buttons end up unchecked.
			rbPencil.Checked = (code == OperationCode.Pencil);
			rbLine.Checked = (code == OperationCode.Line);
			rbFill.Checked = (code == OperationCode.Fill);
		}

		public void UpdateMainColor(byte color_index)
		{
			cpColors.UpdateMainColor(color_index);
		}

		public void UpdateSubColor(byte color_index)
		{
			cpColors.UpdateSubColor(color_index);
		}

		public void SelectWorkColor()
		{
			// Sends the palette's current pair to OM without waiting for a palette event.
			OM.PaintColorSelect(cpColors.Main.ColorIndex, cpColors.Sub.ColorIndex);
		}

		#endregion


		#region イベント ハンドラ

		private void cpColors_ColorSelect(object sender, ColorSelectEventArgs e)
		{
			OM.PaintColorSelect(e.MainColorIndex, e.SubColorIndex);
		}

		private void rbPencil_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton check_box = (RadioButton)sender;
			// CheckedChanged also fires when a button is unchecked; the Checked test ignores that
			// half.
			if (check_box.Checked && OM.GetActiveCommandCode() != OperationCode.Pencil)
			{
				OM.AddCommand(OperationCode.Pencil);
			}
		}

		private void rbLine_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton check_box = (RadioButton)sender;
			// Same rule as the pencil handler, for the line tool.
			if (check_box.Checked && OM.GetActiveCommandCode() != OperationCode.Line)
			{
				OM.AddCommand(OperationCode.Line);
			}
		}

		private void rbFill_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton check_box = (RadioButton)sender;
			// Same rule as the pencil handler, for the fill tool.
			if (check_box.Checked && OM.GetActiveCommandCode() != OperationCode.Fill)
			{
				OM.AddCommand(OperationCode.Fill);
			}
		}

		#endregion
	}
}
