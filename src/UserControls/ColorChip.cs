namespace RenveBex.UserControls {
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 色チップコントロールクラス
    /// パレットの１色を表示します。
    /// </summary>
    public class ColorChip : System.Windows.Forms.Panel {

        #region フィールド

        private Color _color_sample = SystemColors.Control;
        private Border3DStyle _border_type = Border3DStyle.SunkenOuter;
        #endregion


        #region プロパティ

        /// <summary>
        /// パレット上の色番号を取得または設定します。
        /// </summary>
        public byte ColorIndex { get; set; }

        /// <summary>
        /// 表示する色を取得または設定します。
        /// </summary>
        public Color ColorSample {
            get { return this._color_sample; }
            set {
                this._color_sample = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 3D 境界線のスタイルを取得または設定します。
        /// </summary>
        public Border3DStyle BorderType {
            get { return this._border_type; }
            set {
                this._border_type = value;
                this.Invalidate();
            }
        }
        #endregion


        /// <summary>
        /// 色チップコントロールクラスを構築します。
        /// </summary>
        public ColorChip()
            : base() {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }


        #region オーバーライドコントロールメソッド

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // The colour is filled over the whole chip and the 3D border is drawn over its edge.
            using (SolidBrush brush = new SolidBrush(this._color_sample)) {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
            ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle, this._border_type);
        }
        #endregion
    }
}
