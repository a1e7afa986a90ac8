/*
 * Sets up the eraser operation by fixing its base-class flags: exclusive, continuing after each
 * use, view moving and zooming allowed, and not drawing at the start.
 */
using System.Windows.Forms;

namespace RenveBex.Operation
{
    /// <summary>
    /// 消しゴム(画素を白く塗りつぶす)を制御するオペレーションです。
    /// </summary>
    class OpEraser : Operation
    {
        /// <summary>
        /// 描画中かどうかを返します。
        /// </summary>
        private bool IsDrawing { get; set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="main_form">メインフォームオブジェクトを指定します。</param>
        public OpEraser(Forms.MainForm main_form)
            : base(main_form)
        {
            this.OperationCode = OperationCode.Eraser;
            
            IsExclusive = true;
            IsContinue = true;
            ViewMoveEnable = true;
            ViewZoomEnable = true;
            IsDrawing = false;
        }
    }
}
