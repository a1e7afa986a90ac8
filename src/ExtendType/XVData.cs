using System;

namespace RenveBex.ExtendType
{
    /// <summary>
    /// ジェネリクス型として使用できる拡張Value型の抽象型クラスです。
    /// </summary>
    abstract class XVData<T> : ExtendValue where T : IConvertible, IComparable
    {
        #region Common field
        /// <summary>
        /// 値を返します。
        /// </summary>
        T _value { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// 初期の構造体メンバの変数の初期化を行います。
        /// </summary>
        public XVData() : base() { }

        /// <summary>
        /// コンストラクタです。
        /// 初期値をパラメータ指定により設定してオブジェクトを使用できるようにします。
        /// </summary>
        /// <param name="value">数値を指定します。</param>
        public XVData(T value)
            : this()
        {
            // This goes through the virtual Set, so a derived override of Set runs before the
            // derived constructor body.
            Set(value);
        }

        /// <summary>
        /// コンストラクタです。
        /// コピーコンストラクタ(複製)として、構造体のメンバ変数を置き換えます。
        /// </summary>
        /// <param name="source">必ず構造体オブジェクトを指定してください。</param>
        public XVData(XVData<T> source)
            : base(source)
        {
            // The copy takes _value directly and bypasses Set and any override of it.
            _value = source._value;
        }

        #endregion

        #region Public Method
        /// <summary>
        /// 変数の値を返します。
        /// </summary>
        /// <returns></returns>
        public virtual T Get()
        {
            // After the parameterless constructor this is default(T) until Set is called.
            return _value;
        }

        /// <summary>
        /// 変数に指定した値を設定します。
        /// </summary>
        /// <param name="value"></param>
        public virtual void Set(T value)
        {
            _value = value;
        }
        #endregion

        #region Virtual Method

        /// <summary>
        /// 格納しているデータの型を返します。
        /// </summary>
        /// <returns></returns>
        public override TypeCode GetTypeCode()
        {
            // If T is a reference type and no value was set, this throws NullReferenceException.
            return _value.GetTypeCode();
        }
        #endregion
    }
}
