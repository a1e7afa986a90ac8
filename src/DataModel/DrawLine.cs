using System.Drawing;
using RenveBex.ExtendType;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 直線を扱うクラス
    /// </summary>
    class DrawLine : DrawFigure
    {
        /// <summary>
        /// 終端座標
        /// </summary>
        private DrawCoordinate _end_point;
        /// <summary>
        /// 終端X座標を保持する変数
        /// </summary>
        private XVDouble _end_point_x = new XVDouble(0.0);
        /// <summary>
        /// 終端Y座標を保持する変数
        /// </summary>
        private XVDouble _end_point_y = new XVDouble(0.0);
        /// <summary>
        /// 終端座標を取得する
        /// </summary>
        public DrawCoordinate EndPoint
        {
            get { return _end_point; }
            // Copies the coordinates into the existing end point instead of replacing the object,
            // so it stays bound to its XVDouble fields.
            set { _end_point.Set(value.X, value.Y); }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DrawLine()
        {
            HistoryDataType = HistoryDataCode.DrawLine;
            FigureType = FigureCode.Line;
            // The end point wraps the two XVDouble fields, so the fields must exist before it is
            // built here.
            _end_point = new DrawCoordinate(_end_point_x, _end_point_y);
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="x1">基準点X座標</param>
        /// <param name="y1">基準点Y座標</param>
        /// <param name="x2">終端X座標</param>
        /// <param name="y2">終端Y座標</param>
        public DrawLine(double x1, double y1, double x2, double y2)
            : this()
        {
            BasePoint.Set(x1, y1);
            // Sets the values through the getter, so the coordinate object built in the
            // parameterless constructor is kept.
            EndPoint.Set(x2, y2);
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="x1">基準点X座標</param>
        /// <param name="y1">基準点Y座標</param>
        /// <param name="x2">終端X座標</param>
        /// <param name="y2">終端Y座標</param>
        /// <param name="line_color">輪郭線の色</param>
        public DrawLine(double x1, double y1, double x2, double y2, Color line_color)
            : this(x1, y1, x2, y2)
        {
            LineColor = line_color;
        }
        /// <summary>
        /// 図形の各パラメータから描画までの各パラメータを計算するメソッド
        /// </summary>
        /// <returns></returns>
        public override bool Make()
        {
            // A line needs no derived values; its base and end points are used as they are.
            return true;
        }
    }
}
