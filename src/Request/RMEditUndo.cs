/*
 * A request message of kind EditUndo for one image. It carries the image ID and the width and
 * height of the view area, and hands the response manager to the RequestMessage base. Every value
 * is fixed at construction because the setters are private, and none is checked.
 */
namespace RenveBex.Request
{
    using RenveBex.Notice;

    internal class RMEditUndo : RequestMessage
    {
        /// <summary>
        /// 表示対象のイメージ ID を取得します．
        /// </summary>
        public uint ImageID
        {
            get;
            private set;
        }

        /// <summary>
        /// 背景となるビューの横幅を取得します．
        /// </summary>
        public int ViewAreaWidth
        {
            get;
            private set;
        }

        /// <summary>
        /// 背景となるビューの高さを取得します．
        /// </summary>
        public int ViewAreaHeight
        {
            get;
            private set;
        }

        /// <summary>
        /// 新しいインスタンスを生成します．
        /// </summary>
        public RMEditUndo(MessageManager<NoticeMessage> response_manager, uint image_id, int view_area_width, int view_area_height)
            : base(response_manager)
        {
            Request = RequestCode.EditUndo;
            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
        }
    }
}
