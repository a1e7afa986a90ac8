/*
 * Pencil tool for an ImageView: each mouse position is turned into a real coordinate and then a
 * row and column through Parent.CM. With Ctrl alone held, a left or right click on a cell copies
 * that cell's colour index into the main or sub colour. A plain left or right press on a cell
 * posts an RMPaintDot and starts a stroke; every move during the stroke posts an RMPaintLine from
 * the last stored point to the pointer, and the release calls Execute and ends it. Moves also post
 * guide show and hide requests as the hovered cell changes, and Cancel rejects the image's data.
 */
using System.Windows.Forms;

using RenveBex.UserControls;
using RenveBex.Forms;
using RenveBex.Request;

namespace RenveBex.Operation
{
    // 鉛筆処理クラス

    class OpPencil : Operation
    {
        /// <summary>
        /// Real coordinate of the last painted point; each RMPaintLine starts here and this is then
        /// advanced, so segments of one stroke join. Set on press, on every drawing move and on
        /// release.
        /// </summary>
        private double _draw_x = 0;
        private double _draw_y = 0;

        /// <summary>
        /// True from a paint press on a cell until a left or right release, or until another button
        /// such as the middle one is pressed on a cell. While true, key-driven cursor changes, the
        /// wheel and base MouseDown off the grid are suppressed.
        /// </summary>
        private bool IsDrawing { get; set; }
        /// <summary>
        /// -1 means no hovered cell; MouseMove compares these so the guide is posted again only
        /// when the hovered cell changes.
        /// </summary>
        private int _select_row = -1;
        private int _select_column = -1;

        // コンストラクタ

        public OpPencil(MainForm main_form)
            : base(main_form)
        {
            // 操作種別設定
            OperationCode = OperationCode.Pencil;
            // 終了要求有効
            IsExclusive = true;
            // 継続実行有効
            IsContinue = true;
            // 表示域移動操作有効
            ViewMoveEnable = true;
            // 表示域倍率変更操作有効
            ViewZoomEnable = true;
            // 描画状態を解除する
            IsDrawing = false;
        }

        // 実行

        public override void Execute(ImageView iv)
        {
            // MouseUp calls this at the end of every stroke, so the image's data is decided once
            // per stroke rather than per dot or line request.
            base.DataDecide(iv.ImageID);
            base.Execute(iv);
        }

        // 取消

        public override void Cancel(ImageView iv)
        {
            // Counterpart of Execute: the image's data goes through DataReject before base
            // cancellation.
            base.DataReject(iv.ImageID);
            base.Cancel(iv);
        }

        // キー入力ダウン

        public override void KeyDown(ImageView sender, KeyEventArgs e)
        {
            base.KeyDown(sender, e);
            // Pressing or releasing Ctrl can switch between picker and pencil cursors, but the
            // cursor is not changed during a stroke.
            if (!IsDrawing)
            {
                SetCursor(sender);
            }
        }

        // キー入力アップ

        public override void KeyUp(ImageView sender, KeyEventArgs e)
        {
            base.KeyUp(sender, e);
            if (!IsDrawing)
            {
                SetCursor(sender);
            }
        }

        // マウスボタンダウン

        public override void MouseDown(ImageView sender, MouseEventArgs e)
        {
            double rx = 0;
            double ry = 0;

            // Screen point e.X, e.Y becomes a real coordinate of this image; GetRowColumn then
            // fails when no cell lies there, and the press goes to base MouseDown unless a stroke
            // is running.
            Parent.CM.GetRealCoordinate(sender.ImageID, e.X, e.Y, out rx, out ry);

            int row = 0;
            int column = 0;

            // 行位置番号と列位置番号を求める。
            bool result = Parent.CM.GetRowColumn(sender.ImageID, rx, ry, out row, out column);

            // 行位置番号と列位置番号が取得出来たら
            if (result == true)
            {
                // Shiftキーが押されていなくて、Ctrlキーが押されていてAltキーが押されていないとき
                if (ShiftKey == false && CtrlKey == true && AltKey == false)
                {
                    // 左ボタンが押されたら
                    if (e.Button == MouseButtons.Left)
                    {
                        // メインカラーの色を求め設定する
                        Parent.SetMainColor(Parent.CM.GetPixelColorIndex(sender.ImageID, row, column));
                    }
                    // 右ボタンが押されたら
                    else if (e.Button == MouseButtons.Right)
                    {
                        // 副色の色を求め設定する
                        Parent.SetSubColor(Parent.CM.GetPixelColorIndex(sender.ImageID, row, column));
                    }
                }
                // 左ボタンか右ボタンが押されたら
                else if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                {
                    // 描画状態で無いならば
                    if (IsDrawing == false)
                    {
                        // The enclosing branch admits only left or right, so the index always
                        // comes from the main colour for left or the sub colour for right.
                        byte color_index = 0;

                        // 左ボタンが押されたら
                        if (e.Button == MouseButtons.Left)
                        {
                            // メインカラーのカラーインデックスを取得する。
                            color_index = Parent.CM.GetMainColorIndex();
                        }
                            // 右ボタンが押されたら
                        else if (e.Button == MouseButtons.Right)
                        {
                            // 副色カラーのカラーインデックスを取得する。
                            color_index = Parent.CM.GetSubColorIndex();
                        }

                        // 鉛筆点を描画する。

                        var request = new RMPaintDot(
                            Parent.NoticeQueue,
                            sender.ImageID,
                            sender.ViewArea.ClientSize.Width,
                            sender.ViewArea.ClientSize.Height,
                            row,
                            column,
                            color_index);

                        // サーバーへメッセージを送信する。
                        PostRequest(request);

                        // 描画座標を採用する。このとき、線形補間処理用のX座標を保持する。
                        _draw_x = rx;
                        // Stored so the first drawing move draws its line from the dot just
                        // painted.
                        _draw_y = ry;

                        // 線形補間処理用のフラグをセットして、描画状態にする。
                        IsDrawing = true;
                    }
                }
                else
                {
                    // 線形補間処理用のフラグをクリアして、描画状態を終了する。
                    IsDrawing = false;
                }
            }
            else
            {
                // 描画状態で無いならば
                if (IsDrawing == false)
                {
                    // 実行
                    base.MouseDown(sender, e);
                }
            }
        }

        // マウスボタンアップ

        public override void MouseUp(ImageView sender, MouseEventArgs e)
        {
            // Releasing either button ends the stroke, even if the other is still held; Execute
            // runs before the release position is stored and IsDrawing is cleared.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                // 線形補間処理用の描画中だったら
                if (IsDrawing == true)
                {
                    // 実行
                    Execute(sender);

                    // 現在のX座標を採用する。
                    double rx = 0;
                    double ry = 0;

                    // No line is posted to the release point; only the stored position is
                    // refreshed.
                    Parent.CM.GetRealCoordinate(sender.ImageID, e.X, e.Y, out rx, out ry);

                    _draw_x = rx;
                    _draw_y = ry;

                    // 線形補間処理用のフラグをクリアして、描画状態を終了する。
                    IsDrawing = false;
                }
            }

            // Base MouseUp runs for every button, drawing or not.
            base.MouseUp(sender, e);
        }

        // マウス移動

        public override void MouseMove(ImageView sender, MouseEventArgs e)
        {
            double rx = 0;
            double ry = 0;

            Parent.CM.GetRealCoordinate(sender.ImageID, e.X, e.Y, out rx, out ry);

            int row = 0;
            int column = 0;

            // 行位置番号と列位置番号を求める。
            bool result = Parent.CM.GetRowColumn(sender.ImageID, rx, ry, out row, out column);

            // 行位置番号と列位置番号が取得出来たら
            if (result == true)
            {
                // 画像表示域移動状態で無いならば
                if (IsViewMoving == false)
                {
                    // 選択画素が変わったら
                    if (_select_row != row || _select_column != column)
                    {
                        // 選択画素を登録する。
                        _select_row = row;
                        // Stored before posting, so further moves inside the same cell post
                        // nothing; the guide is also skipped while the view is being moved.
                        _select_column = column;

                        // 選択画素位置表示を設定する。

                        var request = new RMPixelGuidShow(
                            Parent.NoticeQueue,
                            sender.ImageID,
                            row,
                            column,
                            row,
                            column);

                        // サーバーへメッセージを送信する。
                        PostRequest(request);
                    }
                }
            }
            else
            {
                // Reset to -1 so entering any cell again, even the last one, posts a guide; a hide
                // request is posted on every move off the grid, not only the first.
                _select_row = -1;
                _select_column = -1;

                // 選択画素位置表示を停止する。
                var request = new RMPixelGuidHide(
                    Parent.NoticeQueue);

                // サーバーへメッセージを送信する。
                PostRequest(request);
            }

            // 描画中だったら
            if (IsDrawing == true)
            {
                // The colour follows the button held during this move; if neither or both of left
                // and right are reported, the index stays 0. Lines are posted in real coordinates
                // even off the grid.
                byte color_index = 0;

                // 左ボタンが押されたら
                if (e.Button == MouseButtons.Left)
                {
                    // メインカラーのカラーインデックスを取得する。
                    color_index = Parent.CM.GetMainColorIndex();
                }
                // 右ボタンが押されたら
                else if (e.Button == MouseButtons.Right)
                {
                    // 副色カラーのカラーインデックスを取得する。
                    color_index = Parent.CM.GetSubColorIndex();
                }

                // 鉛筆線を描画する。

                var request = new RMPaintLine(
                    Parent.NoticeQueue,
                    sender.ImageID,
                    sender.ViewArea.ClientSize.Width,
                    sender.ViewArea.ClientSize.Height,
                    _draw_x,
                    _draw_y,
                    rx,
                    ry,
                    color_index);

                // サーバーへメッセージを送信する。
                PostRequest(request);

                // 描画座標を採用する。このとき、線形補間処理用のX座標を保持する。
                _draw_x = rx;
                // Advanced after each post so segments chain: pressing at (8, 10) and moving to
                // (10, 10) then (12, 11) posts lines (8, 10)-(10, 10) and (10, 10)-(12, 11).
                _draw_y = ry;
            }
            else
            {
                // カーソル形状を設定する。
                SetCursor(sender, rx, ry);
            }

            // Base MouseMove always runs last, after guide, paint and cursor handling.
            base.MouseMove(sender, e);
        }

        // マウスホイール

        public override void MouseWheel(ImageView sender, MouseEventArgs e)
        {
            // 描画状態で無いならば
            if (IsDrawing == false)
            {
                // 選択画素位置表示を停止する。
                var request = new RMPixelGuidHide(
                    Parent.NoticeQueue);

                // サーバーへメッセージを送信する。
                PostRequest(request);

                // 実行
                base.MouseWheel(sender, e);
            }
        }

        /// <summary>
        /// カーソル形状を設定する。
        /// </summary>
        /// <param name="iv">カーソル形状を設定する ImageView コントロール</param>
        /// <param name="x">カーソルがある座標のX座標</param>
        /// <param name="y">カーソルがある座標のY座標</param>
        protected override void SetCursor(ImageView iv, double x, double y)
        {
            // 点が枠内だったら
            int row = 0;
            // Ctrl alone on a cell gives the picker cursor, matching the colour pick in MouseDown;
            // other key states give the pencil, and points off the grid the cross. On the grid
            // during a view move the cursor is left unchanged.
            int column = 0;

            // 行位置番号と列位置番号を求める。
            bool result = Parent.CM.GetRowColumn(iv.ImageID, x, y, out row, out column);

            if (result == true)
            {
                // 画像表示域移動状態で無いならば
                if (IsViewMoving == false)
                {
                    // Shiftキーが押されていなくて、Ctrlキーが押されていてAltキーが押されていないとき
                    if (ShiftKey == false && CtrlKey == true && AltKey == false)
                    {
                        // カレットにスポイトカーソルをセットする。
                        iv.ViewArea.Cursor = Parent.OC.Picker;
                    }
                    else
                    {
                        // カレットに鉛筆カーソルをセットする。
                        iv.ViewArea.Cursor = Parent.OC.Pencil;
                    }
                }
            }
            else
            {
                // カレットにクロスカーソルをセットする。
                iv.ViewArea.Cursor = Parent.OC.Cross;
            }
        }
    }
}
