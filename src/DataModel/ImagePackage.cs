/*
 * Holds one frame's name, its duplicate-draw count, its sketch, its paint pixels and its display
 * settings, and finds the pixel figures at a point or along a line. DrawPixels chooses the parent
 * dataset's rectangle or circle pixel list from the display layout, so EnvDisplay must be set
 * before any lookup. Both searches split the work over the parent's PixelSearchRange, run each
 * range on the thread pool through Search, and block until every range finishes. Setting Name or
 * DuplicateCount marks the frame as updated. ResetUpdateAllImage clears that flag along with the
 * sketch and pixel update flags.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 1枚の画像(コマ)のデータを保持するクラス
    /// </summary>
    class ImagePackage : HistoryItem
    {
        /// <summary>
        /// 計算誤差の許容値
        /// </summary>
        private const double FUDGE_FACTOR = 0.0001;

        private string _name;

        private int _duplicate_count;

        /// <summary>
        /// 画像が属するデータセット
        /// </summary>
        public DataPackage Parent { get; private set; }

        /// <summary>
        /// 画像名
        /// </summary>
        public string Name
        {
            get { return _name; }
            // Any assignment sets IsUpdated, even one that writes the same name again.
            set { _name = value; IsUpdated = true; }
        }

        /// <summary>
        /// アニメーションでの重複描画回数
        /// </summary>
        public int DuplicateCount
        {
            get { return _duplicate_count; }
            set { _duplicate_count = value; IsUpdated = true; }
        }

        /// <summary>
        /// 削除済みか
        /// </summary>
        public bool IsRemoved { get; set; }

        /// <summary>
        /// 名前、重複描画回数が確定後に更新されたか
        /// </summary>
        public bool IsUpdated { get; private set; }

        public ItemManager<DrawFigure> DrawSketch { get; set; }

        public PaintPixels PaintPixels { get; set; }

        public SettingDisplay EnvDisplay { get; set; }

        /// <summary>
        /// 表示配置方法に応じたピクセル図形群(行優先で並ぶ)
        /// </summary>
        public ItemManager<DrawPixel> DrawPixels
        {
            // The main constructor never sets EnvDisplay, so this getter needs it to be assigned
            // first.
            get { return EnvDisplay.Layout == LayoutCode.Rectangle ? Parent.DrawRectPixels : Parent.DrawCirclePixels; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">画像が属するデータセット</param>
        public ImagePackage(DataPackage parent)
        {
            HistoryDataType = HistoryDataCode.ImageData;
            Parent = parent;
            _name = String.Empty;
            _duplicate_count = 1;
            IsRemoved = false;
            // DrawSketch and PaintPixels are still null at this point, so here the call only
            // clears IsUpdated.
            ResetUpdateAllImage();
        }

        /// <summary>
        /// コピーコンストラクタ(履歴用)
        /// </summary>
        /// <param name="source">コピー元</param>
        public ImagePackage(ImagePackage source)
        {
            HistoryDataType = source.HistoryDataType;
            ParentID = source.ParentID;
            ID = source.ID;
            Parent = source.Parent;
            _name = source.Name;
            _duplicate_count = source.DuplicateCount;
            IsRemoved = source.IsRemoved;
            DrawSketch = source.DrawSketch;
            PaintPixels = source.PaintPixels;
            EnvDisplay = source.EnvDisplay;
            // A history copy always starts not updated, whatever the source's flag is.
            IsUpdated = false;
        }

        /// <summary>
        /// 画像が保持するデータを全て更新されていないものとします
        /// </summary>
        public void ResetUpdateAllImage()
        {
            IsUpdated = false;
            if (DrawSketch != null) DrawSketch.ResetUpdate();
            if (PaintPixels != null) PaintPixels.ResetUpdate();
        }

        /// <summary>
        /// 実座標を含むピクセルの行・列を取得
        /// </summary>
        /// <returns>ピクセルがあれば真</returns>
        public bool GetRowColumn(double x, double y, out int row, out int column)
        {
            // Both outputs stay at -1 when no pixel contains the point.
            row = -1;
            column = -1;
            // Each range's worker stops at the first pixel in its slice that contains the point,
            // so each result holds at most one pixel.
            List<TPPixelSearch> results = Search(range => new TPPixelSearch(range), param =>
            {
                ItemManager<DrawPixel> pixels = DrawPixels;
                for (int i = param.ItemIndex; i < param.ItemIndex + param.ItemCount; i++)
                {
                    if (pixels[i].PointIn(x, y))
                    {
                        param.AddPixel(pixels[i]);
                        break;
                    }
                }
            });
            // Results are in the order of the search ranges. The first hit in that order wins, and
            // overlapping pixels found in later ranges are ignored.
            foreach (TPPixelSearch result in results)
            {
                foreach (DrawPixel pixel in result.GetPixelCollection())
                {
                    row = pixel.Row;
                    column = pixel.Column;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 行・列のピクセル図形を取得
        /// </summary>
        /// <returns>範囲外なら null</returns>
        public DrawPixel GetPixelFigure(int row, int column)
        {
            SettingPov pov = Parent.EnvPov;
            if (row < 0 || row >= pov.RowCount || column < 0 || column >= pov.ColumnCount)
            {
                return null;
            }
            // The index is row-major. With 10 columns, row 2, column 3 is index 2*10+3 = 23.
            return DrawPixels[pov.ColumnCount * row + column];
        }

        /// <summary>
        /// 2点を結ぶ線分から線幅の半分以内に中心があるピクセル図形を取得
        /// </summary>
        public DrawPixel[] GetPixelFiguresOnLine(double x1, double y1, double x2, double y2, double line_width)
        {
            double length = Geometry.Distance(x1, y1, x2, y2);
            // A zero-length segment uses angle 0. The test then becomes a circle of half the line
            // width around the start point.
            double angle = length > 0.0 ? Geometry.VectorAngle(x1, y1, x2, y2) : 0.0;
            List<TPPixelSearch> results = Search(range => new TPOnLinePixelSearch(range, x1, y1, angle, length, line_width / 2.0, FUDGE_FACTOR), param =>
            {
                TPOnLinePixelSearch line = (TPOnLinePixelSearch)param;
                ItemManager<DrawPixel> pixels = DrawPixels;
                // The cosine and sine are computed once per range, not once per pixel.
                double cos = Math.Cos(Geometry.Radian(line.Angle));
                double sin = Math.Sin(Geometry.Radian(line.Angle));
                for (int i = line.ItemIndex; i < line.ItemIndex + line.ItemCount; i++)
                {
                    // 線分の座標系に変換し、中心から線分までの距離で判定する
                    double dx = pixels[i].CenterPoint.X - line.X;
                    double dy = pixels[i].CenterPoint.Y - line.Y;
                    // along is the centre's distance along the segment from its start, and across
                    // is its signed distance off the segment.
                    double along = dx * cos + dy * sin;
                    double across = -dx * sin + dy * cos;
                    // beyond is how far the projection lies before the start or past the end, and
                    // 0 while it lies within the segment. Example: length 10, along 12 and across
                    // 1 give beyond 2 and a distance of sqrt(5), about 2.24.
                    double beyond = Math.Max(0.0, Math.Max(-along, along - line.Length));
                    // The fudge factor lets centres that lie exactly on the boundary pass despite
                    // rounding.
                    if (Geometry.Distance(0.0, 0.0, beyond, across) <= line.HalfWidth + line.Fudge)
                    {
                        line.AddPixel(pixels[i]);
                    }
                }
            });
            // Pixels are merged in range order, with no duplicate check between ranges.
            List<DrawPixel> found = new List<DrawPixel>();
            foreach (TPPixelSearch result in results)
            {
                found.AddRange(result.GetPixelCollection());
            }
            return found.ToArray();
        }

        /// <summary>
        /// 検索範囲ごとにスレッドプールで検索し、全て完了するまで待ちます
        /// </summary>
        private List<TPPixelSearch> Search(Func<ListRange, TPPixelSearch> create, Action<TPPixelSearch> search)
        {
            List<TPPixelSearch> results = new List<TPPixelSearch>();
            // The count starts at 1 so it cannot reach zero while ranges are still being queued.
            // The Signal after the loop releases that hold before waiting.
            using (CountdownEvent done = new CountdownEvent(1))
            {
                foreach (ListRange range in Parent.PixelSearchRange)
                {
                    TPPixelSearch param = create(range);
                    results.Add(param);
                    // The count is raised before queueing, so a fast worker's Signal can never
                    // arrive before its own count.
                    done.AddCount();
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        // Signal runs even when search throws, so Wait is not left waiting on that
                        // range.
                        try { search(param); }
                        finally { done.Signal(); }
                    });
                }
                done.Signal();
                done.Wait();
            }
            // With no search ranges, this returns an empty list as soon as the initial count is
            // released.
            return results;
        }
    }
}
