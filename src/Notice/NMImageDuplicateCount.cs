/*
 * Notice message that carries an image ID and a duplicate count, tagged with
 * NoticeCode.ImageDuplicateCount.
 */
using RenveBex.Operation;
using RenveBex.FileInterface;

namespace RenveBex.Notice
{
    internal class NMImageDuplicateCount : NoticeMessage
    {
        public uint ImageID { get; private set; }
        public int DuplicateCount { get; private set; }

        public NMImageDuplicateCount(uint image_id, int duplicate_count)
        {
            this.Notice = NoticeCode.ImageDuplicateCount;
            ImageID = image_id;
            DuplicateCount = duplicate_count;
        }
    }
};
