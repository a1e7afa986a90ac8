namespace RenveBex.UserControls {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 画像ビューの制御クラス
    /// タブページ内に１つの画像を表示し、表示領域の入力をイベントとして通知します。
    /// </summary>
    internal class ImageView : System.Windows.Forms.UserControl {

        #region フィールド

        private readonly ViewAreaControl _view_area;
        private readonly DrawImageBuffer _draw_image_buffer;
        private readonly DrawGuidFigure _draw_guid_figure;
        private double _opacity = 1.0;
        #endregion


        #region イベント

        /// <summary>
        /// 表示領域でマウスボタンが押されたときに発生します。
        /// </summary>
        public event MouseEventHandler ViewMouseDown;
        /// <summary>
        /// 表示領域でマウスボタンが離されたときに発生します。
        /// </summary>
        public event MouseEventHandler ViewMouseUp;
        /// <summary>
        /// 表示領域でマウスポインタが移動したときに発生します。
        /// </summary>
        public event MouseEventHandler ViewMouseMove;
        /// <summary>
        /// 表示領域でマウスホイールが操作されたときに発生します。
        /// </summary>
        public event MouseEventHandler ViewMouseWheel;
        /// <summary>
        /// マウスポインタが表示領域から離れたときに発生します。
        /// </summary>
        public event EventHandler ViewMouseLeave;
        /// <summary>
        /// 表示領域でキーが押されたときに発生します。
        /// </summary>
        public event KeyEventHandler ViewKeyDown;
        /// <summary>
        /// 表示領域でキーが離されたときに発生します。
        /// </summary>
        public event KeyEventHandler ViewKeyUp;
        /// <summary>
        /// 表示領域のサイズが変更されたときに発生します。
        /// </summary>
        public event EventHandler ViewResize;
        #endregion


        #region プロパティ

        /// <summary>
        /// 画像IDを取得します。
        /// </summary>
        public uint ImageID { get; private set; }

        /// <summary>
        /// 画像名称を取得または設定します。
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        /// 画像バッファを描画するときの不透明度を取得または設定します。
        /// </summary>
        public double Opacity {
            get { return this._opacity; }
            set {
                this._opacity = value;
                this._view_area.Invalidate();
            }
        }

        /// <summary>
        /// 表示領域を取得します。
        /// マウス座標と表示サイズはこのコントロールを基準にします。
        /// </summary>
        public Control ViewArea {
            get { return this._view_area; }
        }
        #endregion


        /// <summary>
        /// 画像ビューの制御クラスを構築します。
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="image_name">画像名称</param>
        /// <param name="draw_image_buffer">画像バッファの描画関数</param>
        /// <param name="draw_guid_figure">ガイド図形の描画関数</param>
        public ImageView(uint image_id, string image_name,
            DrawImageBuffer draw_image_buffer, DrawGuidFigure draw_guid_figure) {
            this.ImageID = image_id;
            this.ImageName = image_name;
            this._draw_image_buffer = draw_image_buffer;
            this._draw_guid_figure = draw_guid_figure;

            this._view_area = new ViewAreaControl();
            this._view_area.Dock = DockStyle.Fill;
            this._view_area.Paint += this.view_area_Paint;
            this._view_area.MouseDown += this.view_area_MouseDown;
            this._view_area.MouseUp += (sender, e) => ViewMouseUp?.Invoke(this, e);
            this._view_area.MouseMove += (sender, e) => ViewMouseMove?.Invoke(this, e);
            this._view_area.MouseWheel += (sender, e) => ViewMouseWheel?.Invoke(this, e);
            this._view_area.MouseLeave += (sender, e) => ViewMouseLeave?.Invoke(this, e);
            this._view_area.KeyDown += this.view_area_KeyDown;
            this._view_area.KeyUp += this.view_area_KeyUp;
            this._view_area.Resize += (sender, e) => ViewResize?.Invoke(this, e);
            this.Controls.Add(this._view_area);
        }


        #region イベントハンドラ

        private void view_area_Paint(object sender, PaintEventArgs e) {
            // The buffer is drawn first and the guide figures (pixel guide, rubber band) on top.
            this._draw_image_buffer?.Invoke(this._opacity, e.Graphics);
            this._draw_guid_figure?.Invoke(this.ImageID, e.Graphics);
        }

        private void view_area_MouseDown(object sender, MouseEventArgs e) {
            // The view area takes focus on a click, so Escape and Ctrl reach the operations.
            if (this._view_area.Focused == false) {
                this._view_area.Focus();
            }
            ViewMouseDown?.Invoke(this, e);
        }

        private void view_area_KeyDown(object sender, KeyEventArgs e) {
            if (IsKeyPreviewed() == false) {
                ViewKeyDown?.Invoke(this, e);
            }
        }

        private void view_area_KeyUp(object sender, KeyEventArgs e) {
            if (IsKeyPreviewed() == false) {
                ViewKeyUp?.Invoke(this, e);
            }
        }

        /// <summary>
        /// A form with KeyPreview sees the key before the view area. MainForm then forwards it
        /// itself while the view area has focus, without setting Handled. Raising ViewKeyDown or
        /// ViewKeyUp as well would pass the same key to the operation twice, so in that case the
        /// view area's key events are not passed on.
        /// </summary>
        private bool IsKeyPreviewed() {
            Form form = this.FindForm();
            return (form != null && form.KeyPreview);
        }
        #endregion


        /// <summary>
        /// 表示領域コントロール
        /// クリックでフォーカスを受け取ります。
        /// </summary>
        private sealed class ViewAreaControl : Control {
            public ViewAreaControl() {
                // No OptimizedDoubleBuffer: under Mono its back buffer drops an image drawn larger
                // than the control, and the image buffer is as large as the whole draw area.
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw |
                    ControlStyles.Selectable, true);
                this.TabStop = true;
            }
        }
    }
}
