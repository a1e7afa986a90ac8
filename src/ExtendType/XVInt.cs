using System;

namespace RenveBex.ExtendType
{
    /// <summary>
    /// int型を扱う拡張値クラス
    /// </summary>
    class XVInt : XVData<int>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XVInt() : base() { }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value"></param>
        public XVInt(int value) : this() { Set(value); }
        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="source"></param>
        public XVInt(XVInt source) : base(source) { }
        /// <summary>
        /// 文字列に変換するメソッド
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Get().ToString();
        }
        /// <summary>
        /// int型に変換するメソッド
        /// </summary>
        /// <returns></returns>
        public override int ToInt()
        {
            return Get();
        }
        /// <summary>
        /// double型に変換するメソッド
        /// </summary>
        /// <returns></returns>
        public override double ToDouble()
        {
            return Get();
        }
        /// <summary>
        /// 文字列から値をセットするメソッド
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool SetString(string value)
        {
            int work = 0;
            // On a parse failure TryParse leaves work at 0, so bad text sets the value to 0 and
            // returns false.
            bool conv = int.TryParse(value, out work);
            Set(work);
            return conv;
        }
        /// <summary>
        /// int型から値をセットするメソッド
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool SetInt(int value)
        {
            Set(value);
            return true;
        }
        /// <summary>
        /// double型から値をセットするメソッド
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool SetDouble(double value)
        {
            // Rounded with the configured decimal places and mode before truncating to int, e.g.
            // 2.5 with away-from-zero rounding gives 3.
            Set((int)Math.Round(value, DecimalPlaces, RoundingMode));
            return true;
        }
    }
}
