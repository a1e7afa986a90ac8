/*
 * Wraps a Bitmap of fixed size and pixel format with opacity and visibility settings and raw pixel
 * access. Lock must come before the indexer: it locks the bits into ImageData, the indexer
 * computes a byte pointer into them, and Unlock releases them; while unlocked the indexer yields
 * null. Dispose frees the bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace RenveBex.DrawSystem
{
    class ImageLayer : IDisposable
    {
        private PixelFormat _pixel_format;

        public unsafe byte* this[int x, int y]
        {
            get
            {
                byte* addr = null;

                if (ImageData != null)
                {
                    // Rows are Stride bytes apart and pixels PixelSize bytes, counted from the
                    // locked rectangle: with Stride 400 and 4-byte pixels, (3, 2) is Scan0 + 812.
                    addr = (byte*)ImageData.Scan0 + (ImageData.Stride * y + (x * PixelSize));
                }

                return addr;
            }
        }

        public Bitmap ImageBitmap { get; private set; }
        public BitmapData ImageData { get; private set; }
        public int PixelSize { get; private set; }
        public double Opacity { get; set; }
        public bool Visible { get; set; }


        public ImageLayer(int width, int height, PixelFormat pixel_format)
        {
            _pixel_format = pixel_format;

            ImageBitmap = new Bitmap(width, height, pixel_format);
            ImageData = null;
            PixelSize = Image.GetPixelFormatSize(pixel_format) / 8;
            Opacity = 1.0;
            Visible = true;
        }

        public void Dispose()
        {
            if (ImageBitmap != null)
            {
                ImageBitmap.Dispose();
            }
        }

        public void Lock(Rectangle rect)
        {
            if (ImageData == null)
            {
                // Locked read-only; a repeated Lock before Unlock is ignored, so the first
                // rectangle stays in effect.
                ImageData = ImageBitmap.LockBits(rect, ImageLockMode.ReadOnly, _pixel_format);
            }
        }

        public void Unlock()
        {
            if (ImageData != null)
            {
                ImageBitmap.UnlockBits(ImageData);
                ImageData = null;
            }
        }
    }
}
