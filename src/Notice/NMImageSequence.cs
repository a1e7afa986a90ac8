/*
 * A notice message of kind ImageSequence that carries an array of image IDs; the caller's array is
 * stored by reference, not copied.
 */
namespace RenveBex.Notice
{
    internal class NMImageSequence : NoticeMessage
    {
        /// <summary>
        /// 新しく割り当てたイメージ ID を管理する配列を取得します．
        /// </summary>
        public uint[] Sequnece
        {
            get;
            private set;
        }

        /// <summary>
        /// 新しいインスタンスを作成します．
        /// </summary>
        public NMImageSequence(uint[] sequence)
        {
            Notice = NoticeCode.ImageSequence;
            Sequnece = sequence;
        }
    }
}
