/*
 * Mutable holder for a single IsCompleted flag that starts false and can be set by any holder.
 */
namespace RenveBex
{
    class ThreadParameter
    {
        /// <summary>
        /// 完了したかを取得、設定するプロパティ
        /// </summary>
        public bool IsCompleted { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ThreadParameter()
        {
            IsCompleted = false;
        }
    }
}
