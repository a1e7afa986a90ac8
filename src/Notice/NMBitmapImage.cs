/*
 * Notice message of kind BitmapImageCreate carrying an image ID and an Image; the constructor
 * stores both references as given.
 */
using System.Drawing;

namespace RenveBex.Notice
{
    // 通知メッセージ「Bitmapイメージ作成」

    class NMBitmapImage : NoticeMessage
    {
        // 表示域画像ID
        public uint ImageID { get; private set; }

        // イメージオブジェクト
        public Image Image { get; private set; }


        // インスタンス初期化

        public NMBitmapImage(uint image_id, Image image)
        {
            // 通知コマンド
            Notice = NoticeCode.BitmapImageCreate;

            ImageID = image_id;
            Image = image;
        }
    }
}
