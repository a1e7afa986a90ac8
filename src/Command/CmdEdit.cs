/*
 * Edits the pixel grid of one image held by the data manager and steps through its history.
 * CopyPixel reads a rectangle into a new PaintPixels. PastePixel writes such a grid back at a
 * given cell, and DeletePixel fills a rectangle with the sub color index. PastePixel and
 * DeletePixel pass the live grid to AddHistory before writing, so a copy of the grid as it stood
 * can be stored first. Undo and Redo ask the data manager to step through that history and redraw
 * the affected image on success; the editing methods draw nothing themselves.
 */
using System.Collections.Generic;

namespace RenveBex.Command
{
    /// <summary>
    /// 画像を編集
    /// </summary>
    class CmdEdit : CommandBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data_manager">データ管理クラス</param>
        /// <param name="draw_engines">描画管理クラス</param>
        public CmdEdit(DataModel.DataManager data_manager, Dictionary<uint, DrawSystem.DrawEngine> draw_engines)
        {
            DM = data_manager;
            DrawEngins = draw_engines;
        }

        /// <summary>
        /// 操作をひとつ戻す
        /// </summary>
        /// <returns>成功ならば画像IDを返す. 失敗ならばuint.MaxValueを返す.</returns>
        public uint Undo()
        {
            // DM.Undo gives the affected image ID, or uint.MaxValue when nothing can be undone.
            // Only a real ID is passed to DrawFigures, and the value is returned unchanged either
            // way.
            uint result = DM.Undo();
            if (result != uint.MaxValue)
            {
                DrawFigures(result);
            }

            return result;
        }

        /// <summary>
        /// 操作を取り消した直前に戻す
        /// </summary>
        /// <returns>成功ならば画像IDを返す. 失敗ならばuint.MaxValueを返す.</returns>
        public uint Redo()
        {
            // Same sentinel rule as Undo: uint.MaxValue skips the redraw and goes straight back to
            // the caller.
            uint result = DM.Redo();
            if (result != uint.MaxValue)
            {
                DrawFigures(result);
            }

            return result;
        }

        /// <summary>
        /// 指定された画素群を複製
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="row_count">行数</param>
        /// <param name="column_count">列数</param>
        public void CopyPixel(uint image_id, int row, int column, int row_count, int column_count, out DataModel.PaintPixels destination)
        {
            // Assigned first because an out parameter must be set on every path out of the method.
            destination = null;

            // The live grid is only read here, and nothing goes to history, since copying changes
            // no pixel.
            DataModel.PaintPixels source = DM.DataSet.ImageDatas[image_id].PaintPixels;

            //	描き全体選択の場合は、作業領域丸ごと
            if (row == 0 && column == 0
                && row_count == source.RowCount
                && column_count == source.ColumnCount)
            {
                // A rectangle covering the whole grid is copied in one step with the copy
                // constructor rather than cell by cell.
                destination = new DataModel.PaintPixels(source);
                return;
            }

            //	描き全体選択ではない場合は、指定した画素のみが作業対象
            destination = new DataModel.PaintPixels();
            // The destination has exactly row_count by column_count cells and is filled in
            // row-major order through the flat index dst_index.
            destination.Initialize(row_count, column_count);

            int dst_index = 0;
            for (int current_row = 0; current_row < row_count; current_row++)
            {
                int source_row = row + current_row;
                if (source_row >= source.RowCount)
                {
                    // Rows past the bottom wrap once to the top. With RowCount 10, row 8 and
                    // row_count 4, the rows read are 8, 9, 0 and 1. One subtraction covers only
                    // rows below twice RowCount.
                    source_row -= source.RowCount;
                }

                for (int current_column = 0; current_column < column_count; current_column++)
                {
                    // Columns are not wrapped: column + current_column goes to the indexer as is.
                    destination[dst_index++] = source[source_row, (column + current_column)];
                }
            }
        }

        /// <summary>
        /// 指定された画素群を貼り付け
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="source">貼り付ける作業領域</param>
        public void PastePixel(uint image_id, int row, int column, DataModel.PaintPixels source)
        {
            // A null source makes the whole call do nothing, including the history step.
            if (source != null)
            {
                DataModel.PaintPixels pixels = DM.DataSet.ImageDatas[image_id].PaintPixels;
                // Offered to history before the first cell changes, so any stored copy is the grid
                // as it stood before this paste.
                AddHistory(pixels);

                for (int current_row = 0; current_row < source.RowCount; current_row++)
                {
                    int change_row = row + current_row;
                    if (change_row >= pixels.RowCount)
                    {
                        // Rows wrap to the top as in CopyPixel, with the same single subtraction.
                        change_row -= pixels.RowCount;
                    }

                    for (int current_column = 0; current_column < source.ColumnCount; current_column++)
                    {
                        int change_column = column + current_column;
                        if (change_column >= pixels.ColumnCount)
                        {
                            // Columns do not wrap, and the rest of the row is dropped. With
                            // ColumnCount 10, column 8 and a source 4 wide, only columns 8 and 9
                            // are written.
                            break;
                        }

                        pixels[change_row, change_column] = source[current_row, current_column];
                    }
                }
            }
        }

        /// <summary>
        /// 指定された画素群を消去
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="row_count">行数</param>
        /// <param name="column_count">列数</param>
        public void DeletePixel(uint image_id, int row, int column, int row_count, int column_count)
        {
            DataModel.PaintPixels pixels = DM.DataSet.ImageDatas[image_id].PaintPixels;

            // History comes before both the full clear and the partial clear, so either one can be
            // undone.
            AddHistory(pixels);

            //	描き全体選択の場合は、作業領域をクリア.
            if (row == 0 && column == 0
                && row_count == pixels.RowCount
                && column_count == pixels.ColumnCount)
            {
                // A whole-grid selection is cleared with Clear, using the current sub color index.
                pixels.Clear(DM.DataSet.SubColorIndex);
                return;
            }

            //	描き全体選択ではない場合は、指定した画素のみをクリア
            for (int current_row = 0; current_row < row_count; current_row++)
            {
                int change_row = row + current_row;

                for (int current_column = 0; current_column < column_count; current_column++)
                {
                    // A partial erase writes the sub color index cell by cell. Neither rows nor
                    // columns wrap here, so the rectangle must lie inside the grid.
                    pixels[change_row, (column + current_column)] = DM.DataSet.SubColorIndex;
                }
            }
        }

        /// <summary>
        /// 描き広場を履歴に保存する
        /// </summary>
        /// <param name="pixels">画素群</param>
        private void AddHistory(DataModel.PaintPixels pixels)
        {
            // A copy is stored only while IsUpdated is false, so edits made while the grid already
            // counts as updated add no further snapshot. IsUpdated is not changed here.
            if (!pixels.IsUpdated)
            {
                DM.AddHistory(new DataModel.PaintPixels(pixels));
            }
        }
    }
}
