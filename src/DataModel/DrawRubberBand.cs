namespace RenveBex.DataModel
{
    /// <summary>
    /// ゴムバンドのデータ構造の実装部分です。
    /// </summary>
    class DrawRubberBand : DrawFigure
    {
        /// <summary>
        /// 現在位置用のX座標を取得します。
        /// </summary>
        private ExtendType.XVDouble _current_point_x = new ExtendType.XVDouble(0);

        /// <summary>
        /// 現在位置用のY座標を取得します。
        /// </summary>
        private ExtendType.XVDouble _current_point_y = new ExtendType.XVDouble(0);

        /// <summary>
        /// ゴムバンドタイプを取得します。
        /// </summary>
        public RubberBandFigureCode RubberBandType { get; protected set; }


        /// <summary>
        /// 現在位置を取得します。
        /// </summary>
        private DrawCoordinate _current_point;
        /// <summary>
        /// 現在位置を取得・設定します。
        /// </summary>

        public DrawCoordinate CurrentPoint
        {
            get { return _current_point; }
            // The setter copies X and Y into the existing coordinate, so CurrentPoint always stays
            // the same object, built on the two XVDouble fields.
            set { _current_point.Set(value.X, value.Y); }
        }


        /// <summary>
        /// インスタンス初期化
        /// </summary>
        public DrawRubberBand()
        {
            FigureType = FigureCode.RubberBand;

            // The coordinate wraps the XVDouble fields, so its values are rounded to 6 places.
            _current_point = new DrawCoordinate(_current_point_x, _current_point_y);
        }

        /// <summary>
        /// ゴムバンドを作成します。
        /// </summary>
        /// <returns>作成に成功したら true が返ります。
        /// 作成に失敗したら false が返ります。</returns>
        public override bool Make()
        {
            // Building a rubber band always succeeds; there is nothing to check.
            return true;
        }
    }
}
