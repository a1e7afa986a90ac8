namespace RenveBex.DataModel
{
    /// <summary>
    /// 直上点検査スレッド引数クラスです。
    /// </summary>
    class TPOnLinePixelSearch : TPPixelSearch
    {
        /// <summary>
        /// 線の始点(X位置)を取得します。
        /// </summary>
        public double X { get; private set; }
        /// <summary>
        /// 線の始点(Y位置)を取得します。
        /// </summary>
        public double Y { get; private set; }
        /// <summary>
        /// 線の角度を取得します。
        /// </summary>
        public double Angle { get; private set; }
        /// <summary>
        /// 線の長さを取得します。
        /// </summary>
        public double Length { get; private set; }

        /// <summary>
        /// 線の半分の太さを取得します。
        /// </summary>
        public double HalfWidth { get; private set; }

        /// <summary>
        /// 判定処理の誤差を取得します。
        /// </summary>
        public double Fudge { get; private set; }


        /// <summary>
        /// 直上点検査スレッド引数クラスのインスタンスを作成します。
        /// </summary>
        /// <param name="item_range">対象点リストの範囲</param>
        /// <param name="x">始点(X位置)</param>
        /// <param name="y">始点(Y位置)</param>
        /// <param name="angle">角度</param>
        /// <param name="length">長さ</param>
        /// <param name="half_width">線の半分の太さ</param>
        /// <param name="fudge">判定処理の誤差</param>
        public TPOnLinePixelSearch(ListRange item_range, double x, double y, double angle, double length, double half_width, double fudge)
            : base(item_range)
        {
            // The line is given as a start point, an angle and a length, not as two end points.
            X = x;
            Y = y;
            Angle = angle;
            Length = length;
            // A point belongs to the line if it lies within HalfWidth of it, with Fudge as the
            // allowed error.
            HalfWidth = half_width;
            Fudge = fudge;
        }
    }

}
