/*
 * Carries one view-refresh request: the image ID and view area size, with the reply queue passed
 * to the base message.
 */
namespace RenveBex.Request
{
    class RMViewRefresh : RequestMessage
    {
        public uint ImageID
        {
            get;
            private set;
        }

        public int ViewAreaWidth
        {
            get;
            private set;
        }

        public int ViewAreaHeight
        {
            get;
            private set;
        }

        public RMViewRefresh(MessageManager<Notice.NoticeMessage> response_manager, uint image_id, int view_area_width, int view_area_height)
            : base(response_manager)
        {
            // The request code tells a handler which message type this is; the values cannot
            // change once built.
            Request = RequestCode.ViewRefresh;

            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
        }
    }
}
