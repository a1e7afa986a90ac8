/*
 * Notice message tagged NoticeCode.ImageRemove that carries only the ID of the image it refers to.
 */
namespace RenveBex.Notice
{
    class NMImageRemove : NoticeMessage
    {
        public uint ImageID { get; private set; }

        public NMImageRemove(uint image_id)
        {
            Notice = NoticeCode.ImageRemove;
            ImageID = image_id;
        }
    }
}
