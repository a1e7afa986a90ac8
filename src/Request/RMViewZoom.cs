using RenveBex.Notice;

namespace RenveBex.Request
{
    /// <summary>
    /// Asks the data layer to change the zoom level of one image, given the current size of the
    /// view area.
    /// </summary>
    class RMViewZoom : RequestMessage
    {
        public uint ImageID { get; private set; }
        /// <summary>
        /// The view area size is sent with the zoom so the result can be fitted to what the screen
        /// can show.
        /// </summary>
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

    /// <summary>
    /// Asks the data layer to change the layout of one image within a view area of the given size.
    /// </summary>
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

    /// <summary>
    /// Asks the data layer to rename one image; the name is passed through unchanged, so an empty
    /// or null name reaches the receiver as it is.
    /// </summary>
    class RMImageRename : RequestMessage
    {
        public uint ImageID { get; private set; }
        public string ImageName { get; private set; }

        public RMImageRename(MessageManager<NoticeMessage> response_manager,
            uint image_id, string image_name) : base(response_manager)
        {
            Request = RequestCode.ImageRename;
            ImageID = image_id;
            ImageName = image_name;
        }
    }

    /// <summary>
    /// Asks the data layer to set how many duplicates one image has.
    /// </summary>
    class RMImageDuplicateCount : RequestMessage
    {
        public uint ImageID { get; private set; }
        public int DuplicateCount { get; private set; }

        public RMImageDuplicateCount(MessageManager<NoticeMessage> response_manager,
            uint image_id, int duplicate_count) : base(response_manager)
        {
            // The count is stored as given, so zero or a negative value reaches the receiver
            // unchecked.
            Request = RequestCode.ImageDuplicateCount;
            ImageID = image_id;
            DuplicateCount = duplicate_count;
        }
    }
}
