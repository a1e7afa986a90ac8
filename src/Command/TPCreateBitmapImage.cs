/*
 * Carries the inputs for one bitmap-creation thread: an image ID, a width, a height and a margin,
 * all fixed at construction. The created image is handed back through the settable BitmapImage
 * property.
 */
using System.Drawing;

namespace RenveBex.Command
{
    /// <summary>
    /// ビットマップ画像作成スレッドのパラメータ
    /// </summary>
    class TPCreateBitmapImage : ThreadParameter
    {
        public uint ImageID { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Margin { get; private set; }
        /// <summary>
        /// 作成されたビットマップ画像
        /// </summary>
        public Image BitmapImage { get; set; }

        public TPCreateBitmapImage(uint image_id, int width, int height, int margin)
        {
            ImageID = image_id;
            Width = width;
            Height = height;
            Margin = margin;
        }
    }
}
