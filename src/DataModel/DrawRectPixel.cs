using RenveBex.ExtendType;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 四角ピクセル型クラス
    /// </summary>
    class DrawRectPixel : DrawPixel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="env_pov">キャンバス設定の情報</param>
        public DrawRectPixel(SettingPov env_pov, int row, int colume)
            : base(env_pov, row, colume)
        {
            HistoryDataType = HistoryDataCode.DrawRectPixel;
            FigureType = FigureCode.RectPixel;
        }

        /// <summary>
        /// 図形を作る
        /// </summary>
        /// <returns>成否</returns>
        public override bool Make()
        {
            // Width comes from the row pitch and height from the column pitch; keep this pairing
            // in line with the centre offset below.
            Width = EnvPov.RowPitch;
            Height = EnvPov.ColumnPitch;
            RotateAngle = (0.0d);
            BaseAngle = 270.0d;
            // Row steps along X and column along Y. With a width of 10 and Row 3, the pixel's left
            // edge is at X 30.
            double bpx = Width * Row;
            double bpy = Height * Column;
            BasePoint.Set(bpx, bpy);
            // The centre is offset by half the pitches on the same axes as the sizes above; with
            // pitches 10 and 20 and a base point of (0, 0), the centre is (5, 10).
            double cpx = bpx + EnvPov.RowPitch / 2d;
            double cpy = bpy + EnvPov.ColumnPitch / 2d;
            CenterPoint.Set(cpx, cpy);
            // The base radius is the distance from the origin to the pixel's corner; for a corner
            // at (30, 40) it is 50.
            BaseRadius = Geometry.Distance(0.0d, 0.0d, bpx, bpy);
            return true;
        }

        /// <summary>
        /// 図形内に指定した座標が含まれているか
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>指定した座標が図形内に含まれているか</returns>
        public override bool PointIn(double x, double y)
        {
            bool ret = false;
            // Left and top edges are inside the pixel but right and bottom edges are not, so a
            // point on a shared edge belongs to exactly one neighbouring pixel.
            ret = (x >= BasePoint.X && x < (BasePoint.X + Width) &&
                y >= BasePoint.Y && y < (BasePoint.Y + Height)) ? true : false;
            return ret;
        }



    }
}
