/*
 * Keeps an ordered list of ImageLayer objects and composites the visible ones onto an output.
 * Combine does this with GDI+ drawing, and _Combine does it by blending bytes directly in a locked
 * bitmap. Layers are composited in the order they were added, so each later layer lands over the
 * earlier ones. Both methods use the same rectangle in the source and the output, so nothing is
 * scaled or offset. Dispose disposes each held layer but leaves the list as it is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;


namespace RenveBex.DrawSystem
{
    internal class ImageLayers : IDisposable
    {
        /// <summary>
        /// 保持している ImageLayer オブジェクトをすべて強制的に破棄する
        /// </summary>
        public void Dispose()
        {
            foreach (ImageLayer layer in _layers)
            {
                layer.Dispose();
            }
        }

        /// <summary>
        /// 　Layer を末尾に追加する
        /// </summary>
        /// <param name="layer">追加する Layer</param>
        public void Add(ImageLayer layer)
        {
            _layers.Add(layer);
        }

        /// <summary>
        /// Draws the (x, y, width, height) region of each visible layer's bitmap onto g at the same
        /// position. A layer whose Opacity is below 1 goes through a colour matrix that keeps red,
        /// green and blue and multiplies alpha by the opacity; for example, 0.4 turns a pixel alpha
        /// of 255 into 102. Any other layer is drawn as is.
        /// </summary>
        public void Combine(Graphics g, int x, int y, int width, int height)
        {
            foreach (ImageLayer layer in _layers)
            {
                if (layer.Visible)
                {
                    if (layer.Opacity < 1)
                    {
                        ColorMatrix color_matrix = new ColorMatrix();
                        color_matrix.Matrix00 = 1;
                        color_matrix.Matrix11 = 1;
                        color_matrix.Matrix22 = 1;
                        color_matrix.Matrix33 = (float)layer.Opacity;
                        color_matrix.Matrix44 = 1;

                        using (ImageAttributes image_attributes = new ImageAttributes())
                        {
                            image_attributes.SetColorMatrix(color_matrix);

                            g.DrawImage(
                                layer.ImageBitmap,              // 送信元イメージ
                                new Rectangle(x, y, width, height), // ストレッチ後サイズ
                                x, y,                           // 送信元の左座標，上座標
                                width, height,                  // 送信元の横，高さ
                                GraphicsUnit.Pixel,
                                image_attributes);
                        }
                    }
                    else
                    {
                        g.DrawImage(
                            layer.ImageBitmap,              // 送信元イメージ
                            new Rectangle(x, y, width, height), // ストレッチ後サイズ
                            x, y,                           // 送信元の左座標，上座標
                            width, height,                  // 送信元の横，高さ
                            GraphicsUnit.Pixel);
                    }
                }
            }
        }

        /// <summary>
        /// Blends the visible layers directly into the bytes of output_image inside rect. Only the
        /// first three bytes of each pixel (blue, green and red in 32-bit ARGB memory order) are
        /// written, and the output's alpha byte keeps its value. A layer pixel takes part only when
        /// its alpha byte is non-zero. Its alpha value does not otherwise weight the blend; the
        /// weight comes from Opacity.
        /// </summary>
        public unsafe void _Combine(Bitmap output_image, int x, int y, int width, int height)
        {
            Rectangle rect = new Rectangle(x, y, width, height);
            BitmapData output_data = output_image.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            // Bytes per pixel of the locked data: 32 bits / 8 = 4 for the ARGB format, whatever
            // the bitmap's own format.
            int output_bpp = Image.GetPixelFormatSize(output_data.PixelFormat) / 8;
            // These are the bytes at the end of each locked row after the pixels, since Stride can
            // be larger than width times bytes per pixel; they are added to p after each row so p
            // starts the next row correctly.
            int output_padding = output_data.Stride - width * output_bpp;

            foreach (ImageLayer layer in _layers)
            {
                if (layer.Visible)
                {
                    // Lock is paired with Unlock at the end of this layer's pass, and ImageData is
                    // read only between the two while the output stays locked.
                    layer.Lock(rect);

                    int layer_bpp = Image.GetPixelFormatSize(layer.ImageBitmap.PixelFormat) / 8;
                    // This is the same row skip as output_padding, but taken from the layer's own
                    // stride and pixel size.
                    int layer_padding = layer.ImageData.Stride - width * layer_bpp;

                    // Both locked areas start at the rectangle's top-left pixel.
                    byte* p, q;
                    p = (byte*)(void*)output_data.Scan0;
                    q = (byte*)(void*)layer.ImageData.Scan0;

                    for (int yy = 0; yy < height; ++yy)
                    {
                        for (int xx = 0; xx < width; ++xx)
                        {
                            if (*(q + 3) > 0)   // アルファチャンネルが 0 より大きいか判定
                            {
                                // Opacity is rounded down to steps: 1 or more copies the layer;
                                // [0.75, 1) gives 1/4 output plus 3/4 layer; [0.5, 0.75) gives an
                                // even mix; [0.25, 0.5) gives 3/4 output plus 1/4 layer; below
                                // 0.25 the output is untouched. Shifting before adding keeps each
                                // sum within a byte; for example, output 200 and layer 100 at 0.8
                                // give 50 + 50 + 25 = 125.
                                if (layer.Opacity >= 1)
                                {
                                    *p = *q;
                                    *(p + 1) = *(q + 1);
                                    *(p + 2) = *(q + 2);
                                }
                                else if (0.75 <= layer.Opacity)
                                {
                                    *p = (byte)((*p >> 2) + (*q >> 1) + (*q >> 2));
                                    *(p + 1) = (byte)((*(p + 1) >> 2) + (*(q + 1) >> 1) + (*(q + 1) >> 2));
                                    *(p + 2) = (byte)((*(p + 2) >> 2) + (*(q + 2) >> 1) + (*(q + 2) >> 2));
                                }
                                else if (0.5 <= layer.Opacity)
                                {
                                    *p = (byte)((*p >> 1) + (*q >> 1));
                                    *(p + 1) = (byte)((*(p + 1) >> 1) + (*(q + 1) >> 1));
                                    *(p + 2) = (byte)((*(p + 2) >> 1) + (*(q + 2) >> 1));
                                }
                                else if (0.25 <= layer.Opacity)
                                {
                                    *p = (byte)((*p >> 1) + (*p >> 2) + (*q >> 2));
                                    *(p + 1) = (byte)((*(p + 1) >> 1) + (*(p + 1) >> 2) + (*(q + 1) >> 2));
                                    *(p + 2) = (byte)((*(p + 2) >> 1) + (*(p + 2) >> 2) + (*(q + 2) >> 2));
                                }
                            }

                            // Each pointer advances by its own pixel size, so the layer and output
                            // strides are walked independently.
                            p += output_bpp;
                            q += layer_bpp;
                        }

                        p += output_padding;
                        q += layer_padding;
                    }

                    layer.Unlock();
                }
            }

            // The output is unlocked only after every layer is done, so all blends land in the
            // same locked buffer.
            output_image.UnlockBits(output_data);
        }

        /// <summary>
        /// This is the compositing order for both combine methods: index 0 is drawn first and ends
        /// up underneath.
        /// </summary>
        private List<ImageLayer> _layers = new List<ImageLayer>();
    }
}
