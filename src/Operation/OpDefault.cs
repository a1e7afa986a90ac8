/*
 * Default operation that enables exclusive and continued running plus view moving and zooming, and
 * keeps the cross cursor over images. Mouse moves refresh the cursor before base handling, and
 * Escape only sets IsContinue back to true.
 */
using System.Windows.Forms;

using RenveBex.UserControls;
using RenveBex.Forms;
using RenveBex.Request;

namespace RenveBex.Operation
{
    // 既定処理クラス

    class OpDefault : Operation
    {
        // コンストラクタ

        public OpDefault(MainForm main_form)
            : base(main_form)
        {
            // 操作種別設定
            OperationCode = OperationCode.Default;
            // 終了要求有効
            IsExclusive = true;
            // 継続実行有効
            IsContinue = true;
            // 表示域移動操作有効
            ViewMoveEnable = true;
            // 表示域倍率変更操作有効
            ViewZoomEnable = true;
        }

        // マウス移動

        public override void MouseMove(ImageView sender, MouseEventArgs e)
        {
            SetCursor(sender);
            base.MouseMove(sender, e);
        }

        /// <summary>
        /// カーソル形状を設定する。
        /// </summary>
        /// <param name="iv">ImageView コントロール</param>
        /// <param name="x">カーソルがある座標のX座標</param>
        /// <param name="y">カーソルがある座標のY座標</param>
        protected override void SetCursor(ImageView iv, double x, double y)
        {
            // Position is ignored: the cross cursor is used whatever x and y are.
            iv.ViewArea.Cursor = Parent.OC.Cross;
        }

        /// <summary>
        /// キー入力「エスケープキー」を処理する。
        /// </summary>
        /// <param name="iv">動作対象となった ImageView コントロール</param>
        protected override void KeyDown_Escape(ImageView iv)
        {
            // Overrides the base Escape handling with this single assignment, so no base Escape
            // code runs.
            IsContinue = true;
        }
    }
}
