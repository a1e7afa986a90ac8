/*
 * Implements the line tool for the pixel image view. A left or right press on a pixel records a
 * start point and a palette index, mouse moves draw a rubber band between pixel centres, and the
 * release posts a line request and commits the image data. Holding Ctrl alone turns a click into a
 * colour pick into the main or sub colour instead. All drag state lives in the fields, and
 * IsDrawing gates wheel, key and cursor handling so nothing else disturbs a drag in progress.
 * Every request goes through PostRequest on the parent's notice queue.
 */
namespace RenveBex.Operation {
    using RenveBex.Forms;
    using RenveBex.UserControls;
    using System.Windows.Forms;

    /// <summary>
    /// 線描画操作クラス
    /// </summary>
    internal class OpLine : Operation {

        /// <summary>
        /// Palette index captured at press time: the main colour for a left press, the sub colour
        /// for a right press, so changing colours mid-drag does not alter the line being drawn.
        /// </summary>
        private byte _color_index = 0;
        /// <summary>
        /// Start point of the line, snapped to the centre of the pressed pixel in real coordinates;
        /// it is reset to 0 after each release.
        /// </summary>
        private double _base_x = 0.0;
        private double _base_y = 0.0;
        /// <summary>
        /// Last pixel the guide was posted for; -1 means the cursor is outside the grid, so
        /// entering any pixel posts a new guide.
        /// </summary>
        private int _select_row = -1;
        private int _select_column = -1;
        private bool IsDrawing { get; set; } = false;


        /// <summary>
        /// 線描画操作を構築します。
        /// </summary>
        public OpLine(MainForm main_form)
            : base(main_form) {
            OperationCode = OperationCode.Line;
            IsExclusive = true;
            IsContinue = true;
            ViewMoveEnable = true;
            ViewZoomEnable = true;
            IsDrawing = false;
        }

        /// <summary>
        /// 操作を実行します。
        /// </summary>
        /// <param name="iv">描画領域</param>
        public override void Execute(ImageView iv) {
            // Commits the image data through DataDecide before the base execution runs; MouseUp
            // calls this at the end of every drag.
            DataDecide(iv.ImageID);
            base.Execute(iv);
        }

        /// <summary>
        /// 操作を破棄します。
        /// </summary>
        /// <param name="iv">描画領域</param>
        public override void Cancel(ImageView iv) {
            // Discards the uncommitted image data instead of committing it.
            DataReject(iv.ImageID);
            base.Cancel(iv);
        }

        /// <summary>
        /// マウスボタンが押されたとき発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        public override void MouseDown(ImageView sender, MouseEventArgs e) {
            double real_x = 0.0;
            double real_y = 0.0;
            // The screen position is converted to real coordinates first; GetRowColumn then fails
            // for points outside the image grid.
            Parent.CM.GetRealCoordinate(sender.ImageID, e.X, e.Y, out real_x, out real_y);
            int row = 0;
            int column = 0;
            if (Parent.CM.GetRowColumn(sender.ImageID, real_x, real_y, out row, out column)) {
                // Ctrl held without Shift or Alt means colour picking: left copies the pixel's
                // index into the main colour and right into the sub colour, while a middle or
                // other button does nothing at all.
                if (!ShiftKey && CtrlKey && !AltKey) {
                    if (e.Button == MouseButtons.Left) {
                        Parent.SetMainColor(Parent.CM.GetPixelColorIndex(sender.ImageID, row, column));
                        return;
                    }
                    else if (e.Button == MouseButtons.Right) {
                        Parent.SetSubColor(Parent.CM.GetPixelColorIndex(sender.ImageID, row, column));
                        return;
                    }
                }
                else if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) {
                    // A second press while already drawing is ignored, which keeps the original
                    // start point and colour.
                    if (!IsDrawing) {
                        if (e.Button == MouseButtons.Left) {
                            _color_index = Parent.CM.GetMainColorIndex();
                        }
                        else if (e.Button == MouseButtons.Right) {
                            _color_index = Parent.CM.GetSubColorIndex();
                        }
                        double x = 0.0, y = 0.0;
                        // Drawing only starts if the pixel centre can be resolved; otherwise
                        // IsDrawing stays false and the release posts nothing.
                        if (Parent.CM.GetPixelCenterCoordinate(sender.ImageID, row, column, out x, out y)) {
                            _base_x = x;
                            _base_y = y;
                            IsDrawing = true;
                        }
                    }
                }
                else {
                    // Any other button, pressed without the Ctrl-only combination, abandons the
                    // drag without posting any request.
                    IsDrawing = false;
                }
            }
            else {
                // Outside the grid the press goes to the base handler, but only when no drag is
                // active.
                if (!IsDrawing) {
                    base.MouseDown(sender, e);
                }
            }
        }

        /// <summary>
        /// マウスボタンが解放されたとき発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        public override void MouseUp(ImageView sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) {
                if (IsDrawing) {
                    double real_x = 0.0;
                    double real_y = 0.0;
                    Parent.CM.GetRealCoordinate(sender.ImageID, e.X, e.Y, out real_x, out real_y);
                    int row = 0;
                    int column = 0;
                    // The line is posted only if the release lands on a pixel, and its end point
                    // is snapped to that pixel's centre; pressing and releasing on pixel (2,3)
                    // gives identical start and end points.
                    if (Parent.CM.GetRowColumn(sender.ImageID, real_x, real_y, out row, out column)) {
                        double x = 0.0, y = 0.0;
                        if (Parent.CM.GetPixelCenterCoordinate(sender.ImageID, row, column, out x, out y)) {
                            // The view area's client width and height travel with the request
                            // alongside both endpoints and the palette index.
                            Request.RMPaintLine request = new Request.RMPaintLine(Parent.NoticeQueue, sender.ImageID, sender.ViewArea.ClientSize.Width, sender.ViewArea.ClientSize.Height, _base_x, _base_y, x, y, _color_index);
                            PostRequest(request);
                        }
                    }
                    // Execute runs even when the release was outside the grid and no line was
                    // posted; after it, the rubber band is hidden and the drag state is cleared.
                    Execute(sender);
                    PostRequest(new Request.RMRubberBandHide(Parent.NoticeQueue));
                    _base_x = 0.0;
                    _base_y = 0.0;
                    IsDrawing = false;
                }
            }
            // The base handler always sees the release, whether or not a drag was in progress.
            base.MouseUp(sender, e);
        }

        /// <summary>
        /// マウスが移動されたとき発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        public override void MouseMove(ImageView sender, MouseEventArgs e) {
            double real_x = 0.0;
            double real_y = 0.0;
            Parent.CM.GetRealCoordinate(sender.ImageID, e.X, e.Y, out real_x, out real_y);
            int row = 0;
            int column = 0;
            if (Parent.CM.GetRowColumn(sender.ImageID, real_x, real_y, out row, out column)) {
                // 枠内カーソル
                if (_select_row != row || _select_column != column) {
                    _select_row = row;
                    _select_column = column;
                    Request.RMPixelGuidShow request = new Request.RMPixelGuidShow(Parent.NoticeQueue, sender.ImageID, row, column, row, column);
                    PostRequest(request);
                }
                // While dragging, the rubber band follows the current pixel centre; otherwise only
                // the cursor shape is updated.
                if (IsDrawing) {
                    double x = 0.0, y = 0.0;
                    if (Parent.CM.GetPixelCenterCoordinate(sender.ImageID, row, column, out x, out y)) {
                        Request.RMRubberBandShow request = new Request.RMRubberBandShow(Parent.NoticeQueue, _base_x, _base_y, x, y);
                        PostRequest(request);
                    }
                }
                else {
                    SetCursor(sender, real_x, real_y);
                }
            }
            else {
                // 枠外カーソル
                _select_row = -1;
                _select_column = -1;
                // Leaving the grid hides the guide and the rubber band on every move, but
                // IsDrawing stays true, so moving back onto a pixel shows the band again from the
                // same start point.
                Request.RMPixelGuidHide request = new Request.RMPixelGuidHide(Parent.NoticeQueue);
                PostRequest(request);
                PostRequest(new Request.RMRubberBandHide(Parent.NoticeQueue));
                if (!IsDrawing) {
                    SetCursor(sender, real_x, real_y);
                }
            }
            base.MouseMove(sender, e);
        }

        /// <summary>
        /// マウスホイールが回転したとき発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        public override void MouseWheel(ImageView sender, MouseEventArgs e) {
            // The wheel is ignored entirely during a drag; when idle, the guide is hidden before
            // the base handler processes the wheel.
            if (!IsDrawing) {
                Request.RMPixelGuidHide request = new Request.RMPixelGuidHide(Parent.NoticeQueue);
                PostRequest(request);
                base.MouseWheel(sender, e);
            }
        }

        /// <summary>
        /// キーが押されたとき発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        public override void KeyDown(ImageView sender, KeyEventArgs e) {
            // The cursor is refreshed after the base handler whenever no drag is active, since the
            // shape SetCursor picks depends on the Ctrl, Shift and Alt flags.
            base.KeyDown(sender, e);
            if (!IsDrawing) {
                SetCursor(sender);
            }
        }

        /// <summary>
        /// キーが離されたとき発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        public override void KeyUp(ImageView sender, KeyEventArgs e) {
            base.KeyUp(sender, e);
            if (!IsDrawing) {
                SetCursor(sender);
            }
        }

        /// <summary>
        /// カーソル形状を変更します。
        /// </summary>
        /// <param name="iv">描画領域</param>
        /// <param name="x">実際の位置 X 座標</param>
        /// <param name="y">実際の位置 Y 座標</param>
        protected override void SetCursor(ImageView iv, double x, double y) {
            int row;
            int column;
            // The cursor rule mirrors MouseDown: Ctrl alone over a pixel shows the picker, any
            // other key state over a pixel shows the pencil, and the cross appears outside the
            // grid.
            if (Parent.CM.GetRowColumn(iv.ImageID, x, y, out row, out column)) {
                if (!ShiftKey && CtrlKey && !AltKey) {
                    iv.ViewArea.Cursor = Parent.OC.Picker;
                }
                else {
                    iv.ViewArea.Cursor = Parent.OC.Pencil;
                }
            }
            else {
                iv.ViewArea.Cursor = Parent.OC.Cross;
            }
        }
    }
}
