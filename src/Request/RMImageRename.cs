/*
 * Request message of type ImageRename that carries an image ID and the new name for it. Both
 * values are read-only after construction.
 */
using RenveBex.Notice;

namespace RenveBex.Request
{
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
}
