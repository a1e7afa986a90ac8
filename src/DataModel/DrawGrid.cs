/*
 * Grid-line figure that only sets its history and figure type codes; Make builds nothing and
 * returns true.
 */
namespace RenveBex.DataModel {
	using System.Drawing.Drawing2D;
	using RenveBex.DrawSystem;

	/// <summary>
	/// グリッド用の描画を行うクラス
	/// </summary>
	internal class DrawGrid : DrawFigure {
		// コンストラクタ
		public DrawGrid() {
			HistoryDataType = HistoryDataCode.DrawGridLine;
			FigureType = FigureCode.GridLine;
		}

		// 図形作成処理
		public override bool Make() {
			return true;
		}
	}
}
