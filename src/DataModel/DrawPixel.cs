using RenveBex.ExtendType;

namespace RenveBex.DataModel
{
    /// <summary>
    /// ピクセル型の親クラス
    /// </summary>
    abstract class DrawPixel : DrawFigure
    {
        /// <summary>
        /// 中心点を宣言
        /// </summary>
        private DrawCoordinate _center_point;
        /// <summary>
        /// 拡張型_中点Xを宣言
        /// </summary>
        private XVDouble _center_point_x = new XVDouble(0.0d);
        /// <summary>
        /// 拡張型_中点Yを宣言
        /// </summary>
        private XVDouble _center_point_y = new XVDouble(0.0d);
        /// <summary>
        /// 拡張型_幅を宣言
        /// </summary>
        private XVDouble _width = new XVDouble(0.0d);
        /// <summary>
        /// 拡張型_高さを宣言
        /// </summary>
        private XVDouble _height = new XVDouble(0.0d);
        /// <summary>
        /// 拡張型_回転角度を宣言
        /// </summary>
        private XVDouble _rotate_angle = new XVDouble(0.0d);
        /// <summary>
        /// 拡張型_基準半径を宣言
        /// </summary>
        private XVDouble _base_radius = new XVDouble();
        /// <summary>
        /// 拡張型_基準角度を宣言
        /// </summary>
        private XVDouble _base_angle = new XVDouble();
        /// <summary>
        /// 拡張型_行を宣言
        /// </summary>
        private XVInt _row = new XVInt(0);
        /// <summary>
        /// 拡張型_列を宣言
        /// </summary>
        private XVInt _column = new XVInt(0);
        /// <summary>
        /// キャンバス設定環境を取得するプロパティ
        /// </summary>
        protected SettingPov EnvPov { get; private set; }
        /// <summary>
        /// 中心点を取得、設定するプロパティ
        /// </summary>
        public DrawCoordinate CenterPoint
        {
            // As with BasePoint, a set copies values into the point bound to the centre fields and
            // never replaces the object.
            get { return _center_point; }
            set { _center_point.Set(value.X, value.Y); }
        }
        /// <summary>
        /// 幅を取得、設定するプロパティ
        /// </summary>
        public double Width
        {
            get { return _width.Get(); }
            protected set { _width.Set(value); }
        }
        /// <summary>
        /// 高さを取得、設定するプロパティ
        /// </summary>
        public double Height
        {
            get { return _height.Get(); }
            protected set { _height.Set(value); }
        }
        /// <summary>
        /// 回転角度を取得、設定するプロパティ
        /// </summary>
        public double RotateAngle
        {
            get { return _rotate_angle.Get(); }
            protected set { _rotate_angle.Set(value); }
        }
        /// <summary>
        /// 基準半径を取得、設定するプロパティ
        /// </summary>
        public double BaseRadius
        {
            get { return _base_radius.Get(); }
            protected set { _base_radius.Set(value); }
        }
        /// <summary>
        /// 基準角度を取得、設定するプロパティ
        /// </summary>
        public double BaseAngle
        {
            get { return _base_angle.Get(); }
            protected set { _base_angle.Set(value); }
        }
        /// <summary>
        /// 行を取得するプロパティ
        /// </summary>
        public int Row { get { return _row.Get(); } }
        /// <summary>
        /// 列を取得するプロパティ
        /// </summary>
        public int Column { get { return _column.Get(); } }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="env_pov">キャンバス設定の情報</param>
        public DrawPixel(SettingPov env_pov, int row, int column)
        {
            // Row and column are fixed here; there are no setters, so a pixel keeps its grid cell
            // for its whole life.
            EnvPov = env_pov;
            _row.Set(row);
            _column.Set(column);
            // The point is bound to the centre fields so that CenterPoint and those fields stay
            // the same storage.
            _center_point = new DrawCoordinate(_center_point_x, _center_point_y);
        }
    }
}
