/*
 * Builds an axis cross made of a horizontal and a vertical line through the origin, each running
 * from -10000 to +10000, added as children of this figure. Width and Height are set to 20000 to
 * match that span. The constructor marks the figure with its own history and figure codes.
 */
namespace RenveBex.DataModel
{
    /// <summary>
    /// 座標を描画
    /// </summary>
    class DrawBaseLine : DrawFigure
    {
        /// <summary>
        /// 横線の開始X座標
        /// </summary>
        public const double BEGIN_X = -10000D;
        /// <summary>
        /// 横線の終了X座標
        /// </summary>
        public const double END_X = +10000D;
        /// <summary>
        /// 縦線の開始Y座標
        /// </summary>
        public const double BEGIN_Y = -10000D;
        /// <summary>
        /// 縦線の終了Y座標
        /// </summary>
        public const double END_Y = +10000D;

        /// <summary>
        /// 幅
        /// </summary>
        public double Width
        {
            get { return _width.Get(); }
            set { _width.Set(value); }
        }
        /// <summary>
        /// 高さ
        /// </summary>
        public double Height
        {
            get { return _height.Get(); }
            set { _height.Set(value); }
        }
        /// <summary>
        /// 幅
        /// </summary>
        private ExtendType.XVDouble _width = new ExtendType.XVDouble(0D);
        /// <summary>
        /// 高さ
        /// </summary>
        private ExtendType.XVDouble _height = new ExtendType.XVDouble(0D);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DrawBaseLine() : base()
        {
            HistoryDataType = HistoryDataCode.DrawBaseLine;
            FigureType = FigureCode.BaseLine;
        }

        /// <summary>
        /// 座標を描画する.
        /// </summary>
        /// <returns>成功なら真</returns>
        public override bool Make()
        {
            // The base point is reset to (0, 0) so both lines cross there; 20000 equals END_X -
            // BEGIN_X and END_Y - BEGIN_Y.
            BasePoint.Set(0, 0);
            Width = 20000;
            Height = 20000;

            //	横線作成
            DrawLine horizon_line = new DrawLine(BEGIN_X, 0,
                                                    END_X, 0, LineColor);
            // Parent is set and the line is handed to AddChild; each call to Make creates two new
            // lines this way, drawn in the current LineColor.
            horizon_line.Parent = this;
            AddChild(horizon_line);

            //	縦線作成
            DrawLine vertical_line = new DrawLine(0, BEGIN_Y,
                                                    0, END_Y, LineColor);
            vertical_line.Parent = this;
            AddChild(vertical_line);

            // Returns true on every call, because nothing here reports failure.
            return true;
        }
    }
}
