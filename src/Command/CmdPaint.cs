/*
 * Edits an image's PaintPixels grid of byte colours in place and then calls the inherited
 * OverwritePixel, OverwritePixels or DrawFigures. Every public edit first looks up the grid
 * through DM.DataSet.ImageDatas. It then calls AddHistory before it changes any cell, so the
 * snapshot holds the grid as it was before the edit. Dot and Line pass on only the cells they
 * changed, while the flip, shift and fill edits call DrawFigures for the whole image. Line and
 * Fill can return without changing anything, and in that case they record no history.
 */
using System.Collections.Generic;

namespace RenveBex.Command
{
    using RenveBex.DataModel;
    using RenveBex.DrawSystem;

    internal class CmdPaint : CommandBase
    {
        /// <summary>
        /// 新しいインスタンスを生成します．
        /// </summary>
        public CmdPaint(DataManager data_manager, Dictionary<uint, DrawEngine> draw_engines)
        {
            // Every edit reads its grid through DM, so it has to be set before any public method
            // is called.
            DM = data_manager;
            DrawEngins = draw_engines;
        }

        /// <summary>
        /// 指定した LED をに色を描画します．
        /// </summary>
        /// <param name="image_id">描画対象のイメージ ID</param>
        /// <param name="row">行インデックス</param>
        /// <param name="column">列インデックス</param>
        /// <param name="color">色</param>
        public void Dot(uint image_id, int row, int column, byte color)
        {
            PaintPixels pixels = DM.DataSet.ImageDatas[image_id].PaintPixels;
            // History is taken before the cell write, so the stored snapshot is the grid without
            // this dot.
            AddHistory(pixels);

            pixels[row, column] = color;

            // Only the one changed cell is passed on, not the whole image.
            OverwritePixel(image_id, row, column);
        }

        /// <summary>
        /// 指定した 2 点を通る線を描画します．
        /// </summary>
        /// <param name="image_id">描画対象のイメージ ID</param>
        /// <param name="x1">1 点目の X 座標値</param>
        /// <param name="y1">1 点目の Y 座標値</param>
        /// <param name="x2">2 点目の X 座標値</param>
        /// <param name="y2">2 点目の Y 座標値</param>
        /// <param name="color">色</param>
        /// <returns>true なら描画を行った．</returns>
        public bool Line(uint image_id, double x1, double y1, double x2, double y2, byte color)
        {
            // Asks the image for the cells that the segment from (x1, y1) to (x2, y2) covers,
            // scaled by the display's column pitch; the endpoints are doubles, not cell indices.
            DrawPixel[] paint_pixels = DM.DataSet.ImageDatas[image_id].GetPixelFiguresOnLine(x1, y1, x2, y2, DM.DataSet.EnvPov.ColumnPitch);

            // An empty result means no history entry, no write, no redraw call and a false return.
            if (paint_pixels.Length > 0)
            {
                PaintPixels pixels = DM.DataSet.ImageDatas[image_id].PaintPixels;
                AddHistory(pixels);

                foreach (DrawPixel pixel in paint_pixels)
                {
                    // A cell listed more than once is simply written again with the same colour.
                    pixels[pixel.Row, pixel.Column] = color;
                }

                // The same list is passed on, so only the cells written above are handed over.
                OverwritePixels(image_id, paint_pixels);
            }

            return paint_pixels.Length > 0;
        }

        /// <summary>
        /// すべてのピクセルを左右反転させます．
        /// </summary>
        /// <param name="image_id">反転対象のイメージ ID</param>
        public void FlipHorizontal(uint image_id)
        {
            PaintPixels pixels = DM.DataSet.ImageDatas[image_id].PaintPixels;
            AddHistory(pixels);

            // Reverses the order of whole rows and leaves columns alone: with 5 rows, row 0 swaps
            // with 4, row 1 with 3, and row 2 stays.
            FlipRow(pixels, 0, pixels.RowCount - 1);

            DrawFigures(image_id);
        }

        /// <summary>
        /// すべてのピクセルを上下反転させます．
        /// 丸レイアウトの場合，円を境に交換が発生するので注意．
        /// </summary>
        /// <param name="image_id">反転対象のイメージ ID</param>
        public void FlipVertical(uint image_id)
        {
            LayoutCode layout = DM.DataSet.ImageDatas[image_id].EnvDisplay.Layout;
            PaintPixels pixels = DM.DataSet.ImageDatas[image_id].PaintPixels;
            AddHistory(pixels);

            // In the circle layout the rows form two halves, each reversed on its own, so no row
            // crosses between halves. With 6 rows the split is at 3, giving 0↔2 and 3↔5. With 7
            // rows integer division still splits at 3, giving 0↔2 and 3↔6, and row 4 stays.
            if (layout == LayoutCode.Circle)
            {
                int start_index_of_lower_part = pixels.RowCount / 2;
                FlipRow(pixels, 0, start_index_of_lower_part - 1);
                FlipRow(pixels, start_index_of_lower_part, pixels.RowCount - 1);
            }
            else
            {
                // Any other layout reverses the column order within every row: with 4 columns, 0↔3
                // and 1↔2; the middle column of an odd count stays put.
                for (int left = 0, right = pixels.ColumnCount - 1; left < right; left++, right--)
                {
                    for (int row = 0; row < pixels.RowCount; row++)
                    {
                        byte color = pixels[row, left];
                        pixels[row, left] = pixels[row, right];
                        pixels[row, right] = color;
                    }
                }
            }

            DrawFigures(image_id);
        }

        /// <summary>
        /// 指定した範囲のピクセル行の並びを反転します．
        /// </summary>
        /// <param name="pixels">交換する PaintPixels</param>
        /// <param name="row1">範囲の先頭のピクセル行</param>
        /// <param name="row2">範囲の最後のピクセル行</param>
        private void FlipRow(PaintPixels pixels, int row1, int row2)
        {
            // Swaps the two ends and walks inward until they meet. If row1 >= row2 on entry,
            // nothing changes, and the middle row of an odd-length range is never touched.
            for (; row1 < row2; row1++, row2--)
            {
                for (int column = 0; column < pixels.ColumnCount; column++)
                {
                    byte color = pixels[row1, column];
                    pixels[row1, column] = pixels[row2, column];
                    pixels[row2, column] = color; 
                }
            }
        }

        /// <summary>
        /// Rotates the grid by one row or one column with wrap-around, so no colour is lost: the
        /// row or column pushed off one end is saved first and written back at the other end. A
        /// direction other than the four handled here still records history and calls DrawFigures
        /// without changing a cell.
        /// </summary>
        public void ShiftRow(uint image_id, ShiftDirection direction)
        {
            PaintPixels pixels = DM.DataSet.ImageDatas[image_id].PaintPixels;
            AddHistory(pixels);

            // 表側に移動
            if (direction == ShiftDirection.Forward)
            {
                byte[] saved_colors = new byte[pixels.ColumnCount];
                int last_index = pixels.RowCount - 1;

                // 一番最後の行を保存
                for (int column = 0; column < pixels.ColumnCount; column++)
                {
                    saved_colors[column] = pixels[last_index, column];
                }

                // 1 行上に移動
                for (int row = last_index; row > 0; row--)
                {
                    for (int column = 0; column < pixels.ColumnCount; column++)
                    {
                        pixels[row, column] = pixels[row - 1, column];
                    }
                }

                // 保存した最後の行を先頭の行に再配置
                for (int column = 0; column < pixels.ColumnCount; column++)
                {
                    pixels[0, column] = saved_colors[column];
                }
            }

            // 裏側に移動
            else if (direction == ShiftDirection.Backward)
            {
                byte[] saved_colors = new byte[pixels.ColumnCount];

                // 先頭行を保存
                for (int column = 0; column < pixels.ColumnCount; column++)
                {
                    saved_colors[column] = pixels[0, column];
                }

                // 1 行下に移動
                int last_index = pixels.RowCount - 1;
                for (int row = 0; row < last_index; row++)
                {
                    for (int column = 0; column < pixels.ColumnCount; column++)
                    {
                        pixels[row, column] = pixels[row + 1, column];
                    }
                }

                // 保存した先頭行を最後行に再配置
                for (int column = 0; column < pixels.ColumnCount; column++)
                {
                    pixels[last_index, column] = saved_colors[column];
                }
            }

            // 内側に移動
            else if (direction == ShiftDirection.Inside)
            {
                byte[] saved_colors = new byte[pixels.RowCount];

                // 1 列目のピクセルを保存
                for (int row = 0; row < pixels.RowCount; row++)
                {
                    saved_colors[row] = pixels[row, 0];
                }

                // 1 列左に移動
                int last_index = pixels.ColumnCount - 1;
                for (int column = 0; column < last_index; column++)
                {
                    for (int row = 0; row < pixels.RowCount; row ++)
                    {
                        pixels[row, column] = pixels[row, column + 1];
                    }
                }

                // 保存した 1 列目のピクセルを最終列に移動
                for (int row = 0; row < pixels.RowCount; row++)
                {
                    pixels[row, last_index] = saved_colors[row];
                }
            }

            // 外側に移動
            else if (direction == ShiftDirection.Outside)
            {
                byte[] saved_colors = new byte[pixels.RowCount];
                int last_index = pixels.ColumnCount - 1;

                // 最終列のピクセルを保存
                for (int row = 0; row < pixels.RowCount; row++)
                {
                    saved_colors[row] = pixels[row, last_index];
                }

                // 1 列右に移動
                for (int column = last_index; column > 0; column--)
                {
                    for (int row = 0; row < pixels.RowCount; row++)
                    {
                        pixels[row, column] = pixels[row, column - 1];
                    }
                }

                // 1 列目のピクセルを保存しておいたもので書き換える
                for (int j = 0; j < pixels.RowCount; j++)
                {
                    pixels[j, 0] = saved_colors[j];
                }
            }

            // Every cell may have moved, so the whole image is handed to DrawFigures rather than a
            // list of cells.
            DrawFigures(image_id);
        }

        /// <summary>
        /// 指定した座標から，2 値領域を再帰的に検索し，
        /// ヒットした 2 値領域内のピクセルを指定した色で塗りつぶします．
        /// 丸レイアウトの場合は上と下が繋がっているとみなします．
        /// </summary>
        /// <param name="image_id">座標から 2 値領域を検索する PaintPixels が保持されているイメージ ID</param>
        /// <param name="row">指定した座標の直線</param>
        /// <param name="column">指定した座標のピクセル列</param>
        public void Fill(uint image_id, int row, int column, byte color)
        {
            LayoutCode layout = DM.DataSet.ImageDatas[image_id].EnvDisplay.Layout;
            PaintPixels pixels = DM.DataSet.ImageDatas[image_id].PaintPixels;
            
            // The colour under the start cell defines the region: every connected cell of exactly
            // this colour is repainted.
            byte search_color = pixels[row, column];
            // Without this check, filling with the colour already there would make RecursionFill
            // loop forever, because painted cells would still match the search colour. Skipping
            // also avoids a history entry for an edit that changes nothing.
            if (search_color != color)
            {
				AddHistory(pixels);

				RecursionFill(pixels, row, column, search_color, color, layout == LayoutCode.Circle);
				DrawFigures(image_id);
            }
        }
        /// <summary>
        /// Depth-first flood fill over four neighbours in the order right, left, lower, upper. Each
        /// cell is painted before its neighbours are visited. Because the new colour differs from
        /// the search colour, a painted cell fails the first test, so each cell is filled at most
        /// once. Columns never wrap; rows wrap only when is_loop is set.
        /// </summary>
        private void RecursionFill(PaintPixels pixels, int row, int column, byte search, byte color, bool is_loop)
        {
            if (pixels[row, column] != search)
            {
                return;
            }

            pixels[row, column] = color;

            int right = column + 1;
            if (right < pixels.ColumnCount)
            {
                RecursionFill(pixels, row, right, search, color, is_loop);
            }

            int left = column - 1;
            if (left >= 0)
            {
                RecursionFill(pixels, row, left, search, color, is_loop);
            }

            int lower = row + 1;
            if (is_loop)    // 丸レイアウトの場合，最後の行と先頭の行を繋げる
            {
                // With 8 rows, the step below row 7 continues at row 0.
                if (lower >= pixels.RowCount)
                {
                    lower = 0;
                }
                RecursionFill(pixels, lower, column, search, color, is_loop);
            }
            else if (lower < pixels.RowCount)
            {
                RecursionFill(pixels, lower, column, search, color, is_loop);
            }

            int upper = row - 1;
            if (is_loop)    // 丸レイアウトの場合，先頭の行と最後の行を繋げる
            {
                // With 8 rows, the step above row 0 continues at row 7.
                if (upper < 0)
                {
                    upper = pixels.RowCount - 1;
                }

                RecursionFill(pixels, upper, column, search, color, is_loop);
            }
            else if (upper >= 0)
            {
                RecursionFill(pixels, upper, column, search, color, is_loop);
            }
        }
        

        /// <summary>
        /// Pushes a new PaintPixels built from the current grid onto DM's history, but only while
        /// IsUpdated is false; when it is true, no snapshot is taken.
        /// </summary>
        private void AddHistory(PaintPixels pixels)
        {
            if (!pixels.IsUpdated)
            {
                DM.AddHistory(new PaintPixels(pixels));
            }
        }
    }
}
