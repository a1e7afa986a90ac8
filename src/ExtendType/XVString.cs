namespace RenveBex.ExtendType {
    /// <summary>
    /// 文字列データ保持クラス
    /// </summary>
    internal class XVString : XVData<string> {


        /// <summary>
        /// 文字列データ保持クラスを生成します。
        /// </summary>
        public XVString()
            : base() {
        }

        /// <summary>
        /// オブジェクトを指定して、文字列データ保持クラスを生成します。
        /// </summary>
        /// <param name="value">格納するデータ</param>
        public XVString(string value)
            : this() {
            Set(value);
        }

        /// <summary>
        /// ソースオブジェクトから、文字列データ保持クラスを生成します。
        /// </summary>
        /// <param name="source">コピーされるソースオブジェクト</param>
        public XVString(XVString source)
            : base(source) {
        }

        /// <summary>
        /// 文字列に変換して返却します。
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString() {
            return Get();
        }

        /// <summary>
        /// 整数値に変換して返却します。
        /// </summary>
        /// <returns>整数値（変換できなかったときは 0）</returns>
        public override int ToInt() {
            int ret = 0;
            // Parsing uses the current culture. Any text that cannot be parsed, including null,
            // yields 0, which cannot be told apart from a stored "0".
            int.TryParse(Get(), out ret);
            return ret;
        }

        /// <summary>
        /// 浮動小数点数値に変換して返却します。
        /// </summary>
        /// <returns>浮動小数点数値（変換できなかったときは 0.0）</returns>
        public override double ToDouble() {
            double ret = 0.0;
            // Failure yields 0.0. The decimal separator follows the current culture, so text saved
            // under one culture may not read back under another.
            double.TryParse(Get(), out ret);
            return ret;
        }

        /// <summary>
        /// 文字列に変換して保存します。
        /// </summary>
        /// <param name="value">文字列</param>
        /// <returns>true = 成功 / false = 失敗</returns>
        public override bool SetString(string value) {
            Set(value);
            return true;
        }

        /// <summary>
        /// 整数値に変換して保存します。
        /// </summary>
        /// <param name="value">整数値</param>
        /// <returns>true = 成功 / false = 失敗</returns>
        public override bool SetInt(int value) {
            // Stored as text; ToInt reads any int back unchanged.
            Set(value.ToString());
            return true;
        }

        /// <summary>
        /// 浮動小数点数値に変換して保存します。
        /// </summary>
        /// <param name="value">浮動小数点数値</param>
        /// <returns>true = 成功 / false = 失敗</returns>
        public override bool SetDouble(double value) {
            Set(value.ToString());
            return true;
        }
    }
}
