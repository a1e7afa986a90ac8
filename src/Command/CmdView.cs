/*
 * Changes how one image is shown: where its information label and layout go, where its drawing
 * origin sits, and at what scale it is drawn. The constructor builds a fixed ladder of zoom scales
 * for Zoom to step along. Fit instead asks the image's draw engine for a scale and clamps it to
 * the same 0.01 to 2.0 range. Move, Zoom and Fit write straight into the image's display settings.
 * Zoom and Fit also call that image's engine for coordinate work, so DrawEngins must hold an entry
 * for the ID. Move and Zoom report whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenveBex.Command
{
    /// <summary>
    /// 画像を描画
    /// </summary>
    class CmdView : CommandBase
    {
        /// <summary>
        /// 画像表示倍率のテーブル
        /// </summary>
        List<double> _scale_table;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data_manager">データ管理クラス</param>
        /// <param name="draw_engines">描画管理クラス</param>
        public CmdView(DataModel.DataManager data_manager, Dictionary<uint, DrawSystem.DrawEngine> draw_engines)
        {
            DM = data_manager;
            DrawEngins = draw_engines;

            //	倍率の倍率テーブルを作る
            _scale_table = new List<double>();
            // The ladder starts at 0.01, and its steps widen as the scale grows: 0.01 below 0.1,
            // 0.025 below 0.2, 0.05 below 0.4, 0.1 below 0.8 and 0.2 from there on. Each new value
            // is rounded to two decimals before the loop test. This keeps repeated additions from
            // drifting and also rounds the 0.025 steps. No entry exceeds 2.0.
            for (double scale = 0.01; scale <= 2.0; scale = Math.Round(scale, 2))
            {
                _scale_table.Add(scale);
                if (scale < 0.1)
                {
                    scale += 0.01;
                }
                else if (scale < 0.2)
                {
                    scale += 0.025;
                }
                else if (scale < 0.4)
                {
                    scale += 0.05;
                }
                else if (scale < 0.8)
                {
                    scale += 0.1;
                }
                else
                {
                    scale += 0.2;
                }
            }
        }

        /// <summary>
        /// 情報表示名表示位置を設定する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="position">表示位置</param>
        public void Position(uint image_id, ViewPosition position)
        {
            DM.DataSet.ImageDatas[image_id].EnvDisplay.Position = position;
        }

        /// <summary>
        /// 表示配置方法を設定する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="layout">配置方法</param>
        public void Layout(uint image_id, LayoutCode layout)
        {
            DM.DataSet.ImageDatas[image_id].EnvDisplay.Layout = layout;
        }

        /// <summary>
        /// 移動情報を設定する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="move_x">移動する量X</param>
        /// <param name="move_y">移動する量Y</param>
        /// <returns>座標が変わったならば真</returns>
        public bool Move(uint image_id, int move_x, int move_y)
        {
            // The candidate origin is the stored origin plus the requested offset; it is clamped
            // below before anything is stored.
            int origin_x = DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointX + move_x;
            int origin_y = DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointY + move_y;

            int max_width = DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumWidth;

            // X is held within -MaximumWidth to 2 × MaximumWidth. With MaximumWidth 800 and origin
            // 0, a move of -1000 stops at -800 and a move of +2000 stops at 1600.
            int min_x = -max_width;
            int max_x = (DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumWidth) + max_width;

            if (origin_x < min_x)
            {
                origin_x = min_x;
            }
            else if (origin_x > max_x)
            {
                origin_x = max_x;
            }

            int max_height = DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumHeight;

            // Y is held within the same kind of range, built from MaximumHeight.
            int min_y = -max_height;
            int max_y = (DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumHeight) + max_height;

            if (origin_y < min_y)
            {
                origin_y = min_y;
            }
            else if (origin_y > max_y)
            {
                origin_y = max_y;
            }

            bool moved = false;
            // Only a real change is stored and reported, so a move against a limit that has
            // already been reached returns false.
            if (origin_x != DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointX
                || origin_y != DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointY)
            {

                DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointX = origin_x;
                DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointY = origin_y;

                moved = true;
            }

            return moved;
        }

        /// <summary>
        /// 倍率情報をレベルで指定して拡大縮小を設定する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="view_area_width">描画エリアのClientSize.Width</param>
        /// <param name="view_area_height">描画エリアのClientSize.Height</param>
        /// <param name="level">変更レベル</param>
        /// <returns>拡大縮小の倍率が変わったならば真</returns>
        public bool Zoom(uint image_id, int view_area_width, int view_area_height, int level)
        {
            // The usable view is the smaller of the control's client size and the stored maximum
            // on each axis, the same bound that Fit and MakeImage use.
            int max_width = Math.Min(view_area_width, DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumWidth);
            int max_height = Math.Min(view_area_height, DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumHeight);

            // Center of that area in display pixels; an 800 by 600 area gives (400, 300).
            int center_px = (int)Math.Round(max_width / 2.0);
            int center_py = (int)Math.Round(max_height / 2.0);
            double center_rx = 0D;
            double center_ry = 0D;
            // Converted to real coordinates under the old scale, before ScaleFactor changes, so
            // the same point can be located again after the zoom.
            DrawEngins[image_id].GetRealCoordinate(center_px, center_py, out center_rx, out center_ry);

            double current_scale = DM.DataSet.ImageDatas[image_id].EnvDisplay.ScaleFactor;

            // Count is the start value that remains only when no interval matches, as the loop
            // comment describes.
            int table_scale_index = _scale_table.Count;

            // Finds the table interval holding the current scale; the last entry's interval has no
            // upper end, so at the top of the table one step down lands on the entry below it.
            // When the scale lies strictly above an entry and level is negative, counting starts
            // from the next entry up, so one step down lands just below the current scale rather
            // than two entries below. If no interval matches, counting starts from Count and the
            // result is clamped into the table.
            for (int index = 0; index < _scale_table.Count; index++)
            {
                if (_scale_table[index] <= current_scale
                    && (index + 1 == _scale_table.Count || current_scale < _scale_table[index + 1]))
                {
                    if (level < 0 && _scale_table[index] < current_scale)
                    {
                        table_scale_index = index + 1;
                        break;
                    }

                    table_scale_index = index;
                    break;
                }
            }

            // level moves that many entries, and the result is clamped to the first or last entry.
            // For example, index 3 with level -5 gives -2, which becomes 0.
            table_scale_index += level;

            if (table_scale_index < 0)
            {
                table_scale_index = 0;
            }
            else if (table_scale_index >= _scale_table.Count)
            {
                table_scale_index = _scale_table.Count - 1;
            }

            double new_scale = _scale_table[table_scale_index];

            bool zoomed = false;

            // The new scale is stored only when it differs from the current one by more than
            // FUDGE_FACTOR. A step clamped at the end of the ladder where the scale already sits
            // therefore returns false.
            if (Math.Abs(new_scale - DM.DataSet.ImageDatas[image_id].EnvDisplay.ScaleFactor) > FUDGE_FACTOR)
            {
                DM.DataSet.ImageDatas[image_id].EnvDisplay.ScaleFactor = new_scale;

                int disp_px = 0;
                int disp_py = 0;

                // Called after the new ScaleFactor is stored, so the result is where the saved
                // real point lands at the new scale.
                DrawEngins[image_id].GetDisplayPoint(center_rx, center_ry, out disp_px, out disp_py);

                // The origin moves back by the distance that point moved away from the view
                // center. If the center is 400 and the point now lands at 460, OriginPointX drops
                // by 60, which brings the point back under the center.
                DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointX -=
                       disp_px - center_px;
                DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointY -=
                    disp_py - center_py;

                zoomed = true;
            }

            return zoomed;
        }

        /// <summary>
        /// 適正な拡大縮小倍率を設定する
        /// </summary>
        /// <remarks>原点座標は表示エリアのほぼ中央になる</remarks>
        /// <param name="image_id">画像ID</param>
        /// <param name="view_area_width">描画エリアのClientSize.Width</param>
        /// <param name="view_area_height">描画エリアのClientSize.Height</param>
        public void Fit(uint image_id, int view_area_width, int view_area_height)
        {
            int max_width = Math.Min(view_area_width, DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumWidth);
            int max_height = Math.Min(view_area_height, DM.DataSet.ImageDatas[image_id].EnvDisplay.MaximumHeight);

            //	倍率を決める
            double new_scale = DrawEngins[image_id].GetFitScale(
                                    max_width,
                                    max_height,
                                    DECIMAL_PLACES,
                                    DM.DataSet.ImageDatas[image_id].EnvDisplay.Layout);

            // Any value above 1.9999, including values beyond 2.0, becomes 2.0.
            if (2.0 - new_scale < FUDGE_FACTOR)
            {
                new_scale = 2.0;
            }

            // Any value below 0.0101 becomes 0.01, the bottom of the zoom ladder.
            if (new_scale - 0.01 < FUDGE_FACTOR)
            {
                new_scale = 0.01;
            }

            DM.DataSet.ImageDatas[image_id].EnvDisplay.ScaleFactor = new_scale;

            //	表示位置の原点を設定
            DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointX =
                (int)Math.Round(max_width / 2.0);
            // The origin is put at the center of the usable view, with the new scale already
            // stored, before GetFigureCenterPoint runs; that call's result then replaces these
            // values.
            DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointY =
                (int)Math.Round(max_height / 2.0);

            //	中央座標を求めて移動する
            int center_x = 0;
            int center_y = 0;
            DrawEngins[image_id].GetFigureCenterPoint(
                                    max_width,
                                    max_height,
                                    DECIMAL_PLACES,
                                    DM.DataSet.ImageDatas[image_id].EnvDisplay.Layout,
                                    out center_x,
                                    out center_y);

            // The final origin is the center point the engine reports for the figure.
            DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointX = center_x;
            DM.DataSet.ImageDatas[image_id].EnvDisplay.OriginPointY = center_y;
        }
    }
}
