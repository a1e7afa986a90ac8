using System;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 履歴の親クラス
    /// </summary>
    [Serializable]
    class HistoryItem : IKeyItem, IChildKeyItem
    {
        /// <summary>
        /// データタイプ
        /// </summary>
        public HistoryDataCode HistoryDataType { get; protected set; }
        /// <summary>
        /// 親データのID
        /// </summary>
        public uint ParentID { get; set; }
        /// <summary>
        /// 自分のID
        /// </summary>
        public uint ID { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HistoryItem()
        {
            // uint.MaxValue marks both IDs as not yet assigned, so an item that has not been
            // registered can be told apart from one with ID 0.
            HistoryDataType = HistoryDataCode.None;
            ParentID = uint.MaxValue;
            ID = uint.MaxValue;
        }
    }
}
