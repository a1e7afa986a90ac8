namespace RenveBex.Notice
{
    /// <summary>
    /// Image-Rename 通知メッセージクラス
    /// </summary>
    class NMImageRename : NoticeMessage
    {
        /// <summary>
        /// 表示域画像ID
        /// </summary>
        public uint ImageID { get; private set; }
        /// <summary>
        /// 画像の名前
        /// </summary>
        public string ImageName { get; private set; }


        /// <summary>
        /// Image-Rename 通知メッセージのインスタンスを作成します。
        /// </summary>
        /// <param name="image_id">表示域画像ID</param>
        /// <param name="image_name">画像の名前</param>
        public NMImageRename(uint image_id, string image_name)
        {
            // The code tells the receiver which image to rename and gives the new name.
            Notice = NoticeCode.ImageRename;

            ImageID = image_id;
            ImageName = image_name;
        }
    }
}
