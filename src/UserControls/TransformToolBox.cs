/*
 * Builds a panel of six buttons that flip or shift the image by calling the operation manager
 * given at construction. A two-column table, docked to the top and sized to its content, holds the
 * buttons in pairs. Each click calls the manager directly with a fixed direction. The box keeps no
 * state of its own beyond that manager reference.
 */
namespace RenveBex.UserControls {
    using System;
    using System.Windows.Forms;
    using RenveBex.Operation;

    /// <summary>
    /// 変換ツールボックスの制御クラス
    /// 編集中の画像を反転、シフトするボタンを表示します。
    /// </summary>
    internal class TransformToolBox : System.Windows.Forms.UserControl {

        #region プロパティ

        /// <summary>
        /// 描画操作
        /// </summary>
        private OperationManager OM { get; set; }
        #endregion


        /// <summary>
        /// 変換ツールボックスの制御クラスを構築します。
        /// </summary>
        /// <param name="operation_manager">操作マネージャ</param>
        public TransformToolBox(OperationManager operation_manager) {
            this.OM = operation_manager;

            // Two buttons per row: flip, then shift forward/backward, then shift inside/outside.
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Top;
            // AutoSize with GrowAndShrink lets the table's height follow its rows rather than
            // stretching to fill the parent.
            table.AutoSize = true;
            table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));

            // No RowCount is set, so with two fixed columns the table adds rows as buttons are
            // added.
            table.Controls.Add(CreateButton("左右反転", (s, e) => this.OM.TransformFlip(TransformDirection.Horizontal)));
            table.Controls.Add(CreateButton("上下反転", (s, e) => this.OM.TransformFlip(TransformDirection.Vertical)));
            table.Controls.Add(CreateButton("前へ", (s, e) => this.OM.TransformShift(ShiftDirection.Forward)));
            table.Controls.Add(CreateButton("後へ", (s, e) => this.OM.TransformShift(ShiftDirection.Backward)));
            table.Controls.Add(CreateButton("内側へ", (s, e) => this.OM.TransformShift(ShiftDirection.Inside)));
            table.Controls.Add(CreateButton("外側へ", (s, e) => this.OM.TransformShift(ShiftDirection.Outside)));

            this.Controls.Add(table);
        }


        #region プライベートメソッド

        /// <summary>
        /// 変換ボタンを作成します。
        /// </summary>
        private static Button CreateButton(string text, EventHandler click) {
            Button button = new Button();
            button.Text = text;
            button.Dock = DockStyle.Fill;
            // The height 24 sets the row height. Dock Fill then stretches each button across its
            // 50% column.
            button.Height = 24;
            button.Margin = new Padding(2);
            button.Click += click;
            return button;
        }
        #endregion
    }
}
