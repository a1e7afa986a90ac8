/*
 * Request tagged RequestCode.ViewZoom for the image with the given ID, carrying the view area's
 * width and height and an integer zoom Level. The response manager goes to the base constructor,
 * and all values are fixed at construction.
 */
using RenveBex.Notice;

namespace RenveBex.Request
{
    class RMViewZoom : RequestMessage
    {
        public uint ImageID { get; private set; }
        public int ViewAreaWidth { get; private set; }
        public int ViewAreaHeight { get; private set; }
        public int Level { get; private set; }

        public RMViewZoom(MessageManager<NoticeMessage> response_manager,
            uint image_id, int view_area_width, int view_area_height,
            int level) : base(response_manager)
        {
            Request = RequestCode.ViewZoom;
            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            Level = level;
        }
    }
}
