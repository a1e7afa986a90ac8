/*
 * Stores a frame's display settings: layout, origin, zoom, panel position, unit, smoothing,
 * resolution and maximum size. It also converts real lengths to display pixels. FactorX and
 * FactorY derive pixels per unit from DPI, the chosen unit and ScaleFactor on every read, so they
 * follow any change to those settings. The copy constructor carries over every setting together
 * with the history IDs.
 */
using System.Drawing.Drawing2D;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 画像ごとの表示設定を保存するクラス
    /// </summary>
    class SettingDisplay : HistoryItem
    {
        /// <summary>
        /// 1インチあたりのミリメートル
        /// </summary>
        public const double MILLIMETER_PER_INCH = 25.4;

        public LayoutCode Layout { get; set; }

        public int OriginPointX { get; set; }

        public int OriginPointY { get; set; }

        public double ScaleFactor { get; set; }

        public ViewPosition Position { get; set; }

        public DisplayUnit Unit { get; set; }

        public SmoothingMode ImageQuality { get; set; }

        public float DpiX { get; set; }

        public float DpiY { get; set; }

        public int MaximumWidth { get; set; }

        public int MaximumHeight { get; set; }

        /// <summary>
        /// 実座標の長さ1に対する表示ピクセル数(X方向)
        /// </summary>
        public double FactorX
        {
            get { return GetFactor(DpiX); }
        }

        /// <summary>
        /// 実座標の長さ1に対する表示ピクセル数(Y方向)
        /// </summary>
        public double FactorY
        {
            get { return GetFactor(DpiY); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingDisplay()
        {
            HistoryDataType = HistoryDataCode.EnvDisplay;
            // Defaults are a circle layout, scale 1, millimetres and 96 DPI on both axes. The
            // origin and maximum size stay at 0.
            Layout = LayoutCode.Circle;
            ScaleFactor = 1D;
            Position = ViewPosition.RightSide;
            Unit = DisplayUnit.Millimeter;
            ImageQuality = SmoothingMode.Default;
            DpiX = 96F;
            DpiY = 96F;
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="source"></param>
        public SettingDisplay(SettingDisplay source)
        {
            HistoryDataType = source.HistoryDataType;
            ParentID = source.ParentID;
            ID = source.ID;
            Layout = source.Layout;
            OriginPointX = source.OriginPointX;
            OriginPointY = source.OriginPointY;
            ScaleFactor = source.ScaleFactor;
            Position = source.Position;
            Unit = source.Unit;
            ImageQuality = source.ImageQuality;
            DpiX = source.DpiX;
            DpiY = source.DpiY;
            MaximumWidth = source.MaximumWidth;
            MaximumHeight = source.MaximumHeight;
        }

        /// <summary>
        /// 解像度と単位と倍率から、実座標から表示座標への係数を求めます。
        /// </summary>
        private double GetFactor(float dpi)
        {
            // Any unit other than Inch is treated as millimetres. Example: 96 DPI in millimetres
            // gives 96 / 25.4, about 3.78 pixels per millimetre, and about 7.56 with ScaleFactor
            // 2. In inches it is 96 × 2 = 192.
            double per_unit = Unit == DisplayUnit.Inch ? dpi : dpi / MILLIMETER_PER_INCH;
            return per_unit * ScaleFactor;
        }
    }
}
