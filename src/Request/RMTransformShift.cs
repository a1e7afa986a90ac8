/*
 * A request message of kind TransformShift that carries the target image ID, the view area's width
 * and height, and a ShiftDirection. The response manager goes to the RequestMessage base. All
 * values are set once in the constructor and are not checked.
 */
namespace RenveBex.Request
{
    using RenveBex.Notice;

    internal class RMTransformShift : RequestMessage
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
        /// This is the same ShiftDirection type that CmdPaint.ShiftRow branches on to choose a row
        /// or column rotation.
        /// </summary>
        public ShiftDirection Direction
        {
            get;
            private set;
        }

        /// <summary>
        /// 新しいインスタンスを生成します．
        /// </summary>
        public RMTransformShift(MessageManager<NoticeMessage> response_manager, uint image_id, int view_area_width, int view_area_height, ShiftDirection direction)
            : base(response_manager)
        {
            Request = RequestCode.TransformShift;
            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            Direction = direction;
        }
    }
}
