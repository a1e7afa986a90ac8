/*
 * Request message of type ColorSub that carries one palette colour index, fixed at construction.
 */
namespace RenveBex.Request
{
    class RMColorSub : RequestMessage
    {
        // 色番号
        public byte ColorIndex
        {
            get;
            // The private setter keeps the index read-only once the request is built.
            private set;
        }

        // コンストラクタ
        public RMColorSub(MessageManager<Notice.NoticeMessage> response_manager, byte color_index)
            : base(response_manager)
        {
            Request = RequestCode.ColorSub;

            ColorIndex = color_index;
        }
    }
}
