/*
 * Request tagged RequestCode.PaintLine that describes one line segment from (X1, Y1) to (X2, Y2)
 * on the image with the given ID. It also carries the view area's width and height and a
 * single-byte Color value. The base constructor keeps the response manager, and every other value
 * is set only here because the setters are private.
 */
using RenveBex.Notice;

namespace RenveBex.Request
{
    class RMPaintLine : RequestMessage
    {
        public uint ImageID { get; private set; }
        public int ViewAreaWidth { get; private set; }
        public int ViewAreaHeight { get; private set; }
        public double X1 { get; private set; }
        public double Y1 { get; private set; }
        public double X2 { get; private set; }
        public double Y2 { get; private set; }
        public byte Color { get; private set; }

        public RMPaintLine(MessageManager<NoticeMessage> response_manager,
            uint image_id, int view_area_width, int view_area_height,
            double x1, double y1, double x2, double y2,
            byte color) : base(response_manager)
        {
            Request = RequestCode.PaintLine;
            ImageID = image_id;
            ViewAreaWidth = view_area_width;
            ViewAreaHeight = view_area_height;
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
            Color = color;
        }
    }
}
