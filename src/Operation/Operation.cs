/*
 * Gives the image-view operations a shared base that turns mouse and key events on an ImageView
 * into view requests. A left press records the point, and the release moves the view by the offset
 * and redraws. A middle click fits the image, the wheel and Ctrl with plus or minus zoom, and
 * Escape cancels. The zoom step depends on the Shift, Ctrl and Alt flags kept by SetModifierKeys.
 * Derived operations tune ViewMoveEnable, ViewZoomEnable, IsExclusive and IsContinue in their
 * constructors and override the virtual handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using RenveBex.Request;

namespace RenveBex.Operation
{
    /// <summary>
    /// OperationBase クラスの直接継承の他の派生オペレーションの基底クラスです。
    /// </summary>
    class Operation : OperationBase
    {
        /// <summary>
        /// ビュー移動の基準となる選択座標です。
        /// </summary>
        private Point _selected_point;

        /// <summary>
        /// パラメータ指定されたメインフォームオブジェクトを返します。
        /// </summary>
        protected Forms.MainForm Parent { get; private set; }

        /// <summary>
        /// オペレーションコードを返します。
        /// </summary>
        public OperationCode OperationCode { get; set; }

        /// <summary>
        /// オペレーションの作業工程番号(ステップ番号)を返します。
        /// ステップ番号はオペレーションの種別で使われるものが違うため
        /// 条件分岐・文字列比較を多くしないようにするには利用しない方が良い。
        /// </summary>
        public int StepNumber { get; set; }

        /// <summary>
        /// [Shift]キーの押下状態を返します。🅣文字列比較など条件分岐を減らすために使用する。
        /// </summary>
        public bool ShiftKey { get; set; }

        /// <summary>
        /// [Ctrl]キーの押下状態を返します。🅣文字列比較など条件分岐を減らすために使用する。
        /// </summary>
        public bool CtrlKey { get; set; }

        /// <summary>
        /// [Alt]キーの押下状態を返します。🅣文字列比較など条件分岐を減らすために使用する。
        /// </summary>
        public bool AltKey { get; set; }

        /// <summary>
        /// 他のオペレーションに干渉するかどうかを返します。
        /// </summary>
        public bool IsExclusive { get; set; }

        /// <summary>
        /// 単発で終了するか連続で続行を返します。
        /// </summary>
        public bool IsContinue { get; set; }

        /// <summary>
        /// ビューズームの動作を行うかどうかを返します。
        /// 継承するクラスのコンストラクタでビューズームを禁止する場合に使用します。
        /// 基底クラスではビューズームは行なう設定になっています。
        /// </summary>
        protected bool ViewZoomEnable { get; set; }

        /// <summary>
        /// ビューの移動を行うかどうかを返します。
        /// 継承するクラスのコンストラクタでビューの移動の禁止する場合に使用します。
        /// 基底クラスではビューの移動は行なう設定になっています。
        /// </summary>
        protected bool ViewMoveEnable { get; set; }

        /// <summary>
        /// ビューの移動中かどうかを返します。
        /// </summary>
        protected bool IsViewMoving { get; private set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="main_form">メインフォームオブジェクトを指定します。</param>
        public Operation(Forms.MainForm main_form)
            : base(main_form.CM.RequestQueue, main_form.NoticeQueue)
        {
            // Parent supplies the cursor set used when the view cursor is reset, and the
            // coordinate conversion used in SetCursor.
            Parent = main_form;

            this.OperationCode = OperationCode.None;
            StepNumber = 0;
            // These are the defaults a derived constructor starts from, since it runs after this
            // one. OpEraser, for example, switches IsContinue on.
            IsExclusive = true;
            IsContinue = false;
            ViewZoomEnable = true;
            ViewMoveEnable = true;
            // IsViewMoving starts false so that the first left press can begin a pan and wheel
            // zoom is not blocked.
            IsViewMoving = false;
        }

        /// <summary>
        /// オペレーションの操作を始めるときに呼び出されます。
        /// StepNumber を1にする処理が行われます。
        /// </summary>
        public virtual void Start()
        {
            // The constructor leaves StepNumber at 0, so 1 marks an operation that has been
            // started.
            StepNumber = 1;
        }

        /// <summary>
        /// オペレーションの操作を実行するときに呼び出されます。
        /// </summary>
        /// <param name="iv">対象の画像ビューオブジェクトを渡します。</param>
        public virtual void Execute(UserControls.ImageView iv)
        {
            if (iv != null)
            {
                // Only the view's cursor is reset here, and with a null view nothing happens.
                iv.ViewArea.Cursor = Parent.OC.Default;
            }
        }

        /// <summary>
        /// オペレーションの操作を強制終了、処理を強制的にキャンセルするときに呼び出されます。
        /// </summary>
        /// <param name="iv">対象の画像ビューオブジェクトを渡します。</param>
        public virtual void Cancel(UserControls.ImageView iv)
        {
            // Cancel clears IsContinue, whatever the constructor set, so the operation does not
            // carry on after a cancel. It also resets the view cursor.
            IsContinue = false;
            if (iv != null)
            {
                iv.ViewArea.Cursor = Parent.OC.Default;
            }
        }

        /// <summary>
        /// 画像の領域に対して押下状態の変化がされるときに呼び出されます。
        /// ビュー移動の制御はこのメソッドの内部で処理されます。
        /// </summary>
        /// <param name="sender">画像ビューオブジェクトを指定します。</param>
        /// <param name="e">イベントの状態が格納される パラメータを指定します。</param>
        public virtual void MouseDown(UserControls.ImageView sender, MouseEventArgs e)
        {
            // A left press starts a pan only when none is in progress and moving is allowed, so a
            // second left press during a pan is ignored. The press changes nothing yet; it only
            // remembers where the drag began. A middle click fits and redraws whenever zoom is
            // allowed, even during a pan.
            if ((e.Button == MouseButtons.Left) && !IsViewMoving)
            {
                if (ViewMoveEnable)
                {
                    _selected_point = new Point(e.X, e.Y);
                    IsViewMoving = true;
                }
            }
            else if (e.Button == MouseButtons.Middle && ViewZoomEnable)
            {
                // 画像が領域内に収まるように再調整
                ViewFit(sender.ImageID, sender.ViewArea.ClientSize.Width, sender.ViewArea.ClientSize.Height);

                // 再描画
                ViewRedraw(sender.ImageID, sender.ViewArea.ClientSize.Width, sender.ViewArea.ClientSize.Height);
            }
        }

        /// <summary>
        /// 画像の領域に対して押下状態の解除がされるときに呼び出されます。
        /// ビュー移動の制御はこのメソッドの内部で処理されます。
        /// </summary>
        /// <param name="sender">画像ビューオブジェクトを指定します。</param>
        /// <param name="e">イベントの状態が格納されるパラメータを指定します。</param>
        public virtual void MouseUp(UserControls.ImageView sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && IsViewMoving)
            {
                // ビューの座標移動
                int x = e.X - _selected_point.X;
                // The move is the offset from press to release in view pixels, sent once on
                // release because MouseMove does nothing here. Example: a press at (100, 50) and a
                // release at (130, 40) give x = 30 and y = -10.
                int y = e.Y - _selected_point.Y;
                ViewMove(sender.ImageID, sender.ViewArea.ClientSize.Width, sender.ViewArea.ClientSize.Height, x, y);

                // 再描画
                ViewRedraw(sender.ImageID, sender.ViewArea.ClientSize.Width, sender.ViewArea.ClientSize.Height);

                // 座標を移動
                _selected_point = new Point(e.X, e.Y);
                // Clearing the flag lets the next left press start a new pan and re-enables wheel
                // and key zoom. A release with no pan under way, such as one after a press while
                // moving was disabled, does nothing.
                IsViewMoving = false;
            }
        }

        /// <summary>
        /// 画像の領域に対してポインタ操作がされるときに呼び出されます。
        /// </summary>
        /// <param name="sender">画像ビューオブジェクトを指定します。</param>
        /// <param name="e">イベントの状態が格納される パラメータを指定します。</param>
        public virtual void MouseMove(UserControls.ImageView sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// ポインタが画像ビューオブジェクトの領域から離れたときに呼び出されます。
        /// </summary>
        /// <param name="sender">画像ビューオブジェクトを指定します。</param>
        /// <param name="e">イベントの状態が格納されるパラメータを指定します。</param>
        public virtual void MouseLeave(UserControls.ImageView sender, EventArgs e)
        {
            // GUIDを隠す通知メッセージを作成
            RMPixelGuidHide message = new RMPixelGuidHide(NoticeQueue);

            // GUIDを隠す通知メッセージを送信
            PostRequest(message);

            // 矩形選択を隠す通知メッセージを送信
            RMRubberBandHide message2 = new RMRubberBandHide(NoticeQueue);
            // Both hide requests are posted on every leave, whether or not the guide or the rubber
            // band was showing.
            PostRequest(message2);
        }
        
        /// <summary>
        /// 画像の領域に対してマウスホィールが操作がされるときに呼び出されます。
        /// ビューのズームの制御はこのメソッドの内部で処理されます。
        /// </summary>
        /// <param name="sender">画像ビューオブジェクトを指定します。</param>
        /// <param name="e">イベントの状態が格納されるパラメータを指定します。</param>
        public virtual void MouseWheel(UserControls.ImageView sender, MouseEventArgs e)
        {
            // Wheel zoom is ignored during a pan. The step is 2 by default, 1 with Shift alone and
            // 4 with Ctrl alone, and Alt or Shift with Ctrl keeps 2. A forward turn (Delta above
            // 0) sends the negated step, the same sign as Ctrl with minus. Any other Delta,
            // including 0, sends a positive step like Ctrl with plus.
            if (!IsViewMoving && ViewZoomEnable)
            {
                // ズーム倍率
                int zoom = 2;

                if (!AltKey)
                {
                    if (ShiftKey && !CtrlKey)
                    {
                        zoom = 1;
                    }
                    else if (!ShiftKey && CtrlKey)
                    {
                        zoom = 4;
                    }
                }

                // ビューのズーム処理
                ViewZoom(sender.ImageID, sender.ViewArea.ClientSize.Width, sender.ViewArea.ClientSize.Height, (e.Delta > 0) ? -zoom : zoom);

                // 再描画
                ViewRedraw(sender.ImageID, sender.ViewArea.ClientSize.Width, sender.ViewArea.ClientSize.Height);
            }
        }

        /// <summary>
        /// 画像の領域に対してキーが操作がされるときに呼び出されます。
        /// </summary>
        /// <param name="sender">画像ビューオブジェクトを指定します。</param>
        /// <param name="e">イベントの状態が格納されるパラメータを指定します。</param>
        public virtual void KeyDown(UserControls.ImageView sender, KeyEventArgs e)
        {
            // 押下状態の取得
            // Modifier flags are refreshed on every key event because MouseWheel reads them.
            // OperationManager sets them again from the keyboard at a mouse press or wheel.
            SetModifierKeys(e.Modifiers);

            // キー操作別に処理の振り分け
            switch (e.Modifiers)
            {
                // Escape is dispatched only with no modifier, and Plus or Minus only with Ctrl
                // alone; any other combination does nothing here.
                case Keys.None:
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:
                            KeyDown_Escape(sender);
                            break;
                    }
                    break;
                case Keys.Control:
                    switch (e.KeyCode)
                    {
                        // The numeric keypad key and the main keyboard key are treated the same.
                        case Keys.Add:
                        case Keys.Oemplus:
                            KeyDown_ControlAndPlus(sender);
                            break;
                        case Keys.Subtract:
                        case Keys.OemMinus:
                            KeyDown_ControlAndMinus(sender);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// 画像の領域に対してキーが解放がされるときに呼び出されます。
        /// </summary>
        /// <param name="sender">画像ビューオブジェクトを指定します。</param>
        /// <param name="e">イベントの状態が格納されるパラメータを指定します。</param>
        public virtual void KeyUp(UserControls.ImageView sender, KeyEventArgs e)
        {
            // 押下状態の取得
            SetModifierKeys(e.Modifiers);
        }

        /// <summary>
        /// [Shift]・[Ctrl]・[Alt]キーの押下状態を設定します。
        /// </summary>
        /// <param name="modifiers">押下されている修飾キーを指定します。</param>
        public void SetModifierKeys(Keys modifiers)
        {
            // Each flag is tested by masking, so one call sets all three flags, and a key event
            // with no modifiers clears them.
            ShiftKey = (modifiers & Keys.Shift) == Keys.Shift;
            CtrlKey = (modifiers & Keys.Control) == Keys.Control;
            AltKey = (modifiers & Keys.Alt) == Keys.Alt;
        }

        /// <summary>
        /// ビューカーソルのデザインをカーソル位置に合わせて変えられるようにするための
        /// 陽的メソッドです。
        /// </summary>
        /// <param name="iv">画像ビューオブジェクトを渡します。</param>
        /// <param name="x">実座標Xを渡します。</param>
        /// <param name="y">実座標Yを渡します。</param>
        protected virtual void SetCursor(UserControls.ImageView iv, double x, double y) { }

        /// <summary>
        /// 同目的メソッドのオーバーロードメソッド。
        /// 現在のカーソル座標からビューカーソルを変更する処理を行います。
        /// </summary>
        /// <param name="iv">画像ビューオブジェクトを渡します。</param>
        protected void SetCursor(UserControls.ImageView iv)
        {
            // 実座標へ変換
            Point vp = iv.ViewArea.PointToClient(Cursor.Position);
            double real_x = 0.0;
            double real_y = 0.0;
            // Cursor.Position is in screen coordinates, so it is first made relative to the view
            // area. It is then converted for the view's image before the virtual overload picks
            // the cursor.
            Parent.CM.GetRealCoordinate(iv.ImageID, vp.X, vp.Y, out real_x, out real_y);

            // 陽的メソッド呼出
            SetCursor(iv, real_x, real_y);
        }

        #region キー操作のVirtual Call
        /// <summary>
        /// キー押下のメッセージ操作が Escape との組み合わせの処理を実行します。
        /// </summary>
        protected virtual void KeyDown_Escape(UserControls.ImageView iv)
        {
            // Escape goes through Cancel, so a derived class that overrides Cancel also changes
            // what Escape does.
            Cancel(iv);
        }

        /// <summary>
        /// キー押下のメッセージ操作が Ctrlキー[+pu] との組み合わせの処理を実行します。
        /// </summary>
        protected virtual void KeyDown_ControlAndPlus(UserControls.ImageView iv)
        {
            // These are the same guards as wheel zoom plus a null check. The step is fixed at 2
            // rather than picked by modifiers, and plus sends it positive.
            if (!IsViewMoving && ViewZoomEnable && iv != null)
            {
                // ビューのズーム処理
                ViewZoom(iv.ImageID, iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height, 2);

                // 再描画
                ViewRedraw(iv.ImageID, iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
            }
        }

        /// <summary>
        /// キー押下のメッセージ操作が Ctrlキー[-mi] との組み合わせの処理を実行します。
        /// </summary>
        protected virtual void KeyDown_ControlAndMinus(UserControls.ImageView iv)
        {
            // Minus mirrors plus with a step of -2, the sign a forward wheel turn also sends.
            if (!IsViewMoving && ViewZoomEnable && iv != null)
            {
                // ビューのズーム処理
                ViewZoom(iv.ImageID, iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height, -2);

                // 再描画
                ViewRedraw(iv.ImageID, iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
            }
        }
        #endregion
    }
}
