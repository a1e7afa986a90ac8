/*
 * Paints a rounded rectangle filled with a vertical gradient from BackColor1 at the top to
 * BackColor2 at the bottom, outlined in BackColor2. OnPaint builds the outline with
 * CreateRoundRectPath from four corner arcs of radius Round, and skips all drawing when either
 * colour is Transparent. The control's own BackColor is Transparent, so the area outside the
 * rounded corners shows the parent.
 */
namespace RenveBex.UserControls {
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// 角丸矩形パネルコントロールクラス
    /// </summary>
    public class RoundRectPanel : System.Windows.Forms.UserControl {

        #region コンポーネントデザイナー生成フィールド

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion


        /// <summary>
        /// 丸みを取得または設定します。
        /// </summary>
        public float Round { get; set; }
        /// <summary>
        /// 背景色1 を取得または設定します。
        /// </summary>
        public Color BackColor1 { get; set; }
        /// <summary>
        /// 背景色2 を取得または設定します。
        /// </summary>
        public Color BackColor2 { get; set; }
        /// <summary>
        /// 描画方法を指定する値を取得または設定します。
        /// </summary>
        public SmoothingMode SmoothingMode { get; set; }


        /// <summary>
        /// 角丸矩形パネルコントロールクラスを構築します。
        /// </summary>
        public RoundRectPanel()
            : base() {
            InitializeComponent();
            // Double buffering keeps the gradient from flickering while the panel repaints.
            this.DoubleBuffered = true;
            this.Round = 4;
            this.BackColor = Color.Transparent;
            this.BackColor1 = SystemColors.ControlLight;
            this.BackColor2 = SystemColors.ControlDark;
            this.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
        }


        #region オーバーライドコントロールメソッド

        protected override void OnPaint(PaintEventArgs e) {
            // Smoothing is set before base.OnPaint, so Paint handlers receive the same Graphics
            // setting.
            e.Graphics.SmoothingMode = this.SmoothingMode;
            base.OnPaint(e);
            // 背景色1 && 背景色2 != 透明色
            if (this.BackColor1 != Color.Transparent && this.BackColor2 != Color.Transparent) {
                // 描画領域矩形を生成
                RectangleF rect = new RectangleF(0f, 0f, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                // 角丸矩形を生成
                GraphicsPath rp = CreateRoundRectPath(rect, this.Round);
                // グラデーションエフェクトを生成
                LinearGradientBrush brush = new LinearGradientBrush(rect, this.BackColor1, this.BackColor2, LinearGradientMode.Vertical);
                // 角丸矩形を塗りつぶし
                e.Graphics.FillPath(brush, rp);
                // The brush, pen and path are disposed once drawing is done, since each one holds
                // a GDI+ resource.
                brush.Dispose();
                // 角丸矩形の枠線描画
                Pen pen = new Pen(this.BackColor2);
                e.Graphics.DrawPath(pen, rp);
                pen.Dispose();
                rp.Dispose();
            }
        }
        #endregion


        #region プライベートメソッド

        /// <summary>
        /// Right and Bottom are X plus Width and Y plus Height; OnPaint passes a rectangle one
        /// pixel smaller than the client area so the right and bottom edges of the 1-pixel outline
        /// stay visible.
        /// </summary>
        private GraphicsPath CreateRoundRectPath(RectangleF rect, float radius) {
            return CreateRoundRectPath(rect.X, rect.Y, rect.Right, rect.Bottom, radius);
        }
        private GraphicsPath CreateRoundRectPath(float x1, float y1, float x2, float y2, float radius) {
            GraphicsPath roundRect = new GraphicsPath();
            // Each corner arc sits in a square whose side is twice the radius. With the default
            // Round of 4 on a 100 by 30 panel, the rect runs from 0,0 to 99,29, and the squares
            // start at 0,0, 91,0, 91,21 and 0,21.
            float diameter = radius * 2;
            roundRect.StartFigure();
            // The arcs run clockwise from the top-left corner, each sweeping 90 degrees, and
            // GraphicsPath joins consecutive arcs with straight lines to form the edges;
            // CloseFigure adds the left edge.
            roundRect.AddArc(x1, y1, diameter, diameter, 180, 90);
            roundRect.AddArc(x2 - diameter, y1, diameter, diameter, 270, 90);
            roundRect.AddArc(x2 - diameter, y2 - diameter, diameter, diameter, 0, 90);
            roundRect.AddArc(x1, y2 - diameter, diameter, diameter, 90, 90);
            roundRect.CloseFigure();
            return roundRect;
        }
        #endregion

    }
}
