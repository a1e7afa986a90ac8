namespace RenveBex.Notice
{
    /// <summary>
    /// 進捗表示を通知する通知メッセージクラス
    /// </summary>
    class NMProgressShow : NoticeMessage
    {
        /// <summary>
        /// 表示する情報
        /// </summary>
        public string Info { get; private set; }
        /// <summary>
        /// 進捗度の取得元
        /// </summary>
        public ProgressCounterCode CounterType { get; private set; }
        /// <summary>
        /// 要求キューの進捗度を表示するコンストラクタ
        /// </summary>
        /// <param name="info"></param>
        public NMProgressShow(string info)
            : this(info, ProgressCounterCode.Request)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info"></param>
        /// <param name="counter_type"></param>
        public NMProgressShow(string info, ProgressCounterCode counter_type)
        {
            Notice = NoticeCode.ProgressShow;
            Info = info;
            CounterType = counter_type;
        }
    }
}
