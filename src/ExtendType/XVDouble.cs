using System;

namespace RenveBex.ExtendType
{
    /// <summary>
    /// XVDouble クラスは XV から派生した double 用のクラスです。
    /// 精度を指定し四捨五入を行います。
    /// デフォルトは、DecimalPlaces プロパティを 6 としています。
    /// </summary>
    class XVDouble : XVData<double>
    {
        /// <summary>
        /// XVDoubleクラスの新しいインスタンスを初期化します。
        /// </summary>
        public XVDouble()
        {
            // Halves are rounded away from zero, so 0.0000005 becomes 0.000001 rather than
            // rounding to even.
            RoundingMode = MidpointRounding.AwayFromZero;
            DecimalPlaces = 6;
            // The tolerance follows the precision: with 6 places it is 10^-6, that is 0.000001.
            AccepableRange = Math.Pow(10, -DecimalPlaces);
        }

        /// <summary>
        /// 指定した値でXVDoubleクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="value">Tをあたえます。</param>
        public XVDouble(double value)
            : this()
        {
            // Goes through Set so a value given to the constructor is rounded like any later
            // value.
            Set(value);
        }

        /// <summary>
        /// コピー元のXVDoubleクラスでXVDoubleクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="source">XVDoubleクラスのインスタンスをあたえます。</param>
        public XVDouble(XVDouble source)
            : base(source)
        {
        }

        /// <summary>
        /// 値を設定します。
        /// </summary>
        /// <param name="value">double型の値をあたえます。</param>
        public override void Set(double value)
        {
            // Every stored value is rounded here, so Get always returns a value with at most
            // DecimalPlaces digits.
            base.Set(Math.Round(value, DecimalPlaces, RoundingMode));
        }

        /// <summary>
        /// 値から文字列を作成します。
        /// </summary>
        /// <returns>double型の値が string 型に変換されて返ります。</returns>
        public override string ToString()
        {
            // The format string matches the precision: 6 places gives "F6", so 1.5 prints as
            // "1.500000".
            string format = string.Format("F{0}", DecimalPlaces);
            return Get().ToString(format);
        }

        /// <summary>
        /// 値から int 型の数値を作成します。
        /// </summary>
        /// <returns>int 型の数値を返します。</returns>
        public override int ToInt()
        {
            // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            return (int)Get();
        }

        /// <summary>
        /// 値から double 型の数値を作成します。
        /// </summary>
        /// <returns><see cref="RenveBex.ExtendType.XVDouble"/>の値が初期化された
        /// double型の値が返ります。</returns>
        public override double ToDouble()
        {
            // 内部でラウンディングされた値を返すため同じ値を返す。
            return Get();
        }

        /// <summary>
        /// 指定された文字列を double 型の値に変換し、
        /// <see cref="RenveBex.ExtendType.XVDouble"/>の値を初期化します。
        /// </summary>
        /// <param name="value">文字列表記の数値をあたえます。</param>
        /// <returns>文字列が数値に変換できたら true が返ります。
        /// 変換できなかったら false が返ります。</returns>
        public override bool SetString(string value)
        {
            double temp = 0;
            bool ret = double.TryParse(value, out temp);
            // Set runs even when parsing fails, so unparsable text stores 0 and the method returns
            // false.
            Set(temp);
            return ret;
        }

        /// <summary>
        /// 指定された int 型の値を double 型の値に変換し、
        /// <see cref="RenveBex.ExtendType.XVDouble"/>の値を初期化します。
        /// </summary>
        /// <param name="value">数値をあたえます。</param>
        /// <returns>常に true が返ります。</returns>
        public override bool SetInt(int value)
        {
            Set(value);
            return true;
        }

        /// <summary>
        /// 指定された double 型の値を初期値として、
        /// <see cref="RenveBex.ExtendType.XVDouble"/>の値を初期化し
        /// ます。
        /// </summary>
        /// <param name="value">初期値をあたえます。</param>
        /// <returns>常に true が返ります。</returns>
        public override bool SetDouble(double value)
        {
            Set(value);
            return true;
        }
    }
}
