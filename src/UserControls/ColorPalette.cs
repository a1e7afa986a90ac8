/*
 * A palette control with a panel of color chips, one per palette entry, and a work panel showing
 * the current main and sub colors. Initialize builds everything from a PaintPalette, sizing and
 * placing both panels by Alignment and filling _colors from the palette. Left-clicking a chip sets
 * the main color and right-clicking sets the sub color; either one raises ColorSelect with both
 * indexes. UpdateMainColor and UpdateSubColor change the shown colors from code through _colors,
 * so they take effect only after Initialize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RenveBex.DataModel;

namespace RenveBex.UserControls
{
    //パレット配列とは	[(代表指定色)(作業指定色)][(配色部)(作業部)]
    public partial class ColorPalette : UserControl
    {
        //----------
        //内部型
        //----------

        public delegate void ColorSelectEventHandler(object sender, ColorSelectEventArgs e);

        /// <summary>
        /// Backing delegate for ColorSelect; the custom add and remove only combine into it, and it
        /// stays null while nobody subscribes.
        /// </summary>
        private ColorSelectEventHandler _colorSelectHandler;

        //------------
        //パブリック
        //------------

        public event ColorSelectEventHandler ColorSelect
        {
            add
            {
                _colorSelectHandler += value;
            }
            remove
            {
                _colorSelectHandler -= value;
            }
        }

        //色チップを返す
        public ColorChip Main { get; private set; }
        public ColorChip Sub { get; private set; }

        //配置指定が出来ます
        public Direction Alignment { get; set; }

        //マウスカーソル
        public Cursor PickerCursor { get; set; }

        //----------
        //フィールド
        //----------

        Dictionary<byte, Color> _colors;

        //----------
        //コンストラクタ
        //----------

        public ColorPalette()
        {
            InitializeComponent();

            //初期化コード
            //-------------
            Main = null;
            Sub = null;

            //	縦向き
            Alignment = Direction.Up;
            PickerCursor = Cursors.Hand;
        }

        //--------------
        //パブリック関数
        //--------------

        //専用配色パレット作成
        //代表色と副線色に作業色指標を反映

        /// <summary>
        /// パレットを初期化する
        /// </summary>
        internal void Initialize(RenveBex.DataModel.PaintPalette palette, Byte main_color, Byte sub_color)
        {
            //----------------
            //代表色, 副線色の初期設定
            //----------------

            Make(palette, main_color, sub_color);
        }

        internal void UpdateMainColor(Byte color_index)
        {
            // _colors is null until Make runs, so calls made before Initialize do nothing. An
            // index missing from the palette makes the dictionary indexer throw.
            if (_colors != null)
            {
                Main.ColorIndex = color_index;
                Main.ColorSample = _colors[color_index];
            }
        }

        internal void UpdateSubColor(Byte color_index)
        {
            if (_colors != null)
            {
                Sub.ColorIndex = color_index;
                Sub.ColorSample = _colors[color_index];
            }
        }

        //---------------
        //プライベート関数
        //---------------

        //表示要素作成
        private void Make(RenveBex.DataModel.PaintPalette palette, Byte main_color, Byte sub_color)
        {
            // With nGridLine 0, every spacing term below drops out and the chips sit edge to edge.
            int nGridLine = 0; //格子線幅
            int nLength = palette.Count;		                // 配列の長さ
            // nFormCountX is the number of chips per line, half the palette, so the chips form two
            // lines. A palette of 16 gives 8 per line; with an odd count the last chip starts a
            // third line.
            int nFormCountX = nLength / 2;		                // 固定軸
            int nChipW = 16;	                                // チップ幅
            int nChipH = 16;                                        // チップ高さ

            Direction direction = Alignment;

            // Panel borders are turned off here; pnlWork_Paint draws the work panel's border
            // instead.
            pnlChips.BorderStyle = BorderStyle.None;
            pnlWork.BorderStyle = BorderStyle.None;

            //-------------
            //サイズ設定
            //-------------

            //作業チップ
            pnlWork.Width = nChipW * 2 + nGridLine;
            // The work panel is two chips wide and two chips high: 32 by 32 with 16-pixel chips.
            pnlWork.Height = nChipH * 2 + nGridLine;

            //-------------------------------
            //親Panel配置
            //　子Panelに接しないように
            //-------------------------------

            int nWorkPlaceW = pnlWork.Width + nGridLine * 2;
            int nWorkPlaceH = pnlWork.Height + nGridLine * 2;

            switch (direction)
            {
                //作業部左
                case Direction.Left:

                    // Left and Right lay the chips out horizontally. Eight per line at 16 pixels
                    // gives a chips panel 128 wide and as tall as the work panel, so the control
                    // is 160 by 32.
                    pnlChips.ClientSize = new Size((nChipW + nGridLine) * nFormCountX, nWorkPlaceH);

                    pnlWork.Left = pnlChips.Width + nGridLine;
                    pnlWork.Top = nGridLine;
                    pnlChips.Left = nGridLine;
                    pnlChips.Top = nGridLine;

                    this.ClientSize = new Size(nWorkPlaceW + pnlChips.Width + nGridLine, nWorkPlaceH);
                    break;

                //作業部右
                case Direction.Right:

                    pnlChips.ClientSize = new Size((nChipW + nGridLine) * nFormCountX, nWorkPlaceH);

                    pnlWork.Left = nGridLine;
                    pnlWork.Top = nGridLine;
                    pnlChips.Left = pnlWork.Width + nGridLine;
                    pnlChips.Top = nGridLine;

                    this.ClientSize = new Size(nWorkPlaceW + pnlChips.Width + nGridLine, nWorkPlaceH);
                    break;

                //作業部上
                case Direction.Up:

                    // Up and Down stack vertically. For 16 entries the chips panel is 32 wide and
                    // 128 high, and the control is 32 by 160. In Up the work panel sits below the
                    // chips; in Down it sits above them.
                    pnlChips.ClientSize = new Size(nWorkPlaceW, (nChipH + nGridLine) * nFormCountX);

                    pnlWork.Left = nGridLine;
                    pnlWork.Top = pnlChips.Height + nGridLine;
                    pnlChips.Left = nGridLine;
                    pnlChips.Top = nGridLine;

                    this.ClientSize = new Size(nWorkPlaceW, nWorkPlaceH + pnlChips.Height + nGridLine);
                    break;

                //作業部下
                case Direction.Down:

                    pnlChips.ClientSize = new Size(nWorkPlaceW, (nChipH + nGridLine) * nFormCountX);

                    pnlWork.Left = nGridLine;
                    pnlWork.Top = nGridLine;
                    pnlChips.Left = nGridLine;
                    pnlChips.Top = pnlWork.Height + nGridLine;

                    this.ClientSize = new Size(nWorkPlaceW, nWorkPlaceH + pnlChips.Height + nGridLine);
                    break;
            }

            //-------------------
            //作業チップ製作
            //代表色/副線色チップ
            //-------------------

            pnlWork.Controls.Clear();

            //代表色
            Main = new ColorChip();

            Main.BorderStyle = BorderStyle.None;
            Main.BorderType = Border3DStyle.RaisedOuter;

            Main.Width = nChipW;
            Main.Height = nChipH;

            //左上配置
            Main.Left = Main.Width / 4;
            // Main sits a quarter chip in from the top-left corner, at (4, 4).
            Main.Top = Main.Height / 4;

            Main.ColorIndex = main_color;

            pnlWork.Controls.Add(Main);

            //副線色
            Sub = new ColorChip();

            Sub.BorderStyle = BorderStyle.None;
            Sub.BorderType = Border3DStyle.RaisedOuter;

            Sub.Width = nChipW;
            Sub.Height = nChipH;

            // Sub sits a quarter chip in from the bottom-right corner: 32 - (16 + 4) = 12. It
            // therefore overlaps Main between 12 and 20 on each axis.
            Sub.Left = pnlWork.ClientSize.Width - (Sub.Width + (Sub.Width / 4));
            Sub.Top = pnlWork.ClientSize.Height - (Sub.Height + (Sub.Height / 4));

            Sub.ColorIndex = sub_color;

            pnlWork.Controls.Add(Sub);

            //---------
            //チップ製作
            //---------

            pnlChips.Controls.Clear();

            for (int i = 0; i < nLength; i++)
            {
                int nFormIndexX = i / nFormCountX;
                int nFormIndexY = i % nFormCountX;

                ColorChip uc = new ColorChip();
                uc.BorderStyle = BorderStyle.None;
                uc.BorderType = Border3DStyle.SunkenOuter;
                uc.Cursor = PickerCursor;
                uc.Width = nChipW;
                uc.Height = nChipH;
                // The chip index is the loop position cast to byte, so indexes stay distinct only
                // while the palette has at most 256 entries; a repeated index would make
                // _colors.Add throw.
                uc.ColorIndex = (byte)i;
                uc.MouseDown += new MouseEventHandler(ColorChip_MouseDown);

                pnlChips.Controls.Add(uc);

                switch (Alignment)
                {
                    case Direction.Left:
                    case Direction.Right:
                        uc.Left = nFormIndexY * (uc.Width + nGridLine);
                        uc.Top = nFormIndexX * (uc.Height + nGridLine);
                        break;

                    case Direction.Up:
                    case Direction.Down:
                        uc.Left = nFormIndexX * (uc.Width + nGridLine);
                        uc.Top = nFormIndexY * (uc.Height + nGridLine);
                        break;
                }
            }

            // _colors is rebuilt on each Make and filled from the chips, so its keys are exactly
            // the chip indexes.
            _colors = new Dictionary<byte, Color>(palette.Count);
            // Main and Sub take their samples straight from the palette, so main_color and
            // sub_color must be valid palette indexes.
            Main.ColorSample = palette[Main.ColorIndex];
            Sub.ColorSample = palette[Sub.ColorIndex];

            foreach (Control ctrl in pnlChips.Controls)
            {
                ColorChip chip = (ColorChip)ctrl;
                chip.ColorSample = palette[chip.ColorIndex];
                _colors.Add(chip.ColorIndex, palette[chip.ColorIndex]);
            }
        }

        /// <summary>
        /// Paints a sunken 3D border around the whole work panel on every paint.
        /// </summary>
        private void pnlWork_Paint(object sender, PaintEventArgs e)
        {
            //	ボーダー描画
            ControlPaint.DrawBorder3D(
                e.Graphics, 0, 0, pnlWork.Width, pnlWork.Height, Border3DStyle.SunkenOuter
            );
        }

        //----------------
        //コントロールイベント
        //----------------

        private void ColorChip_MouseDown(object sender, MouseEventArgs e)
        {
            // Buttons other than left and right change nothing.
            switch (e.Button)
            {
                //代表色
                case MouseButtons.Left:
                        // The selection changes only when a handler is subscribed; without one, a
                        // click leaves Main as it was.
                        if (_colorSelectHandler != null)
                        {
                            Main.ColorSample = ((ColorChip)sender).ColorSample;
                            Main.ColorIndex = ((ColorChip)sender).ColorIndex;

                            // The event args carry the new main index and the current sub index.
                            ColorSelectEventArgs _e = new ColorSelectEventArgs(((ColorChip)sender).ColorIndex, Sub.ColorIndex);
                            _colorSelectHandler(this, _e);
                        }

                        break;

                //副線色
                case MouseButtons.Right:
                        // The right button mirrors the left branch for Sub, under the same
                        // subscriber condition.
                        if (_colorSelectHandler != null)
                        {
                            Sub.ColorSample = ((ColorChip)sender).ColorSample;
                            Sub.ColorIndex = ((ColorChip)sender).ColorIndex;

                            // Here the current main index is paired with the new sub index.
                            ColorSelectEventArgs _e = new ColorSelectEventArgs(Main.ColorIndex, ((ColorChip)sender).ColorIndex);
                            _colorSelectHandler(this, _e);
                        }

                        break;
            }
        }
    }
}
