/*
 * Abstract base for value types that carry their own rounding rule, number of decimal places and
 * tolerance. Derived classes define conversion to int and double, setting from a string, int or
 * double, and the TypeCode they report.
 */
using System;

namespace RenveBex.ExtendType
{
    /// <summary>
    /// 拡張Value型の基底クラスです。
    /// 丸めの方法と精度を保持し、各型への変換を派生クラスに定義させます。
    /// </summary>
    abstract class ExtendValue
    {
        /// <summary>
        /// 丸めの方法を取得、設定します。
        /// </summary>
        public MidpointRounding RoundingMode { get; set; }

        /// <summary>
        /// 小数点以下の桁数を取得、設定します。
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// 許容誤差を取得、設定します。
        /// </summary>
        public double AccepableRange { get; set; }

        /// <summary>
        /// 整数に四捨五入する設定で初期化します。
        /// </summary>
        public ExtendValue()
        {
            // AwayFromZero takes a midpoint such as 2.5 to 3, where the library default ToEven
            // would give 2.
            RoundingMode = MidpointRounding.AwayFromZero;
            DecimalPlaces = 0;
            AccepableRange = 0;
        }

        /// <summary>
        /// コピーコンストラクタです。
        /// </summary>
        /// <param name="source">コピー元</param>
        public ExtendValue(ExtendValue source)
        {
            RoundingMode = source.RoundingMode;
            DecimalPlaces = source.DecimalPlaces;
            AccepableRange = source.AccepableRange;
        }

        public abstract int ToInt();

        public abstract double ToDouble();

        public abstract bool SetString(string value);

        public abstract bool SetInt(int value);

        public abstract bool SetDouble(double value);

        public abstract TypeCode GetTypeCode();
    }
}
