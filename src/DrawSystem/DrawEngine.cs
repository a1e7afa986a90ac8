/*
 * Renders a pixel-grid design with GDI+ and converts between real drawing coordinates and screen
 * points. Initialize creates two bitmaps used as a double buffer, plus transparent layers.
 * DrawFigures and the Overwrite methods paint pixel cells and the grid onto those layers.
 * MakeImage clears the edit buffer to the side's background, adds the base line, combines the
 * layers and swaps buffers, and DrawImageBuffer copies the shown buffer, optionally faded, to a
 * target Graphics. Each drawn figure becomes a GraphicsPath through the AppendPath family, which
 * reads scale, origin, layout and left/right side from ImageData.EnvDisplay at call time;
 * Initialize must run before any drawing or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using RenveBex.DataModel;
using RenveBex.ExtendType;

namespace RenveBex.DrawSystem
{
    /// <summary>
    /// 絵を描くクラス
    /// </summary>
    internal class DrawEngine : IDisposable
    {
        /// <summary>
        /// 小数点以下の表示桁数
        /// </summary>
        private const int DECIMAL_PLACES = 4;

        /// <summary>
        /// 小数点以下の表示桁数決定時の補正値
        /// </summary>
        private const double FUDGE_FACTOR = 0.0001;

        /// <summary>
        /// ビットマップバッファ
        /// </summary>
        private Bitmap[] _image_buffer;

        /// <summary>
        /// 編集中のビットマップバッファ
        /// </summary>
        private int _edit_index;

        /// <summary>
        /// 表示中のビットマップバッファ
        /// </summary>
        private int _disp_index;

        /// <summary>
        /// 描画レイヤー
        /// </summary>
        private ImageLayers _layers;

        /// <summary>
        /// スケッチ描画レイヤー
        /// </summary>
        private ImageLayer _sketch_layer;

        /// <summary>
        /// ピクセル描画レイヤー
        /// </summary>
        private ImageLayer _pixel_layer;

        /// <summary>
        /// グリッド描画レイヤー
        /// </summary>
        private ImageLayer _grid_layer;

        // 図面データ
        private ImagePackage ImageData { get; set; }

        /// <summary>
        /// 絵を描くクラスのコンストラクタ
        /// </summary>
        /// <param name="image_data">図面データ</param>
        public DrawEngine(ImagePackage image_data)
        {
            // Nothing is cached from the settings here: every conversion and drawing step reads
            // ImageData.EnvDisplay when it runs, which is what lets MakePixelBitmap redirect them
            // by swapping that property.
            this.ImageData = image_data;
        }

        /// <summary>
        /// リソースを解放する
        /// </summary>
        public void Dispose()
        {
            // The sketch layer is held apart from _layers, which holds the pixel and grid layers,
            // so it is released by its own call.
            _layers.Dispose();
            _sketch_layer.Dispose();

            // Releases both double-buffer bitmaps created by Initialize.
            if (_image_buffer != null)
            {
                foreach (var bitmap in _image_buffer)
                {
                    bitmap.Dispose();
                }
            }
        }

        /// <summary>
        /// 絵を描くクラスを初期化する
        /// </summary>
        public void Initialize()
        {
            // Buffers and layers are sized to the largest display area rather than the current
            // view, so the view can change size within these limits without new bitmaps.
            var width = ImageData.EnvDisplay.MaximumWidth;
            var height = ImageData.EnvDisplay.MaximumHeight;

            // The buffers are opaque 24-bit images because each MakeImage clears the whole buffer
            // before drawing; the layers are 32-bit ARGB so their cleared areas stay transparent
            // and let lower content show when combined.
            var bitmap_first = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            var bitmap_second = new Bitmap(width, height, PixelFormat.Format24bppRgb);

            _image_buffer = new Bitmap[] { bitmap_first, bitmap_second };

            // The two indices always hold opposite values, 0 and 1: MakeImage draws into the edit
            // buffer and then swaps them, so DrawImageBuffer shows the last finished frame rather
            // than the one being drawn.
            _edit_index = 0;
            _disp_index = 1;

            // All three layers are created here, but only the pixel and grid layers are added to
            // _layers below, pixel first and then grid, so MakeImage combines only those two.
            _sketch_layer = new ImageLayer(width, height, PixelFormat.Format32bppArgb);
            _pixel_layer = new ImageLayer(width, height, PixelFormat.Format32bppArgb);
            _grid_layer = new ImageLayer(width, height, PixelFormat.Format32bppArgb);

            _layers = new ImageLayers();
            _layers.Add(_pixel_layer);
            _layers.Add(_grid_layer);
        }

        /// <summary>
        /// 描画済みのビットマップを描画バッファに転送し、図面を描画する
        /// </summary>
        /// <param name="opacity">不透明度</param>
        /// <param name="g">描画先のグラフィックス</param>
        public void DrawImageBuffer(double opacity, Graphics g)
        {
            // The lock is on the bitmap object itself, the same kind of lock MakeImage takes on
            // its edit buffer while drawing, so copying and redrawing one bitmap do not overlap.
            var bitmap = _image_buffer[_disp_index];
            lock (bitmap)
            {
                // Source and destination rectangles have the same size, so the buffer is copied
                // one to one with no scaling, anchored at the target's 0,0.
                var rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

                // Only a fade below full opacity goes through ImageAttributes; at 1.0 or above the
                // plain copy is used.
                if (opacity < 1.0)
                {
                    // An identity matrix except Matrix33, which multiplies alpha by the opacity:
                    // with opacity 0.4 the buffer's full alpha of 255 becomes about 102, so the
                    // frame is blended at 40% over what g already holds.
                    var color_matrix = new ColorMatrix();
                    color_matrix.Matrix00 = 1;
                    color_matrix.Matrix11 = 1;
                    color_matrix.Matrix22 = 1;
                    color_matrix.Matrix33 = (float)opacity;
                    color_matrix.Matrix44 = 1;

                    using (var image_attributes = new ImageAttributes())
                    {
                        image_attributes.SetColorMatrix(color_matrix);

                        g.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, image_attributes);
                    }
                }
                else
                {
                    g.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// 図面を作成し、ビットマップバッファに保存する
        /// </summary>
        /// <param name="view_area_width">表示領域の幅</param>
        /// <param name="view_area_height">表示領域の高さ</param>
        public void MakeImage(int view_area_width, int view_area_height)
        {
            // The whole frame is built while holding the edit buffer's lock.
            lock (_image_buffer[_edit_index])
            {
                using (var g = Graphics.FromImage(_image_buffer[_edit_index]))
                {
                    g.SmoothingMode = ImageData.EnvDisplay.ImageQuality;
                    
                    //背景色
                    var back_color = ImageData.EnvDisplay.Position == ViewPosition.RightSide ? ImageData.Parent.EnvDesigner.RightSideBackgroundColor : ImageData.Parent.EnvDesigner.LeftSideBackgroundColor;
                    // The right and left views have separate background colors, chosen by
                    // EnvDisplay.Position; clearing first erases the frame this buffer held from
                    // two calls ago.
                    ClearImage(g, back_color);

                    // The base line is optional and is drawn straight onto the buffer before the
                    // layers, so pixels and grid cover it where they are opaque.
                    if (ImageData.Parent.BaseLine != null)
                    {
                        DrawBaseLineFigure(g);
                    }

                    // The layers are combined using the view area size passed in, not the buffer's
                    // full maximum size.
                    _layers.Combine(g, 0, 0, view_area_width, view_area_height);
                }
            }

            // The swap comes after the frame is finished, making it the shown buffer; the next
            // call draws into the older one.
            var temp = _disp_index;
            _disp_index = _edit_index;
            _edit_index = temp;
        }

        /// <summary>
        /// 表示点の座標を実数値の座標に変換する
        /// </summary>
        /// <param name="display_x">表示点のX座標</param>
        /// <param name="display_y">表示点のY座標</param>
        /// <param name="real_x">X座標の実数値</param>
        /// <param name="real_y">Y座標の実数値</param>
        public void GetRealCoordinate(float display_x, float display_y, out double real_x, out double real_y)
        {
            // X goes through the side-aware inverse, so a point on a mirrored left view maps back
            // to the real X it was drawn from; Y needs no side handling.
            real_x = RealX_ConsiderView(display_x);
            real_y = RealY(display_y);
        }

        /// <summary>
        /// 表示点の座標を実数値の座標に変換する
        /// </summary>
        /// <param name="display_x">表示点のX座標</param>
        /// <param name="display_y">表示点のY座標</param>
        /// <param name="real_x">X座標の実数値</param>
        /// <param name="real_y">Y座標の実数値</param>
        public void GetRealCoordinate(int display_x, int display_y, out double real_x, out double real_y)
        {
            // Integer screen points are widened to float and converted by the float overload.
            GetRealCoordinate((float)display_x, (float)display_y, out real_x, out real_y);
        }

        /// <summary>
        /// 表示の大きさを実数値の大きさに変換する
        /// </summary>
        /// <param name="display_width">表示の幅</param>
        /// <param name="display_height">表示の高さ</param>
        /// <param name="real_width">実数の幅</param>
        /// <param name="real_height">実数の高さ</param>
        public void GetRealSize(float display_width, float display_height, out double real_width, out double real_height)
        {
            // Sizes are only divided by the scale factors, with no origin and no mirroring: with
            // FactorX 2, a width of 30 screen pixels is 15 real units on either side.
            real_width = RealWidth(display_width);
            real_height = RealHeight(display_height);
        }

        /// <summary>
        /// 表示の大きさを実数値の大きさに変換する
        /// </summary>
        /// <param name="display_width">表示の幅</param>
        /// <param name="display_height">表示の高さ</param>
        /// <param name="real_width">実数の幅</param>
        /// <param name="real_height">実数の高さ</param>
        public void GetRealSize(int display_width, int display_height, out double real_width, out double real_height)
        {
            // Integer sizes are widened to float and converted by the float overload.
            GetRealSize((float)display_width, (float)display_height, out real_width, out real_height);
        }

        /// <summary>
        /// 実数値の座標を表示点の座標に変換する
        /// </summary>
        /// <param name="real_x">X座標の実数値</param>
        /// <param name="real_y">Y座標の実数値</param>
        /// <param name="display_x">表示点のX座標</param>
        /// <param name="display_y">表示点のY座標</param>
        public void GetDisplayPoint(double real_x, double real_y, out float display_x, out float display_y)
        {
            // The forward mapping of GetRealCoordinate: X is mirrored on the left side, and Y is
            // flipped so real Y grows upward while screen Y grows downward.
            display_x = DispX_ConsiderView(real_x);
            display_y = DispY(real_y);
        }

        /// <summary>
        /// 実数値の座標を表示点の座標に変換する
        /// </summary>
        /// <param name="real_x">X座標の実数値</param>
        /// <param name="real_y">Y座標の実数値</param>
        /// <param name="display_x">表示点のX座標</param>
        /// <param name="display_y">表示点のY座標</param>
        public void GetDisplayPoint(double real_x, double real_y, out int display_x, out int display_y)
        {
            float temp_x, temp_y;
            GetDisplayPoint(real_x, real_y, out temp_x, out temp_y);
            // The cast truncates toward zero rather than rounding: 12.7 becomes 12 and -3.7
            // becomes -3.
            display_x = (int)temp_x;
            display_y = (int)temp_y;
        }

        /// <summary>
        /// 実数値の大きさを表示の大きさに変換する
        /// </summary>
        /// <param name="real_width">実数の幅</param>
        /// <param name="real_height">実数の高さ</param>
        /// <param name="display_width">表示の幅</param>
        /// <param name="display_height">表示の高さ</param>
        public void GetDisplaySize(double real_width, double real_height, out float display_width, out float display_height)
        {
            // Scale only, with no origin shift and no mirroring, unlike GetDisplayPoint.
            display_width = DispWidth(real_width);
            display_height = DispHeight(real_height);
        }

        /// <summary>
        /// 実数値の大きさを表示の大きさに変換する
        /// </summary>
        /// <param name="real_width">実数の幅</param>
        /// <param name="real_height">実数の高さ</param>
        /// <param name="display_width">表示の幅</param>
        /// <param name="display_height">表示の高さ</param>
        public void GetDisplaySize(double real_width, double real_height, out int display_width, out int display_height)
        {
            float temp_width, temp_height;
            GetDisplaySize(real_width, real_height, out temp_width, out temp_height);
            // Truncated toward zero like GetDisplayPoint, so 9.9 becomes 9.
            display_width = (int)temp_width;
            display_height = (int)temp_height;
        }

        /// <summary>
        /// 画面内に収める倍率を計算する
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="margin">マージン</param>
        /// <param name="layout">レイアウトコード</param>
        /// <returns>倍率</returns>
        public double GetFitScale(int width, int height, int margin, LayoutCode layout)
        {
            double figure_width = 0.0;
            double figure_height = 0.0;

            // The circular extent is the outer ring diameter: the inner radius is Offset minus
            // half a column pitch, plus ColumnCount pitches, the same outer radius the circular
            // grid and back use. With pitch 4, 10 columns and offset 20 the radius is 40 + 18 =
            // 58, so the diameter is 116.
            if (layout == LayoutCode.Circle)
            {
                var diameter = (ImageData.Parent.EnvPov.ColumnPitch * ImageData.Parent.EnvPov.ColumnCount + (ImageData.Parent.EnvPov.Offset - ImageData.Parent.EnvPov.ColumnPitch / 2.0)) * 2;
                figure_width = diameter;
                figure_height = diameter;
            }
            else
            {
                // In the rectangular layout rows run along X and columns along Y, so width comes
                // from RowPitch and height from ColumnPitch, as in AppendPathOfGrid.
                figure_width = ImageData.Parent.EnvPov.RowPitch * ImageData.Parent.EnvPov.RowCount;
                figure_height = ImageData.Parent.EnvPov.ColumnPitch * ImageData.Parent.EnvPov.ColumnCount;
            }

            // The real size becomes screen pixels at scale 1 through DPI over millimeters per
            // inch, and the scale is the space left after a margin on both sides divided by that.
            // With width 500, margin 10, DpiX 96, MILLIMETER_PER_INCH 25.4 and a figure 100 wide:
            // 100 × 96 / 25.4 ≈ 377.95 px, so the scale is 480 / 377.95 ≈ 1.27.
            var pixel_width = ImageData.EnvDisplay.DpiX / SettingDisplay.MILLIMETER_PER_INCH * figure_width;
            var scale_width = (width - margin * 2) / pixel_width;

            var pixel_height = ImageData.EnvDisplay.DpiY / SettingDisplay.MILLIMETER_PER_INCH * figure_height;
            var scale_height = (height - margin * 2) / pixel_height;

            // The smaller scale keeps the figure inside both directions; it is rounded to
            // DECIMAL_PLACES, so 1.2700037 becomes 1.27.
            return Math.Round(Math.Min(scale_width, scale_height), DECIMAL_PLACES);
        }

        /// <summary>
        /// 表示原点に使用する座標を得る
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="margin">マージン</param>
        /// <param name="layout">レイアウトコード</param>
        /// <param name="center_point_x">表示原点のX座標</param>
        /// <param name="center_point_y">表示原点のY座標</param>
        public void GetFigureCenterPoint(int width, int height, int margin, LayoutCode layout, out int center_point_x, out int center_point_y)
        {
            // A circular figure is centered on the real origin, so the display origin is the
            // middle of the area, using Math.Round's default round-half-to-even: width 301 gives
            // 150.5, which rounds to 150.
            if (layout == LayoutCode.Circle)
            {
                center_point_x = (int)Math.Round((double)width / 2);
                center_point_y = (int)Math.Round((double)height / 2);
                return;
            }

            // The rectangle spans 0 to RowCount × RowPitch in X and 0 to ColumnCount × ColumnPitch
            // in Y, so its middle is half of each. The negated middle is converted with the
            // current origin and scale, which must already be set. The result is a new origin that
            // puts the middle at the current origin: with origin 250, FactorX 2 and middle X 60 it
            // is 130, and X 60 drawn from origin 130 lands at 250.
            var center_x = ImageData.Parent.EnvPov.RowPitch * ((double)ImageData.Parent.EnvPov.RowCount / 2);
            var center_y = ImageData.Parent.EnvPov.ColumnPitch * ((double)ImageData.Parent.EnvPov.ColumnCount / 2);

            GetDisplayPoint(-center_x, -center_y, out center_point_x, out center_point_y);
        }

        /// <summary>
        /// ピクセル図面のビットマップを作成する
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="margin">マージン</param>
        /// <param name="back_color">背景色</param>
        /// <param name="image_quality">画像クオリティ</param>
        /// <returns>ビットマップ</returns>
        public Bitmap MakePixelBitmap(int width, int height, int margin, Color back_color, SmoothingMode image_quality)
        {
            // Every Disp helper reads ImageData.EnvDisplay, so rendering at another size and
            // layout is done by installing a new SettingDisplay built from it, keeping the
            // original here to put back afterwards.
            var org_setting = ImageData.EnvDisplay;

            var layout = LayoutCode.Circle;
            // The scale is computed before the swap, from the original settings' DPI, and always
            // for the circular layout, whatever layout the screen uses.
            var scale_factor = this.GetFitScale(width, height, margin, layout);

            var displaySetting = new SettingDisplay(ImageData.EnvDisplay);
            displaySetting.Layout = layout;
            displaySetting.ImageQuality = image_quality;
            displaySetting.ScaleFactor = scale_factor;
            // The origin is first set to the area's middle so that GetFigureCenterPoint, which
            // reads EnvDisplay, sees the new scale and origin; for the circular layout it returns
            // that same middle, which is then written back.
            displaySetting.OriginPointX = (int)Math.Round((double)width / 2);
            displaySetting.OriginPointY = (int)Math.Round((double)height / 2);
            this.ImageData.EnvDisplay = displaySetting;

            int center_point_x = 0;
            int center_point_y = 0;
            this.GetFigureCenterPoint(width, height, margin, layout, out center_point_x, out center_point_y);

            displaySetting.OriginPointX = center_point_x;
            displaySetting.OriginPointY = center_point_y;

            // A new bitmap handed to the caller, separate from the double buffer and layers; the
            // caller owns and must dispose it.
            var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = image_quality;

                // The requested background is cleared first; DrawAllPixelFigures then fills the
                // pixel area with the palette's transparency key unless that key is the background
                // itself.
                ClearImage(g, back_color);
                DrawAllPixelFigures(g, back_color);
            }

            // Puts the on-screen settings back so later drawing and coordinate conversions use
            // them again.
            this.ImageData.EnvDisplay = org_setting;

            return bitmap;
        }

        /// <summary>
        /// ピクセル図面のビットマップを作成する
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="margin">マージン</param>
        /// <returns>ビットマップ</returns>
        public Bitmap MakePixelBitmap(int width, int height, int margin)
        {
            // Defaults to a transparent background and the screen's current smoothing mode.
            return MakePixelBitmap(width, height, margin, Color.Transparent, ImageData.EnvDisplay.ImageQuality);
        }

        /// <summary>
        /// 図形情報データをもとにレイヤーに図形を描く
        /// </summary>
        public void DrawFigures()
        {
            // Each layer gets its own Graphics, and both are disposed together when the block
            // ends.
            using (Graphics g_pixel = Graphics.FromImage(_pixel_layer.ImageBitmap))
            using (Graphics g_grid = Graphics.FromImage(_grid_layer.ImageBitmap))
            {
                g_pixel.SmoothingMode = ImageData.EnvDisplay.ImageQuality;
                g_grid.SmoothingMode = ImageData.EnvDisplay.ImageQuality;

                // The sketch layer is redrawn first; DrawSketch does nothing while sketches are
                // hidden, leaving that layer with its previous content.
                DrawSketch();

                // Each layer is cleared, and drawn again only when it is visible; a hidden layer is
                // left clear, so MakeImage combines nothing from it.
                ClearImage(g_pixel, Color.Transparent);
                if (ImageData.Parent.EnvDesigner.PixelVisible)
                {
                    DrawAllPixelFigures(g_pixel, Color.Transparent);
                }
                ClearImage(g_grid, Color.Transparent);
                if (ImageData.Parent.EnvDesigner.GridVisible)
                {
                    DrawGridFigure(g_grid);
                }
            }
        }

        /// <summary>
        /// ピクセル図面を上書きする
        /// </summary>
        /// <param name="pixels">上書きするピクセルの配列</param>
        public void OverwritePixels(IEnumerable<DrawFigure> pixels)
        {
            // Paints the given figures over the current pixel layer without clearing it, so only
            // those cells change; nothing is drawn while pixels are hidden.
            using (Graphics g = Graphics.FromImage(_pixel_layer.ImageBitmap))
            {
                g.SmoothingMode = ImageData.EnvDisplay.ImageQuality;

                if (ImageData.Parent.EnvDesigner.PixelVisible)
                {
                    DrawPixelFigures(g, pixels);
                }
            }
        }

        /// <summary>
        /// ピクセル図面を上書きする
        /// </summary>
        /// <param name="pixel">上書きするピクセル</param>
        public void OverwritePixel(DrawPixel pixel)
        {
            // A hidden pixel is skipped before any Graphics is created.
            if (pixel.Visible)
            {
                using (Graphics g = Graphics.FromImage(_pixel_layer.ImageBitmap))
                {
                    g.SmoothingMode = ImageData.EnvDisplay.ImageQuality;

                    if (ImageData.Parent.EnvDesigner.PixelVisible)
                    {
                        DrawPixelFigure(g, pixel);
                    }
                }
            }
        }

        /// <summary>
        /// ピクセル図面を上書きする
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        public void OverwritePixel(int row, int column)
        {
            // DrawPixels is laid out row by row, ColumnCount entries per row: with 8 columns, row
            // 2, column 3 is entry 8 × 2 + 3 = 19.
            var map_index = ImageData.Parent.EnvPov.ColumnCount * row + column;
            OverwritePixel(ImageData.DrawPixels[map_index]);
        }

        /// <summary>
        /// スケッチを描く
        /// </summary>
        public void DrawSketch()
        {
            // Only a visible sketch is cleared and redrawn; while hidden, the sketch layer keeps
            // whatever it last held.
            if (ImageData.Parent.EnvDesigner.SketchVisible)
            {
                using (Graphics g_sketch = Graphics.FromImage(_sketch_layer.ImageBitmap))
                {
                    g_sketch.SmoothingMode = ImageData.EnvDisplay.ImageQuality;

                    ClearImage(g_sketch, Color.Transparent);

                    DrawSketchFigures(g_sketch);
                }
            }
        }

        /// <summary>
        /// ビットマップバッファの画像をクリアする
        /// </summary>
        /// <param name="color">背景色</param>
        private void ClearImage(Graphics g, Color color)
        {
            g.Clear(color);
        }
        
        /// <summary>
        /// スケッチを描く
        /// </summary>
        /// <param name="g">描画領域</param>
        private void DrawSketchFigures(Graphics g)
        {
            foreach(var figure in ImageData.DrawSketch)
            {
                if (figure.Visible == false)
                    continue;

                switch (figure.FigureType)
                {
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 全てのピクセルを描く
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="back_color">背景色</param>
        private void DrawAllPixelFigures(Graphics g, Color back_color)
        {
            // When the background differs from the transparency key, the whole pixel area is first
            // filled with the key color, so cells that are skipped below show that color instead
            // of the background. On the layers, where back_color is Color.Transparent, this fill
            // happens unless the key compares equal to Color.Transparent.
            if (back_color != ImageData.Parent.PaintPalette.TransparencyKey)
            {
                DrawPixelBackFigure(g, ImageData.Parent.PaintPalette.TransparencyKey);
            }

            // Only circle and rectangle pixels are painted, each with the palette color found
            // through PaintPixels at its row and column.
            foreach (var figure in ImageData.DrawPixels)
            {
                if (figure.Visible == false)
                    continue;

                if (figure.FigureType == FigureCode.CirclePixel || figure.FigureType == FigureCode.RectPixel)
                {
                    var pixel = (DrawPixel)figure;
                    var paint_pixel = ImageData.PaintPixels[pixel.Row, pixel.Column];
                    var color = ImageData.Parent.PaintPalette[paint_pixel];

                    // Cells whose color equals the transparency key are not painted, leaving the
                    // key-colored back fill or the cleared background visible there.
                    if (color != ImageData.Parent.PaintPalette.TransparencyKey)
                    {
                        DrawPixelFigure(g, pixel, color);
                    }
                }
            }
        }

        /// <summary>
        /// ピクセル図面を描く
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="pixels">描く図形の配列</param>
        private void DrawPixelFigures(Graphics g, IEnumerable<DrawFigure> pixels)
        {
            foreach (var figure in pixels)
            {
                if (figure.Visible == false)
                    continue;

                // Other figure types in the sequence are ignored, so the cast is only reached for
                // the two pixel types.
                if (figure.FigureType == FigureCode.CirclePixel || figure.FigureType == FigureCode.RectPixel)
                {
                    DrawPixelFigure(g, (DrawPixel)figure);
                }
            }
        }

        /// <summary>
        /// ピクセルを描く
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="pixel">描くピクセル</param>
        private void DrawPixelFigure(Graphics g, DrawPixel pixel)
        {
            // Unlike DrawAllPixelFigures, this paints the palette color even when it equals the
            // transparency key, so an overwrite replaces the cell's previous color.
            var paint_pixel = ImageData.PaintPixels[pixel.Row, pixel.Column];
            DrawPixelFigure(g, pixel, ImageData.Parent.PaintPalette[paint_pixel]);
        }

        /// <summary>
        /// 指定した色でピクセルを描く
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="pixel">描くピクセル</param>
        /// <param name="color">色</param>
        private void DrawPixelFigure(Graphics g, DrawPixel pixel, Color color)
        {
            // The path collects the figure and any children, so they are filled as one shape in
            // one color.
            var path = new GraphicsPath();
            AppendPath(pixel, ref path);

            var brush = new SolidBrush(color);
            g.FillPath(brush, path);

            brush.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// 基準線を描く
        /// </summary>
        /// <param name="g">描画領域</param>
        private void DrawBaseLineFigure(Graphics g)
        {
            // Stroked with a default one-pixel pen in the figure's own line color.
            var figure = ImageData.Parent.BaseLine;

            var path = new GraphicsPath();
            AppendPath(figure, ref path);

            var pen = new Pen(figure.LineColor);
            g.DrawPath(pen, path);

            pen.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// ピクセルのグリッドを描く
        /// </summary>
        /// <param name="g">描画領域</param>
        private void DrawGridFigure(Graphics g)
        {
            // The grid's shape depends on EnvDisplay.Layout, read inside AppendPathOfGrid, not on
            // the figure itself.
            var figure = ImageData.Parent.Grid;

            var path = new GraphicsPath();
            AppendPath(figure, ref path);

            var pen = new Pen(figure.LineColor);
            g.DrawPath(pen, path);

            pen.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// ピクセルの背景を描く
        /// </summary>
        /// <param name="g">描画領域</param>
        /// <param name="color">描く色</param>
        private void DrawPixelBackFigure(Graphics g, Color color)
        {
            // Filled, not stroked, with the color passed in, which DrawAllPixelFigures sets to the
            // transparency key.
            var figure = ImageData.Parent.PixelBack;

            var path = new GraphicsPath();
            AppendPath(figure, ref path);

            var brush = new SolidBrush(color);
            g.FillPath(brush, path);

            brush.Dispose();
            path.Dispose();
        }        

        /// <summary>
        /// 塗るピクセルのガイドを描く
        /// </summary>
        /// <param name="g">描画領域</param>
        public void DrawPixelGuidFigure(Graphics g)
        {
            // Drawn straight onto the caller's Graphics rather than onto a layer or buffer, so it
            // shows only where the caller draws it.
            var figure = ImageData.Parent.PixelGuid;

            var path = new GraphicsPath();
            AppendPath(figure, ref path);

            var pen = new Pen(figure.LineColor);
            g.DrawPath(pen, path);

            pen.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// 輪ゴムを描く
        /// </summary>
        /// <param name="g">描画領域</param>
        public void DrawRubberBandFigure(Graphics g)
        {
            // Like the guide, the rubber band is stroked straight onto the caller's Graphics, from
            // the figure's current BasePoint and CurrentPoint.
            var figure = ImageData.Parent.RubberBand;

            var path = new GraphicsPath();
            AppendPath(figure, ref path);

            var pen = new Pen(figure.LineColor);
            g.DrawPath(pen, path);

            pen.Dispose();
            path.Dispose();
        }        

        /// <summary>
        /// 図形のパスに追加する
        /// </summary>
        /// <param name="path">設定するパス</param>
        /// <param name="figure">図形</param>
        private void AppendPath(DrawFigure figure, ref GraphicsPath path)
        {
            // Children are appended before the figure itself, depth first, so a whole figure tree
            // becomes one path drawn with a single pen or brush; a figure type not listed below
            // adds nothing itself, though its children still do.
            foreach (var child in figure.Children)
            {
                AppendPath(child, ref path);
            }

            switch (figure.FigureType)
            {
                case FigureCode.Line: AppendPathOfLine((DrawLine)figure, ref path); break;
                case FigureCode.GridLine: AppendPathOfGrid((DrawGrid)figure, ref path); break;
                case FigureCode.PixelBack: AppendPathOfPixelBack((DrawPixelBack)figure, ref path); break;
                case FigureCode.PixelGuid: AppendPathOfPixelGuid((DrawPixelGuid)figure, ref path); break;
                case FigureCode.RubberBand: AppendPathOfRubberBand((DrawRubberBand)figure, ref path); break;
                case FigureCode.CirclePixel: AppendPathOfCirclePixel((DrawPixel)figure, ref path); break;
                case FigureCode.RectPixel: AppendPathOfRectPixel((DrawPixel)figure, ref path); break;
            }
        }

        /// <summary>
        /// 線分のパスを設定する
        /// </summary>
        /// <param name="figure">図形</param>
        /// <param name="path">設定するパス</param>
        private void AppendPathOfLine(DrawLine figure, ref GraphicsPath path)
        {
            // Each line is its own subpath; closing a two-point figure only runs back along the
            // same segment, so it still looks like one line.
            var base_point_x = DispX_ConsiderView(figure.BasePoint.X);
            var base_point_y = DispY(figure.BasePoint.Y);
            var end_point_x = DispX_ConsiderView(figure.EndPoint.X);
            var end_point_y = DispY(figure.EndPoint.Y);

            path.StartFigure();
            path.AddLine(base_point_x, base_point_y, end_point_x, end_point_y);
            path.CloseFigure();
        }

        /// <summary>
        /// グリッド線分のパスを設定する
        /// </summary>
        /// <param name="figure">図形</param>
        /// <param name="path">設定するパス</param>
        private void AppendPathOfGrid(DrawGrid figure, ref GraphicsPath path)
        {
            // Circular layout: ColumnCount + 1 concentric circles bound the column rings, and
            // RowCount radial lines split them into sectors. The inner radius is Offset minus half
            // a pitch, so with offset 20 and pitch 4 the circles have radii 18, 22, 26 and so on,
            // and 12 rows give spokes every 30 degrees.
            if (ImageData.EnvDisplay.Layout == LayoutCode.Circle)
            {
                var column_pitch = ImageData.Parent.EnvPov.ColumnPitch;
                var base_point_x = ImageData.Parent.EnvPov.Offset - column_pitch / 2.0;
                var sweep_angle = 360.0 / ImageData.Parent.EnvPov.RowCount;

                var end_point_x = base_point_x + column_pitch * ImageData.Parent.EnvPov.ColumnCount;

                for (int c = 0; c <= ImageData.Parent.EnvPov.ColumnCount; c++)
                {
                    var radius = new XVDouble(base_point_x + column_pitch * c);
                    var diameter = new XVDouble(radius.Get() * 2);

                    // The bounding box's top-left is real (-r, r) because display Y is flipped; a
                    // circle centered on the real origin looks the same when mirrored, so plain
                    // DispX is enough here.
                    var ax = DispX(-radius.Get());
                    var ay = DispY(radius.Get());
                    var width = DispWidth(diameter.Get());
                    var height = DispHeight(diameter.Get());

                    path.StartFigure();
                    path.AddEllipse(ax, ay, width, height);
                    path.CloseFigure();
                }

                // Each spoke is laid along the positive X axis from the inner to the outer radius
                // and then rotated by its angle with Geometry.RotateCoordinate; only its two ends
                // are mirrored for the side.
                for (int r = 0; r < ImageData.Parent.EnvPov.RowCount; r++)
                {
                    var start_angle = new XVDouble(sweep_angle * r);
                    var x1 = base_point_x; var y1 = 0.0;
                    var x2 = end_point_x; var y2 = 0.0;
                    Geometry.RotateCoordinate(start_angle.Get(), ref x1, ref y1);
                    Geometry.RotateCoordinate(start_angle.Get(), ref x2, ref y2);

                    var ax1 = DispX_ConsiderView(x1);
                    var ay1 = DispY(y1);
                    var ax2 = DispX_ConsiderView(x2);
                    var ay2 = DispY(y2);

                    path.StartFigure();
                    path.AddLine(ax1, ay1, ax2, ay2);
                    path.CloseFigure();
                }
            }
            else
            {
                // Rectangular layout: rows are spaced along X and columns along Y, from the real
                // origin to the far corner.
                var row_pitch = ImageData.Parent.EnvPov.RowPitch;
                var colum_pitch = ImageData.Parent.EnvPov.ColumnPitch;

                var end_point_x = row_pitch * ImageData.Parent.EnvPov.RowCount;
                var end_point_y = colum_pitch * ImageData.Parent.EnvPov.ColumnCount;

                var ax1 = DispX_ConsiderView(0);
                var ax2 = DispX_ConsiderView(end_point_x);
                var ay1 = DispY(0);
                var ay2 = DispY(end_point_y);

                // RowCount + 1 lines close both ends, each running from real Y 0 to the full
                // column extent; both X values are the same, so each line is vertical.
                for (int r = 0; r <= ImageData.Parent.EnvPov.RowCount; r++)
                {
                    var row_diff = new XVDouble(row_pitch * r);
                    var ax = DispX_ConsiderView(row_diff.Get());
                    var bx = DispX_ConsiderView(row_diff.Get());

                    path.StartFigure();
                    path.AddLine(ax, ay1, bx, ay2);
                    path.CloseFigure();
                }

                // ColumnCount + 1 lines run across the full row extent, both ends at the same Y,
                // so each is horizontal.
                for (int c = 0; c <= ImageData.Parent.EnvPov.ColumnCount; c++)
                {
                    var column_diff = new XVDouble(colum_pitch * c);
                    var ay = DispY(column_diff.Get());
                    var by = DispY(column_diff.Get());

                    path.StartFigure();
                    path.AddLine(ax1, ay, ax2, by);
                    path.CloseFigure();
                }
            }
        }
        
        /// <summary>
        /// 背景ピクセルのパスを設定する
        /// </summary>
        /// <param name="figure">図形</param>
        /// <param name="path">設定するパス</param>
        private void AppendPathOfPixelBack(DrawPixelBack figure, ref GraphicsPath path)
        {
            // The ring runs from the innermost grid circle to the outermost, the same radii the
            // circular grid uses.
            if (ImageData.EnvDisplay.Layout == LayoutCode.Circle)
            {
                var column_pitch = ImageData.Parent.EnvPov.ColumnPitch;
                var base_point_x = ImageData.Parent.EnvPov.Offset - column_pitch / 2.0;
                var radius_in = base_point_x;
                var diameter_in = base_point_x * 2;
                var radius_out = base_point_x + column_pitch * ImageData.Parent.EnvPov.ColumnCount;
                var diameter_out = radius_out * 2;

                var in_ax = DispX(-radius_in);
                var in_ay = DispY(radius_in);
                var in_width = DispWidth(diameter_in);
                var in_height = DispHeight(diameter_in);

                var out_ax = DispX(-radius_out);
                var out_ay = DispY(radius_out);
                var out_width = DispWidth(diameter_out);
                var out_height = DispHeight(diameter_out);

                // Both ellipses sit in one figure, and a fill with the path's default alternate
                // mode leaves the area inside the inner ellipse unfilled, giving a ring.
                path.StartFigure();
                path.AddEllipse(out_ax, out_ay, out_width, out_height);
                path.AddEllipse(in_ax, in_ay, in_width, in_height);
                path.CloseFigure();
            }
            else
            {
                var row_pitch = ImageData.Parent.EnvPov.RowPitch;
                var colum_pitch = ImageData.Parent.EnvPov.ColumnPitch;

                var end_point_x = row_pitch * ImageData.Parent.EnvPov.RowCount;
                var end_point_y = colum_pitch * ImageData.Parent.EnvPov.ColumnCount;

                var ax = DispX_ConsiderView(0);
                var ay = DispY(end_point_y);
                // The width is taken as a screen difference, so on the left side, where X is
                // mirrored, it comes out negative. A rectangle of negative width is not filled,
                // so there it starts from the figure's left edge instead.
                var width = DispX_ConsiderView(end_point_x) - ax;
                // Display Y grows downward, so DispY(0) minus DispY of the top edge is positive:
                // with FactorY 2 and a top at real 50, the height is 100.
                var height = DispY(0) - ay;
                var rect = new RectangleF(Math.Min(ax, ax + width), ay, Math.Abs(width), height);

                path.StartFigure();
                path.AddRectangle(rect);
                path.CloseFigure();
            }
        }

        /// <summary>
        /// 塗るピクセルのガイドのパスを設定する
        /// </summary>
        /// <param name="figure">図形</param>
        /// <param name="path">設定するパス</param>
        private void AppendPathOfPixelGuid(DrawPixelGuid figure, ref GraphicsPath path)
        {
            // In the circular layout the guide is an annular sector: the inner arc runs from
            // BaseAngle through Width, the outer arc runs back from BaseAngle + Width by -Width,
            // and CloseFigure joins their ends with radial edges.
            if (ImageData.EnvDisplay.Layout == LayoutCode.Circle)
            {
                var radius_a = figure.BaseRadius;
                var diameter_a = radius_a * 2;
                var radius_b = figure.BaseRadius + figure.Height;
                var diameter_b = radius_b * 2;

                var a_ax = DispX(-radius_a);
                var a_ay = DispY(radius_a);
                var a_width = DispWidth(diameter_a);
                // With BaseAngle 30 and Width 30, the right side gives an inner arc starting at 30
                // sweeping 30 and an outer arc starting at 60 sweeping -30; the left side mirrors
                // these to 150 sweeping -30 and 120 sweeping 30.
                var a_start_angle = DispAngle_ConsiderView(figure.BaseAngle);
                var a_sweep_angle = DispRelativeAngle_ConsiderView(figure.Width);

                var b_ax = DispX(-radius_b);
                var b_ay = DispY(radius_b);
                var b_width = DispWidth(diameter_b);
                var b_start_angle = DispAngle_ConsiderView(figure.BaseAngle + figure.Width);
                var b_sweep_angle = DispRelativeAngle_ConsiderView(-figure.Width);

                path.StartFigure();
                path.AddArc(a_ax, a_ay, a_width, a_width, a_start_angle, a_sweep_angle);
                path.AddArc(b_ax, b_ay, b_width, b_width, b_start_angle, b_sweep_angle);
                path.CloseFigure();
            }
            else
            {
                // Higher real Y maps to a smaller screen Y, so ay is the top edge and by the
                // bottom edge.
                var ax = DispX_ConsiderView(figure.BasePoint.X);
                var bx = DispX_ConsiderView(figure.BasePoint.X + figure.Width);
                var ay = DispY(figure.BasePoint.Y + figure.Height);
                var by = DispY(figure.BasePoint.Y);

                path.StartFigure();
                // The second AddLine joins on from the end of the first, so the bottom edge, right
                // side and top edge are drawn, and CloseFigure adds the left side.
                path.AddLine(ax, by, bx, by);
                path.AddLine(bx, ay, ax, ay);
                path.CloseFigure();
            }
        }

        /// <summary>
        /// ゴムのパスを設定する
        /// </summary>
        /// <param name="figure">図形</param>
        /// <param name="path">設定するパス</param>
        private void AppendPathOfRubberBand(DrawRubberBand figure, ref GraphicsPath path)
        {
            // Both corners are side-aware, so the band follows the pointer on a mirrored left
            // view.
            var ax = DispX_ConsiderView(figure.BasePoint.X);
            var ay = DispY(figure.BasePoint.Y);
            var bx = DispX_ConsiderView(figure.CurrentPoint.X);
            var by = DispY(figure.CurrentPoint.Y);

            switch (figure.RubberBandType)
            {
                case RubberBandFigureCode.Line:
                    path.StartFigure();
                    path.AddLine(ax, ay, bx, by);
                    path.CloseFigure();
                    break;
                case RubberBandFigureCode.Rectangle:
                    path.StartFigure();
                    // The rectangle starts at the base corner and takes the signed difference to
                    // the current point as its size.
                    path.AddRectangle(new RectangleF(ax, ay, bx - ax, by - ay));
                    path.CloseFigure();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 円形ピクセルのパスを設定する
        /// </summary>
        /// <param name="figure">図形</param>
        /// <param name="path">設定するパス</param>
        private void AppendPathOfCirclePixel(DrawPixel figure, ref GraphicsPath path)
        {
            // The same annular sector as the circular guide: the inner radius is BaseRadius, the
            // outer adds Height, and Width is the angular span in degrees.
            var radius_a = figure.BaseRadius;
            var diameter_a = radius_a * 2;
            var radius_b = figure.BaseRadius + figure.Height;
            var diameter_b = radius_b * 2;

            var a_ax = DispX(-radius_a);
            var a_ay = DispY(radius_a);
            var a_width = DispWidth(diameter_a);
            var a_start_angle = DispAngle_ConsiderView(figure.BaseAngle);
            var a_sweep_angle = DispRelativeAngle_ConsiderView(figure.Width);

            var b_ax = DispX(-radius_b);
            var b_ay = DispY(radius_b);
            var b_width = DispWidth(diameter_b);
            var b_start_angle = DispAngle_ConsiderView(figure.BaseAngle + figure.Width);
            var b_sweep_angle = DispRelativeAngle_ConsiderView(-figure.Width);

            path.StartFigure();
            path.AddArc(a_ax, a_ay, a_width, a_width, a_start_angle, a_sweep_angle);
            path.AddArc(b_ax, b_ay, b_width, b_width, b_start_angle, b_sweep_angle);
            path.CloseFigure();
        }

        /// <summary>
        /// 四角形ピクセルのパスを設定する
        /// </summary>
        /// <param name="figure">図形</param>
        /// <param name="path">設定するパス</param>
        private void AppendPathOfRectPixel(DrawPixel figure, ref GraphicsPath path)
        {
            // The same outline as the rectangular guide; on a mirrored left view bx lies left of
            // ax, which makes no difference to a closed outline that is filled.
            var ax = DispX_ConsiderView(figure.BasePoint.X);
            var bx = DispX_ConsiderView(figure.BasePoint.X + figure.Width);
            var ay = DispY(figure.BasePoint.Y + figure.Height);
            var by = DispY(figure.BasePoint.Y);

            path.StartFigure();
            path.AddLine(ax, by, bx, by);
            path.AddLine(bx, ay, ax, ay);
            path.CloseFigure();
        }

        /// <summary>
        /// 実数の幅を表示の幅に変換する
        /// </summary>
        /// <param name="width">実数の幅</param>
        /// <returns>表示の幅</returns>
        private float DispWidth(double width)
        {
            // Scale only: sizes ignore both the origin and the side.
            return (float)(width * ImageData.EnvDisplay.FactorX);
        }

        /// <summary>
        /// 実数の高さを表示の高さに変換する
        /// </summary>
        /// <param name="height">実数の高さ</param>
        /// <returns>表示の高さ</returns>
        private float DispHeight(double height)
        {
            return (float)(height * ImageData.EnvDisplay.FactorY);
        }

        /// <summary>
        /// 実数の相対角度を表示の角度に変換する
        /// </summary>
        /// <param name="sweep_angle">実数の相対角度</param>
        /// <returns>表示角度</returns>
        private float DispRelativeAngle_ConsiderView(double sweep_angle)
        {
            // On the left side every sweep direction is reversed to match the mirrored X.
            return (float)(ImageData.EnvDisplay.Position == ViewPosition.RightSide ? sweep_angle: -sweep_angle);
        }

        /// <summary>
        /// 実数の角度を表示の角度に変換する
        /// </summary>
        /// <param name="angle">実数の角度</param>
        /// <returns>表示角度</returns>
        private float DispAngle_ConsiderView(double angle)
        {
            // Angles above 180 first move into the -180 to 180 range, the left side then mirrors
            // across the vertical axis with 180 - angle, and a negative result wraps into 0 to
            // 360. For example, 270 becomes -90, giving 270 on both sides; 30 gives 30 on the
            // right and 150 on the left.
            if (angle > 180)
            {
                angle -= 360;
            }

            var temp_angle = (float)(ImageData.EnvDisplay.Position == ViewPosition.RightSide ? angle : 180 - angle);

            if (temp_angle < 0)
            {
                temp_angle += 360;
            }

            return temp_angle;
        }

        /// <summary>
        /// X座標の実数値を表示のX座標に変換する（左右表示を考慮した変換）
        /// </summary>
        /// <param name="x">X座標の実数値</param>
        /// <returns>表示のX座標</returns>
        private float DispX_ConsiderView(double x)
        {
            // Left views are mirrored by negating real X before scaling: with FactorX 2 and origin
            // 100, real X 10 shows at 120 on the right and 80 on the left.
            return DispX(ImageData.EnvDisplay.Position == ViewPosition.RightSide ? x : -x);
        }

        /// <summary>
        /// X座標の実数値を表示のX座標に変換する
        /// </summary>
        /// <param name="x">X座標の実数値</param>
        /// <returns>表示のX座標</returns>
        private float DispX(double x)
        {
            return (float)(x * ImageData.EnvDisplay.FactorX + ImageData.EnvDisplay.OriginPointX);
        }

        /// <summary>
        /// Y座標の実数値を表示のY座標に変換する
        /// </summary>
        /// <param name="y">Y座標の実数値</param>
        /// <returns>表示のY座標</returns>
        private float DispY(double y)
        {
            // Y is negated so real Y up becomes screen Y down: with FactorY 2 and origin 300, real
            // Y 50 shows at 200.
            return (float)(-y * ImageData.EnvDisplay.FactorY + ImageData.EnvDisplay.OriginPointY);
        }

        /// <summary>
        /// 表示の幅を実数の幅に変換する
        /// </summary>
        /// <param name="width">表示の幅</param>
        /// <returns>実数の幅</returns>
        private double RealWidth(float width)
        {
            // The inverse of DispWidth, a division by the X scale factor.
            return width / ImageData.EnvDisplay.FactorX;
        }

        /// <summary>
        /// 表示の高さを実数の高さに変換する
        /// </summary>
        /// <param name="height">表示の高さ</param>
        /// <returns>実数の高さ</returns>
        private double RealHeight(float height)
        {
            return height / ImageData.EnvDisplay.FactorY;
        }

        /// <summary>
        /// 表示の相対角度を実数の角度に変換する
        /// </summary>
        /// <param name="sweep_angle">表示角度</param>
        /// <returns>実数の相対角度</returns>
        private double RealRelativeAngle_ConsiderView(float sweep_angle)
        {
            return ImageData.EnvDisplay.Position == ViewPosition.RightSide ? sweep_angle: -sweep_angle;
        }

        /// <summary>
        /// 表示の角度を実数の角度に変換する
        /// </summary>
        /// <param name="angle">表示角度</param>
        /// <returns>実数の角度</returns>
        private double RealAngle_ConsiderView(float angle)
        {
            if (angle > 180)
            {
                angle -= 360;
            }

            var temp_angle = ImageData.EnvDisplay.Position == ViewPosition.RightSide ? angle: angle - 180;

            if (temp_angle < 0)
            {
                temp_angle += 360;
            }

            return temp_angle;
        }

        /// <summary>
        /// 表示のX座標を実数値に変換する（左右表示を考慮した変換）
        /// </summary>
        /// <param name="x">表示のX座標</param>
        /// <returns>X座標の実数値</returns>
        private double RealX_ConsiderView(float x)
        {
            // The inverse of DispX_ConsiderView: the screen point is unscaled first and its sign
            // flipped on the left side, so with FactorX 2 and origin 100, screen 80 gives -10,
            // returned as 10.
            var real_x = RealX(x);
            return ImageData.EnvDisplay.Position == ViewPosition.RightSide ? real_x : -real_x;
        }

        /// <summary>
        /// 表示のX座標を実数値に変換する
        /// </summary>
        /// <param name="x">表示のX座標</param>
        /// <returns>X座標の実数値</returns>
        private double RealX(float x)
        {
            return (x - ImageData.EnvDisplay.OriginPointX) / ImageData.EnvDisplay.FactorX;
        }

        /// <summary>
        /// 表示のY座標を実数値に変換する
        /// </summary>
        /// <param name="y">表示のY座標</param>
        /// <returns>Y座標の実数値</returns>
        private double RealY(float y)
        {
            // The inverse of DispY: with FactorY 2 and origin 300, screen Y 200 gives -(200 - 300)
            // / 2 = 50.
            return -(y - ImageData.EnvDisplay.OriginPointY) / ImageData.EnvDisplay.FactorY;
        }
        
        /// <summary>
        /// 円弧の範囲を得る
        /// </summary>
        /// <param name="center_x">中央のX座標</param>
        /// <param name="center_y">中央のY座標</param>
        /// <param name="radius">半径</param>
        /// <param name="start_angle">開始角</param>
        /// <param name="sweep_angle">中心角</param>
        /// <param name="x1">範囲内のX最小値</param>
        /// <param name="y1">範囲内のY最小値</param>
        /// <param name="x2">範囲内のX最大値</param>
        /// <param name="y2">範囲内のY最大値</param>
        public void GetArcArea(
            double center_x, double center_y, double radius, double start_angle, double sweep_angle,
            out double x1, out double y1, out double x2, out double y2)
        {
            // The angles are reflected, start to 360 - start and the sweep negated, turning them
            // to the opposite rotation direction before the box is measured.
            start_angle = 360 - start_angle;
            sweep_angle = -sweep_angle;

            var end_angle = start_angle + sweep_angle;

            // After this swap, start is the smaller of the two angles, so the arc runs from start
            // up to end.
            if (sweep_angle < 0)
            {
                var temp = start_angle;
                start_angle = end_angle;
                end_angle = temp;
            }

            start_angle = Geometry.Radian(start_angle);
            end_angle = Geometry.Radian(end_angle);

            // The box starts as the single start point and is widened by the end point below.
            var start_x = center_x + Math.Cos(start_angle) * radius;
            var start_y = center_y + Math.Sin(start_angle) * radius;

            x1 = start_x;
            y1 = start_y;
            x2 = start_x;
            y2 = start_y;

            var end_x = center_x + Math.Cos(end_angle) * radius;
            var end_y = center_y + Math.Sin(end_angle) * radius;

            x1 = Math.Min(x1, end_x);
            y1 = Math.Min(y1, end_y);
            x2 = Math.Max(x2, end_x);
            y2 = Math.Max(y2, end_y);

            if (start_angle > end_angle)
            {
                end_angle += Math.PI * 2;
            }

            // Besides its two ends, an arc can reach its outermost X or Y only at the axis
            // directions, every 90 degrees. The range lies between -360 and 720 degrees, so the
            // axes from -360 up to 630 are tested, and each that lies inside the arc widens the box.
            for (int i = -4; i < 8; i++)
            {
                var a = i * Math.PI / 2;

                if (start_angle > end_angle)
                {
                    a += Math.PI * 2;
                }

                // For example, center 0,0, radius 1, start 45 and sweep 90 give the reflected
                // range 225 to 315 degrees; the ends span X from -0.707 to 0.707 at Y -0.707, and
                // the axis at 270 lies inside, pushing y1 down to -1.
                if (a >= start_angle && a <= end_angle)
                {
                    var x = center_x + Math.Cos(a) * radius;
                    var y = center_y + Math.Sin(a) * radius;

                    x1 = Math.Min(x1, x);
                    y1 = Math.Min(y1, y);
                    x2 = Math.Max(x2, x);
                    y2 = Math.Max(y2, y);
                }
            }
        }
    }
}
