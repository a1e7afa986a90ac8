/*
 * Shared base of the command classes. It holds the data manager and a dictionary of draw engines
 * keyed by image ID, and exposes thin accessors over both. Most members index
 * DM.DataSet.ImageDatas or DrawEngins by image ID and read or write one setting, so the ID must be
 * present in the collection used. Other members wrap history control, the pixel guide and rubber
 * band overlays that DrawGuidFigure paints, and duplicate counts for the animation sequence.
 * Derived constructors must assign DM and DrawEngins, because the parameterless constructor leaves
 * both null.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace RenveBex.Command
{
    /// <summary>
    /// 操作クラスの基底
    /// </summary>
    class CommandBase
    {
        /// <summary>
        /// 小数点以下の桁数
        /// </summary>
        protected const int DECIMAL_PLACES = 4;
        /// <summary>
        /// 浮動小数点演算の誤差
        /// </summary>
        protected const double FUDGE_FACTOR = 0.0001;

        /// <summary>
        /// データ管理クラス
        /// </summary>
        protected DataModel.DataManager DM { get; set; }
        /// <summary>
        /// 描画管理クラス(リスト)
        /// </summary>
        protected Dictionary<uint, DrawSystem.DrawEngine> DrawEngins { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandBase()
        {
        }

        /// <summary>
        /// 画像名を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <returns>画像名</returns>
        public string GetImageName(uint image_id)
        {
            return DM.DataSet.ImageDatas[image_id].Name;
        }

        /// <summary>
        /// 画像の複製数を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <returns>複製数</returns>
        public int GetDuplicateCount(uint image_id)
        {
            return DM.DataSet.ImageDatas[image_id].DuplicateCount;
        }

        /// <summary>
        /// アニメーションのコマ番号を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <returns>コマ番号</returns>
        public int GetFrameIndex(uint image_id)
        {
            // The frame index is looked up in the animation settings rather than in the image's
            // own data.
            return DM.DataSet.EnvAnimation.IndexOf(image_id);
        }

        /// <summary>
        /// 表示座標から実座標を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <param name="point_x">表示座標X</param>
        /// <param name="point_y">表示座標Y</param>
        /// <param name="real_x">実座標X</param>
        /// <param name="real_y">実座標Y</param>
        public void GetRealCoordinate(uint image_id, int point_x, int point_y, out double real_x, out double real_y)
        {
            // Delegated to the draw engine of that image; DrawEngins must hold an entry for
            // image_id.
            DrawEngins[image_id].GetRealCoordinate(point_x, point_y, out real_x, out real_y);
        }

        /// <summary>
        /// 実座標から行・列を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <param name="x">実座標X</param>
        /// <param name="y">実座標Y</param>
        /// <param name="row">成功なら行番号</param>
        /// <param name="column">成功なら列番号</param>
        /// <returns>成功なら真</returns>
        public bool GetRowColumn(uint image_id, double x, double y, out int row, out int column)
        {
            // The row and column come from the image data's own hit test, which also decides
            // success.
            return DM.DataSet.ImageDatas[image_id].GetRowColumn(x, y, out row, out column);
        }

        /// <summary>
        /// 行・列から実座標を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="x">成功ならX座標</param>
        /// <param name="y">成功ならY座標</param>
        /// <returns>成功なら真</returns>
        public bool GetPixelCenterCoordinate(uint image_id, int row, int column, out double x, out double y)
        {
            // Zeroed first, so callers get (0, 0) when no pixel figure exists at that row and
            // column.
            x = 0D;
            y = 0D;

            DataModel.DrawPixel pixel_figure = DM.DataSet.ImageDatas[image_id].GetPixelFigure(row, column);

            if (pixel_figure != null)
            {
                x = pixel_figure.CenterPoint.X;
                y = pixel_figure.CenterPoint.Y;
            }

            // True exactly when a pixel figure was found, which is also when x and y were filled
            // from its CenterPoint.
            return (pixel_figure != null);
        }

        /// <summary>
        /// 色番号を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <returns>色番号</returns>
        public byte GetPixelColorIndex(uint image_id, int row, int column)
        {
            // Reads the stored color index straight from the pixel grid, not from any drawn
            // raster.
            return DM.DataSet.ImageDatas[image_id].PaintPixels[row, column];
        }

        /// <summary>
        /// 情報表示名表示位置を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <returns>表示位置</returns>
        public ViewPosition GetViewPosition(uint image_id)
        {
            return DM.DataSet.ImageDatas[image_id].EnvDisplay.Position;
        }

        /// <summary>
        /// 表示配置方法を取得
        /// </summary>
        /// <param name="image_id">ID</param>
        /// <returns>配置方法</returns>
        public LayoutCode GetLayout(uint image_id)
        {
            return DM.DataSet.ImageDatas[image_id].EnvDisplay.Layout;
        }

        /// <summary>
        /// 行数を取得
        /// </summary>
        /// <returns>行数</returns>
        public int GetRowCount()
        {
            // Row and column counts come from EnvPov in the data set, not from one image, so these
            // two take no image ID.
            return DM.DataSet.EnvPov.RowCount;
        }

        /// <summary>
        /// 列数を取得
        /// </summary>
        /// <returns>取得</returns>
        public int GetColumnCount()
        {
            return DM.DataSet.EnvPov.ColumnCount;
        }

        /// <summary>
        /// 主線の色を取得
        /// </summary>
        /// <returns>主線の色番号</returns>
        public byte GetMainColorIndex()
        {
            // The main and sub color indexes are single settings of the data set;
            // CmdEdit.DeletePixel erases with the sub index.
            return DM.DataSet.MainColorIndex;
        }

        /// <summary>
        /// 副線の色を取得
        /// </summary>
        /// <returns>副線の色番号</returns>
        public byte GetSubColorIndex()
        {
            return DM.DataSet.SubColorIndex;
        }

        /// <summary>
        /// 操作を取り消し可能ならば真
        /// </summary>
        /// <returns>取り消し可能ならば真</returns>
        public bool CanUndo()
        {
            return DM.CanUndo;
        }

        /// <summary>
        /// 取消初期化を取り消し可能ならば真
        /// </summary>
        /// <returns>取消初期化を取り消し可能ならば真</returns>
        public bool CanRedo()
        {
            return DM.CanRedo;
        }

        /// <summary>
        /// 最後に保存されてないならば真
        /// </summary>
        /// <returns>最後に保存されてないならば真</returns>
        public bool IsUpdated()
        {
            return DM.IsUpdated;
        }

        /// <summary>
        /// 履歴を確定
        /// </summary>
        /// <param name="image_id">画像ID</param>
        protected void Decide(uint image_id)
        {
            // Decide and Reject pass straight to the data manager. Reject takes no image ID here,
            // unlike OperationBase.DataReject, whose request carries one.
            DM.Decide(image_id);
        }

        /// <summary>
        /// 履歴を破棄し保存点に戻す
        /// </summary>
        protected void Reject()
        {
            DM.Reject();
        }

        /// <summary>
        /// 描画管理クラスの中身を除去
        /// </summary>
        protected void ClearDrawEngins()
        {
            // Each engine is disposed before the dictionary is emptied. DrawEngins refers to the
            // dictionary handed to the constructor, so any other holder of that same instance sees
            // it emptied too.
            foreach (var engin in DrawEngins)
            {
                engin.Value.Dispose();
            }
            DrawEngins.Clear();
        }

        /// <summary>
        /// 線上の図形(ピクセル)を取得
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="x1">開始点X</param>
        /// <param name="y1">開始点Y</param>
        /// <param name="x2">終了点X</param>
        /// <param name="y2">終了点Y</param>
        /// <param name="line_width">線幅</param>
        /// <returns>図形群(ピクセル)</returns>
        protected DataModel.DrawFigure[] GetPixelFiguresOnLine(uint image_id, double x1, double y1, double x2, double y2, double line_width)
        {
            // Hit testing along a line of the given width is done by the image data, which returns
            // the pixel figures found.
            return DM.DataSet.ImageDatas[image_id].GetPixelFiguresOnLine(x1, y1, x2, y2, line_width);
        }

        /// <summary>
        /// 主線の色を設定
        /// </summary>
        /// <param name="color_index">色番号</param>
        protected void SetMainColorIndex(Byte color_index)
        {
            // Writes the shared data-set setting that GetMainColorIndex reads back.
            DM.DataSet.MainColorIndex = color_index;
        }

        /// <summary>
        /// 副線の色を設定
        /// </summary>
        /// <param name="color_index">色番号</param>
        protected void SetSubColorIndex(Byte color_index)
        {
            DM.DataSet.SubColorIndex = color_index;
        }

        /// <summary>
        /// 消しゴムの大きさを取得
        /// </summary>
        /// <returns>大きさ</returns>
        protected int GetEraserSize()
        {
            // The eraser size is a data-set setting and takes no image ID.
            return DM.DataSet.EraserSize;
        }

        /// <summary>
        /// 消しゴムの大きさを設定
        /// </summary>
        /// <param name="value">大きさ</param>
        protected void SetEraserSize(int value)
        {
            DM.DataSet.EraserSize = value;
        }

        /// <summary>
        /// 描画作業用の図形を表示
        /// </summary>
        /// <param name="image_id">画像ID</param>
        protected void ShowPixelGuid(uint image_id, int begin_row, int begin_column, int end_row, int end_column)
        {
            // Visible is false from this line until Make has run, and is set true only at the end.
            DM.DataSet.PixelGuid.Visible = false;

            DM.DataSet.PixelGuid.BeginRow = begin_row;
            DM.DataSet.PixelGuid.BeginColumn = begin_column;
            DM.DataSet.PixelGuid.EndRow = end_row;
            DM.DataSet.PixelGuid.EndColumn = end_column;
            // The guide takes the layout of the given image, so it is built with the same
            // arrangement as that image.
            DM.DataSet.PixelGuid.Layout = DM.DataSet.ImageDatas[image_id].EnvDisplay.Layout;
            DM.DataSet.PixelGuid.Make();

            DM.DataSet.PixelGuid.Visible = true;
        }

        /// <summary>
        /// 描画作業用の図形を非表示
        /// </summary>
        protected void HidePixelGuid()
        {
            DM.DataSet.PixelGuid.Visible = false;
        }

        /// <summary>
        /// ゴムバンド座標を表示する
        /// </summary>
        /// <param name="x1">開始点X</param>
        /// <param name="y1">開始点Y</param>
        /// <param name="x2">終了点X</param>
        /// <param name="y2">終了点Y</param>
        protected void ShowRubberBand(double x1, double y1, double x2, double y2)
        {
            // Same hide, update, show order as the pixel guide; both points are new DrawCoordinate
            // objects on each call.
            DM.DataSet.RubberBand.Visible = false;

            DM.DataSet.RubberBand.BasePoint = new DataModel.DrawCoordinate(x1, y1);
            DM.DataSet.RubberBand.CurrentPoint = new DataModel.DrawCoordinate(x2, y2);
            DM.DataSet.RubberBand.Visible = true;
        }

        /// <summary>
        /// ゴムバンド座標を非表示にする
        /// </summary>
        protected void HideRubberBand()
        {
            DM.DataSet.RubberBand.Visible = false;
        }

        /// <summary>
        /// 画像の表示情報の初期値を設定する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="draw_area_width">描画エリアのClientSize.Width</param>
        /// <param name="draw_area_height">描画エリアのClientSize.Height</param>
        /// <param name="dpi_x">表示系X方向の解像度</param>
        /// <param name="dpi_y">表示系Y方向の解像度</param>
        protected void DefaultSettingDisplay(uint image_id, int draw_area_width, int draw_area_height, float dpi_x, float dpi_y)
        {
            // Resets one image's display settings to fixed starting values: Circle layout, origin
            // (0, 0), scale 1, label on the right, millimeter units and default smoothing.
            DataModel.ImagePackage image_data = DM.DataSet.ImageDatas[image_id];

            //	位置調整
            image_data.EnvDisplay.Layout = LayoutCode.Circle;
            image_data.EnvDisplay.OriginPointX = 0;
            image_data.EnvDisplay.OriginPointY = 0;
            image_data.EnvDisplay.ScaleFactor = 1D;
            image_data.EnvDisplay.Position = ViewPosition.RightSide;

            //	作図環境設定
            image_data.EnvDisplay.Unit = DisplayUnit.Millimeter;
            image_data.EnvDisplay.ImageQuality = System.Drawing.Drawing2D.SmoothingMode.Default;
            // The DPI values come from the caller's display system and are stored per image.
            image_data.EnvDisplay.DpiX = dpi_x;
            image_data.EnvDisplay.DpiY = dpi_y;
            // The draw area size becomes MaximumWidth and MaximumHeight. These later cap the view
            // size in MakeImage, Zoom and Fit, and bound the range used by Move.
            image_data.EnvDisplay.MaximumWidth = draw_area_width;
            image_data.EnvDisplay.MaximumHeight = draw_area_height;
        }

        /// <summary>
        /// 描画の原点となる点を取得する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <returns>座標</returns>
        protected Point GetOriginPoint(uint image_id)
        {
            // The origin is stored as two ints and packed into a System.Drawing.Point here;
            // SetOriginPoint unpacks it the same way.
            int x = DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointX;
            int y = DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointY;

            return new Point(x, y);
        }

        /// <summary>
        /// 描画の原点となる点を設定する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="value">座標</param>
        protected void SetOriginPoint(uint image_id, Point value)
        {
            DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointX = value.X;
            DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointY = value.Y;
        }

        /// <summary>
        /// アニメーションを構成する画像の複製数の配列を取得する
        /// </summary>
        /// <returns>複製数の配列</returns>
        protected int[] GetDuplicateCountArray()
        {
            // The capacity comes from ImageCount, but the loop follows ImageSequence, so the array
            // holds one count per sequence entry in sequence order.
            List<int> count_list = new List<int>(DM.DataSet.EnvAnimation.ImageCount);

            foreach (uint image_id in DM.DataSet.EnvAnimation.ImageSequence)
            {
                DataModel.ImagePackage image_data = DM.DataSet.ImageDatas[image_id];
                count_list.Add(image_data.DuplicateCount);
            }

            return count_list.ToArray();
        }

        /// <summary>
        /// 複製数の配列を画像に反映する
        /// </summary>
        /// <param name="duplicate_count_array">複製数の配列</param>
        /// <param name="start">反映を開始する場所(基底0)</param>
        protected void SetDuplicateCountArray(int[] duplicate_count_array, int start)
        {
            // Array element k goes to sequence position start + k. Positions before start are left
            // alone, and positions past the array's end get 1. With ImageCount 5, start 2 and {3},
            // positions 2, 3 and 4 get 3, 1 and 1.
            int index = start;
            int array_index = 0;

            // The loop runs up to ImageCount whatever the array length, so array elements beyond
            // the sequence's end are not used.
            while (index < DM.DataSet.EnvAnimation.ImageCount)
            {
                int duplicate_count = 1;
                if (array_index < duplicate_count_array.Length)
                {
                    duplicate_count = duplicate_count_array[array_index];
                }
                uint image_id = DM.DataSet.EnvAnimation.ImageSequence[index];

                DM.DataSet.ImageDatas[image_id].DuplicateCount = duplicate_count;

                index++;
                array_index++;
            }
        }

        /// <summary>
        /// 作画イメージを生成する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="view_area_width">描画エリアのClientSize.Width</param>
        /// <param name="view_area_height">描画エリアのClientSize.Height</param>
        protected void MakeImage(uint image_id, int view_area_width, int view_area_height)
        {
            // Each axis uses the smaller of the view size and the stored maximum; a 1200-wide view
            // with MaximumWidth 800 gives 800.
            int max_width = Math.Min(view_area_width, DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumWidth);
            int max_height = Math.Min(view_area_height, DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumHeight);

            DrawEngins[image_id].MakeImage(max_width, max_height);
        }

        /// <summary>
        /// 図形を描画する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        protected void DrawFigures(uint image_id)
        {
            // This and the overwrite and sketch methods below forward to the engine of image_id
            // with no further checks, so that entry must exist.
            DrawEngins[image_id].DrawFigures();
        }

        /// <summary>
        /// 図形群を、色情報が描画されたラスタ、色情報が記録された画素群へ上書き描画する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="pixels">FigureCode.Pixelの図形群</param>
        protected void OverwritePixels(uint image_id, IEnumerable<DataModel.DrawFigure> pixels)
        {
            DrawEngins[image_id].OverwritePixels(pixels);
        }

        /// <summary>
        /// 図形群を、色情報が描画されたラスタ、色情報が記録された画素群へ上書き描画する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="pixel">FigureCode.Pixelの図形</param>
        protected void OverwritePixel(uint image_id, DataModel.DrawPixel pixel)
        {
            DrawEngins[image_id].OverwritePixel(pixel);
        }

        /// <summary>
        /// 図形群を、色情報が描画されたラスタ、色情報が記録された画素群へ上書き描画する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="row">行ID</param>
        /// <param name="column">列ID</param>
        protected void OverwritePixel(uint image_id, int row, int column)
        {
            DrawEngins[image_id].OverwritePixel(row, column);
        }

        /// <summary>
        /// スケッチの表示
        /// </summary>
        /// <param name="image_id">画像ID</param>
        protected void DrawSketch(uint image_id)
        {
            DrawEngins[image_id].DrawSketch();
        }

        /// <summary>
        /// ガイド図形の表示
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="g">グラフィックオブジェクト</param>
        protected void DrawGuidFigure(uint image_id, Graphics g)
        {
            //   作業ピクセルの表示
            if (DM.DataSet.PixelGuid != null && DM.DataSet.PixelGuid.Visible)
            {
                // Each overlay is drawn only when it exists and is Visible; the show and hide
                // methods above set that flag.
                DrawEngins[image_id].DrawPixelGuidFigure(g);
            }

            //   ゴムバンドの表示
            if (DM.DataSet.RubberBand != null && DM.DataSet.RubberBand.Visible)
            {
                DrawEngins[image_id].DrawRubberBandFigure(g);
            }
        }
    }
}
