/*
 * Request message of type ViewLayout that carries an image ID, the view-area width and height, and
 * the requested layout code. All of these values are fixed at construction.
 */
using RenveBex.Notice;

namespace RenveBex.Request
{
    class RMViewLayout : RequestMessage
    {
        public uint ImageID { get; private set; }
        public int ViewAreaWidth { get; private set; }
        public int ViewAreaHeight { get; private set; }
        public LayoutCode Layout { get; private set; }

        public RMViewLayout(MessageManager<NoticeMessage> response_manager,
            uint image_id, int view_area_width, int view_area_height,
            LayoutCode layout) : base(response_manager)
        {
            Request = RequestCode.ViewLayout;
            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            Layout = layout;
        }
    }
}
