/*
 * Holds the designer's display settings (visibility of grid, pixels and sketch, pixel opacity and
 * several area and line colours) as a history item, and tracks whether any of them has been
 * assigned since the last reset. Each property setter raises IsUpdated. Both constructors assign
 * their values through those setters and then call ResetUpdate, so a new or copied instance starts
 * as not updated. DefaultSetting restores only the visibility flags and the opacity; the colours
 * keep their field initialisers or their copied values.
 */
using System.Drawing;

namespace RenveBex.DataModel
{
    class SettingDesigner : HistoryItem
    {
        /// <summary>
        /// イメージデータリストの最大数
        /// </summary>
        public const int IMAGE_DATA_MAX = 100;
        /// <summary>
        /// ピクセルの透過率の既定値
        /// </summary>
        public const double PIXEL_OPACITY_DEFAULT = 1.0d;

        /// <summary>
        /// These false initialisers last only until DefaultSetting runs; the parameterless
        /// constructor turns all three visibility flags on.
        /// </summary>
        private bool _grid_visible = false;
        /// <summary>
        /// グリッドの表示状態を取得、設定するプロパティ
        /// </summary>
        public bool GridVisible
        {
            get { return _grid_visible; }
            // The flag is raised on every assignment, even when the new value equals the old one,
            // so IsUpdated means "set since reset" rather than "changed".
            set { _grid_visible = value; IsUpdated = true; }
        }

        private bool _pixel_visible = false;
        /// <summary>
        /// ピクセルの表示状態を取得、設定するプロパティ
        /// </summary>
        public bool PixelVisible
        {
            get { return _pixel_visible; }
            set { _pixel_visible = value; IsUpdated = true; }
        }

        private bool _sketch_visible = false;
        /// <summary>
        /// スケッチの表示状態を取得、設定するプロパティ
        /// </summary>
        public bool SketchVisible
        {
            get { return _sketch_visible; }
            set { _sketch_visible = value; IsUpdated = true; }
        }

        /// <summary>
        /// With no initialiser this stays 0.0 until DefaultSetting assigns PIXEL_OPACITY_DEFAULT
        /// (1.0).
        /// </summary>
        private double _pixel_opacity;
        /// <summary>
        /// ピクセルの透過率を取得、設定するプロパティ
        /// </summary>
        public double PixelOpacity
        {
            get { return _pixel_opacity; }
            set { _pixel_opacity = value; IsUpdated = true; }
        }

        /// <summary>
        /// Color.FromArgb takes alpha first, so 255 makes this background fully opaque.
        /// </summary>
        private Color _right_background_color = Color.FromArgb(255, 32, 32, 48);
        /// <summary>
        /// 描画エリア右側の背景色を取得、設定するプロパティ
        /// </summary>
        public Color RightSideBackgroundColor
        {
            get { return _right_background_color; }
            set { _right_background_color = value; IsUpdated = true; }
        }

        private Color _left_background_color = Color.FromArgb(255, 48, 32, 32);
        /// <summary>
        /// 描画エリア左側の背景色を取得、設定するプロパティ
        /// </summary>
        public Color LeftSideBackgroundColor
        {
            get { return _left_background_color; }
            set { _left_background_color = value; IsUpdated = true; }
        }

        private Color _base_line_color = Color.FromArgb(255, 64, 64, 64);
        /// <summary>
        /// 基準線の色を取得、設定するプロパティ
        /// </summary>
        public Color BaseLineColor
        {
            get { return _base_line_color; }
            set { _base_line_color = value; IsUpdated = true; }
        }

        /// <summary>
        /// Alpha 128 makes the grid lines about half transparent, unlike the opaque colours above.
        /// </summary>
        private Color _grid_line_color = Color.FromArgb(128, 48, 48, 48);
        /// <summary>
        /// グリッドの色を取得、設定する色プロパティ
        /// </summary>
        public Color GridColor
        {
            get { return _grid_line_color; }
            set { _grid_line_color = value; IsUpdated = true; }
        }

        private Color _pixel_guid_color = Color.Orange;
        /// <summary>
        /// ピクセルガイドの色を取得、設定するプロパティ
        /// </summary>
        public Color PixelGuidColor
        {
            get { return _pixel_guid_color; }
            set { _pixel_guid_color = value; IsUpdated = true; }
        }

        private Color _rubber_band_color = Color.OrangeRed;
        /// <summary>
        /// ラバーバンドの色を取得、設定するプロパティ
        /// </summary>
        public Color RubberBandColor
        {
            get { return _rubber_band_color; }
            set { _rubber_band_color = value; IsUpdated = true; }
        }
        /// <summary>
        /// データが更新されているかを取得するプロパティ
        /// </summary>
        public bool IsUpdated { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingDesigner()
        {
            HistoryDataType = HistoryDataCode.EnvDesigner;
            DefaultSetting();
            // Must follow DefaultSetting: its setters raise IsUpdated, and clearing the flag last
            // makes a newly built object report no pending update.
            ResetUpdate();
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public SettingDesigner(SettingDesigner source)
        {
            // The implicit base constructor has already set None and uint.MaxValue for the type
            // and IDs; these lines overwrite them with the source's values.
            HistoryDataType = source.HistoryDataType;
            ParentID = source.ParentID;
            ID = source.ID;
            // Copying through the public setters raises IsUpdated on each line, and the source's
            // own IsUpdated is not carried over.
            GridVisible = source.GridVisible;
            PixelVisible = source.PixelVisible;
            SketchVisible = source.SketchVisible;
            PixelOpacity = source.PixelOpacity;
            RightSideBackgroundColor = source.RightSideBackgroundColor;
            LeftSideBackgroundColor = source.LeftSideBackgroundColor;
            BaseLineColor = source.BaseLineColor;
            GridColor = source.GridColor;
            PixelGuidColor = source.PixelGuidColor;
            RubberBandColor = source.RubberBandColor;
            // Clears the flag the setters raised, so the copy starts as not updated whatever the
            // state of the source.
            ResetUpdate();
        }
        /// <summary>
        /// 更新状態をリセットする
        /// </summary>
        public void ResetUpdate()
        {
            IsUpdated = false;
        }

        /// <summary>
        /// Resets only the three visibility flags and the opacity, leaving colours and IDs as they
        /// are. IsUpdated ends up true because the values go through the setters.
        /// </summary>
        public void DefaultSetting()
        {
            GridVisible = true;
            PixelVisible = true;
            SketchVisible = true;
            PixelOpacity = PIXEL_OPACITY_DEFAULT;
        }
    }
}
