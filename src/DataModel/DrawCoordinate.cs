using RenveBex.ExtendType;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 座標を扱うクラス
    /// </summary>
    class DrawCoordinate
    {
        /// <summary>
        /// アクセス処理付きdoubleを宣言
        /// </summary>
        private XVDouble _x;
        /// <summary>
        /// アクセス処理付きdoubleを宣言
        /// </summary>
        private XVDouble _y;
        /// <summary>
        /// X座標を取得、設定するプロパティ
        /// </summary>
        public double X
        {
            get { return _x.Get(); }
            set { _x.Set(value); }
        }
        /// <summary>
        /// Y座標を取得、設定するプロパティ
        /// </summary>
        public double Y
        {
            get { return _y.Get(); }
            set { _y.Set(value); }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DrawCoordinate()
        {
            _x = new XVDouble();
            _y = new XVDouble();
        }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public DrawCoordinate(double x, double y)
            : this()
        {
            Set(x, y);
        }

        /// <summary>
        /// 引数付きコンストラクタ(アクセス処理付きdouble型)
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public DrawCoordinate(XVDouble x, XVDouble y)
        {
            // The given wrappers are stored rather than copied, so this point and the owner of
            // those wrappers read and write the same values.
            _x = x;
            _y = y;
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public DrawCoordinate(DrawCoordinate source)
            : this()
        {
            // Copies values into new wrappers, so the copy does not change along with the source.
            Set(source);
        }

        /// <summary>
        /// 値を設定する
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public void Set(double x, double y)
        {
            X = x; Y = y;
        }

        /// <summary>
        /// 値を設定する
        /// </summary>
        /// <param name="value">値</param>
        public void Set(DrawCoordinate value)
        {
            Set(value.X, value.Y);
        }
    }
}
