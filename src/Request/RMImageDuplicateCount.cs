/*
 * Request message of type ImageDuplicateCount that carries a target image ID and a new animation
 * duplicate-draw count. Both values are read-only after construction.
 */
using RenveBex.Notice;

namespace RenveBex.Request
{
    class RMImageDuplicateCount : RequestMessage
    {
        public uint ImageID { get; private set; }
        public int DuplicateCount { get; private set; }

        public RMImageDuplicateCount(MessageManager<NoticeMessage> response_manager,
            uint image_id, int duplicate_count) : base(response_manager)
        {
            Request = RequestCode.ImageDuplicateCount;
            ImageID = image_id;
            DuplicateCount = duplicate_count;
        }
    }
}
