/*
 * Represents one cell of a ring-shaped pixel grid. Make turns the row and column indices and the
 * POV settings into an angular width, a radial height, start angles, an inner radius, and base and
 * center points. PointIn checks a coordinate against that sector using its angle and its distance
 * from the origin. Rows split the full 360 degrees, and columns step outward by ColumnPitch.
 */
namespace RenveBex.DataModel
{
    /// <summary>
    /// 円筒ディスプレイを模した扇型ドットを扱うクラス
    /// </summary>
    class DrawCirclePixel : DrawPixel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="env_pov">POVの設定</param>
        /// <param name="row">列番</param>
        /// <param name="colume">行番</param>
        public DrawCirclePixel(SettingPov env_pov, int row, int colume)
            : base(env_pov, row, colume)
        {
            HistoryDataType = HistoryDataCode.DrawCirclePixel;
            FigureType = FigureCode.CirclePixel;
        }
        /// <summary>
        /// 図形の各パラメータから描画までの各パラメータを計算するメソッド
        /// </summary>
        /// <returns></returns>
        public override bool Make()
        {
            // 円環方向の大きさを計算し、大きさをセットする
            double width = 360.0 / EnvPov.RowCount;
            // Each row takes an equal share of the circle. For example, RowCount 36 gives 10
            // degrees per cell.
            Width = width;                      // 上書きを許可する
            // 放射方向の大きさを計算し、大きさをセットする
            Height = EnvPov.ColumnPitch;        // 上書きを許可する
            // 基準点を角度を計算し、角度をセットする
            double rotate_angle = width * Row;
            // For example, row 3 with 10-degree cells starts at 30 degrees.
            RotateAngle = rotate_angle;         // 上書きを許可する
            double angle = rotate_angle - 90.0; // ３時方向を0度に合わせる
            // The shifted angle is folded back into 0 to 360. For example, 30 - 90 = -60 becomes
            // 300.
            if (angle < 0.0) angle += 360.0;
            BaseAngle = angle;                  // 上書きを許可する
            // 基準点を計算し、基準点をセットする
            BaseRadius = Height * Column + EnvPov.Offset - EnvPov.ColumnPitch / 2.0;
            double basePointX = BaseRadius;
            double basePointY = 0.0;
            Geometry.RotateCoordinate(ConvertAngle(BaseAngle), ref basePointX, ref basePointY);
            // BasePointプロパティにセットするのではなく、変更する値にセットして上書きを許可せず、セット時の処理を実行する
            BasePoint.Set(basePointX, basePointY);
            // 中心点を計算し、中心点をセットする
            double centerPointX = BaseRadius + EnvPov.ColumnPitch / 2.0;
            // The center lies half a pitch beyond the inner radius and is rotated half the cell
            // width from the base angle.
            double centerPointY = 0.0; // 上書きを許可する
            // 基準角の計算には-90.0度を加えているので、＋90.0度を加えた座標で計算する為に半径展開させ-90.0度に戻す
            double center_angle = Width / 2.0;
            Geometry.RotateCoordinate(ConvertAngle(BaseAngle) - center_angle, ref centerPointX, ref centerPointY);
            // CenterPointプロパティにセットするのではなく、変更する値にセットして上書きを許可せず、セット時の処理を実行する
            CenterPoint.Set(centerPointX, centerPointY);
            return true;
        }
        /// <summary>
        /// 指定した座標が図形内にあるかを返すメソッド
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override bool PointIn(double x, double y)
        {
            bool inside = false;
            // The point's angle is folded into 0 to 360 so it can be compared with RotateAngle.
            double point_angle = 90.0 - Geometry.VectorAngle(0.0D, 0.0D, x, y);
            if (point_angle < 0.0) point_angle += 360.0;
            double distance = Geometry.Distance(0.0D, 0.0D, x, y);
            double start = RotateAngle;
            double end = RotateAngle + Width;
            if (end < 360.0)
            {
                inside = (point_angle >= start && point_angle < end) &&
                         (distance >= BaseRadius && distance < BaseRadius + Height);
            }
            else
            {
                // A sector that crosses 360 is tested as two spans. For example, start 350 and
                // width 20 give end 370, so 350 to 360 or 0 to 10 is inside.
                inside = ((point_angle >= start && point_angle < 360.0) || (point_angle >= 0.0 && point_angle < end - 360.0)) &&
                         (distance >= BaseRadius && distance < BaseRadius + Height);
            }
            return inside;
        }
    }
}
