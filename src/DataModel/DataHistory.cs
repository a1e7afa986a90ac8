/*
 * Keeps undo and redo history as numbered generations. Callers queue history items and figures in
 * pending lists with the Add methods, then Decide either appends them to the accumulated lists and
 * records a decide point holding the running item and figure totals, or Reject throws them away. A
 * cursor marks the newest applied point: Undo restores the point at the cursor and then steps
 * back, and Redo steps forward and then restores. Each restore swaps stored items with copies of
 * the live data, so the same entries serve both directions. Comparing the saved point's ID with
 * the cursor's point tells whether anything changed since the last save.
 */
using System;
using System.Collections.Generic;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 「元に戻す」「やり直し」を実現する機能を担うクラス
    /// </summary>
    class DataHistory
    {
        /// <summary>
        /// 何も無い状態を指す定数
        /// </summary>
        private const int NONE = -1;
        /// <summary>
        /// 現在、「元に戻す」を実行できるかを返すプロパティ
        /// </summary>
        public bool CanUndo
        {
            // The cursor sits on the newest applied point, so even index 0 still has one decision
            // to undo.
            get { return _index != NONE; }
        }
        /// <summary>
        /// 現在、「やり直し」を実行できるかを返すプロパティ
        /// </summary>
        public bool CanRedo
        {
            // Every decide point above the cursor can be redone; e.g. 3 points and index 1 allows
            // redo, index 2 does not.
            get { return (_index == NONE ? 0 : _index + 1) < _decide_points.Count; }
        }
        /// <summary>
        /// 前回保存時から更新されているかを返すプロパティ
        /// </summary>
        public bool IsUpdated
        {
            get
            {
                // The answer depends only on the cursor and the saved ID, never on pending items.
                bool updated = false;
                if (_index == NONE)
                {
                    // With no point applied, the data counts as updated only if the save was made
                    // at some point. For example, saving at point 0 and then undoing it leaves the
                    // cursor at NONE while the saved ID is still point 0's, so this returns true.
                    updated = _saved_id != NONE;
                }
                else
                {
                    // Redo and undo change the cursor, so returning to the saved point makes this
                    // false again.
                    updated = _saved_id != _decide_points[_index].ID;
                }
                return updated;
            }
        }
        /// <summary>
        /// 決定情報を含めて、全てをクリアするメソッド
        /// </summary>
        public void Clear()
        {
            lock (_lock)
            {
                // _saved_id is left as it is, so after Clear IsUpdated reports true unless no save
                // point had been recorded.
                _index = NONE;
                _decide_points.Clear();
                _items.Clear();
                _figures.Clear();
                // Calling Reject inside the lock works because Monitor locks are re-entrant on the
                // same thread.
                Reject();
            }
        }
        /// <summary>
        /// 保存情報を更新するメソッド
        /// </summary>
        public void SetSavePoint()
        {
            lock (_lock)
            {
                if (_index == NONE)
                {
                    // A save made before any decision, or after everything was undone, is recorded
                    // as NONE, which matches the NONE case in IsUpdated.
                    _saved_id = NONE;
                }
                else
                {
                    // Point IDs are never negative, so a saved ID from a real point can never be
                    // mistaken for NONE.
                    _saved_id = _decide_points[_index].ID;
                }
            }
        }
        /// <summary>
        /// 履歴アイテムを保留リストに登録するメソッド
        /// </summary>
        /// <param name="item"></param>
        public void AddHistory(HistoryItem item)
        {
            lock (_lock)
            {
                // Pending items do not affect Undo or Redo until Decide commits them.
                _temp_items.Add(item);
            }
        }
        /// <summary>
        /// 履歴アイテムをコレクション単位で保留リストに登録するメソッド
        /// </summary>
        /// <param name="item"></param>
        public void AddRangeHisotry(IEnumerable<HistoryItem> collection)
        {
            lock (_lock)
            {
                _temp_items.AddRange(collection);
            }
        }
        /// <summary>
        /// 描画図形情報を保留リストに登録するメソッド
        /// </summary>
        /// <param name="item"></param>
        public void AddFigure(DrawFigure item)
        {
            lock (_lock)
            {
                _temp_figures.Add(item);
            }
        }
        /// <summary>
        /// 描画図形情報を保留リストに登録するメソッド
        /// </summary>
        /// <param name="item"></param>
        public void AddRangeFigure(IEnumerable<DrawFigure> collection)
        {
            lock (_lock)
            {
                _temp_figures.AddRange(collection);
            }
        }
        /// <summary>
        /// 保留中のアイテムを「元に戻す」選択肢として登録するメソッド
        /// </summary>
        /// <param name="image_id"></param>
        public void Decide(uint image_id)
        {
            lock (_lock)
            {
                // やり直し可能データの破棄
                if (_index < _decide_points.Count - 1)
                {
                    // These defaults cover the cursor at NONE: everything is dropped, including
                    // the items of every point.
                    int item_last_count = 0;
                    int figure_last_count = 0;
                    int decide_last_count = 0;
                    if (_index != NONE)
                    {
                        // Keeps items and points up to the cursor. For example, with 4 points and
                        // index 1, the items past point 1's ItemCount are removed, along with
                        // points 2 and 3.
                        item_last_count = _decide_points[_index].ItemCount;
                        figure_last_count = _decide_points[_index].FigureCount;
                        decide_last_count = _index + 1;
                    }
                    // This truncation runs even when nothing is pending, so a Decide with empty
                    // pending lists still throws away the redo history.
                    _items.RemoveRange(item_last_count, _items.Count - item_last_count);
                    _figures.RemoveRange(figure_last_count, _figures.Count - figure_last_count);
                    _decide_points.RemoveRange(decide_last_count, _decide_points.Count - decide_last_count);
                }
                // 保留リストを元アイテムリストにアペンドし、元に戻す選択肢のリストにアペンド
                if (_temp_items.Count > 0 || _temp_figures.Count > 0)
                {
                    // The cursor moves to the new point only when something was pending; otherwise
                    // it stays where it was.
                    _index = _decide_points.Count;
                    _items.AddRange(_temp_items);
                    _figures.AddRange(_temp_figures);
                    // Counts are running totals taken after the append, so point k owns the items
                    // from point k-1's ItemCount up to its own. For example, deciding 3 items and
                    // then 2 gives ItemCount 3 and then 5, and the second point owns items 3 and
                    // 4.
                    _decide_points.Add(new DecideInfo(_items.Count, _figures.Count, image_id));
                }
                // Clears the pending lists so their entries are not appended again by the next
                // Decide.
                Reject(); // 念の為に確認する
            }
        }
        /// <summary>
        /// 保留リストを拒否する
        /// </summary>
        public void Reject()
        {
            lock (_lock)
            {
                _temp_items.Clear();
                _temp_figures.Clear();
            }
        }
        /// <summary>
        /// 「元に戻す」を実行する
        /// </summary>
        /// <returns></returns>
        public uint Undo(DataPackage data_set)
        {
            // Callers get uint.MaxValue back when there was nothing to undo.
            uint modify_id = uint.MaxValue;
            lock (_lock)
            {
                if (CanUndo)
                {
                    // The point at the cursor holds the state before that decision.
                    modify_id = RestoreData(_index, data_set, false);
                    // Stepping back from index 0 returns to NONE, which makes CanUndo false.
                    _index = _index == 0 ? NONE : _index - 1;
                }
                // Drops the pending items of an unfinished operation.
                Reject();
            }
            return modify_id;
        }
        /// <summary>
        /// 「やり直し」を実行する
        /// </summary>
        /// <returns></returns>
        public uint Redo(DataPackage data_set)
        {
            // Same sentinel as Undo for the case where nothing can be redone.
            uint modify_id = uint.MaxValue;
            lock (_lock)
            {
                if (CanRedo)
                {
                    // From NONE, redo starts again at the first point, index 0.
                    _index = _index == NONE ? 0 : _index + 1;
                    // After its undo the point holds the state after that decision.
                    modify_id = RestoreData(_index, data_set, true);
                }
                Reject();
            }
            return modify_id;
        }
        /// <summary>
        /// 指定位置から情報を復元する
        /// </summary>
        /// <param name="index"></param>
        /// <returns>復元した画像のID</returns>
        private uint RestoreData(int index, DataPackage data_set, bool forward)
        {
            // The range covers only this point's items. For example, with ItemCounts 3 and 5,
            // index 1 covers items 3 to 4, and index 0 covers items 0 to 2.
            int start_index = index == 0 ? 0 : _decide_points[index - 1].ItemCount;
            int end_index = _decide_points[index].ItemCount;
            uint modify_id = uint.MaxValue;
            // Each item is swapped with a copy of the state it replaces, so the point then holds
            // what the opposite step restores. Undo walks backwards and redo forwards, so when one
            // kind appears more than once, each step reverses the other's swaps in order.
            for (int n = start_index; n < end_index; ++n)
            {
                // Mirrors the loop counter when going backward. For start 3 and end 5, forward
                // visits 3 and then 4, and undo visits 4 and then 3.
                int i = forward ? n : start_index + end_index - 1 - n;
                HistoryItem item = _items[i];
                // The parent ID is read from the stored item before that item is moved into
                // data_set.
                uint parent_id = item.ParentID;
                switch (item.HistoryDataType)
                {
                    case HistoryDataCode.CirclePixelList:
                        // The stored instance becomes the live object, and a fresh copy of the
                        // current list takes its slot in history.
                        _items[i] = new ItemManager<DrawPixel>(data_set.DrawCirclePixels);
                        data_set.DrawCirclePixels = (ItemManager<DrawPixel>)item;
                        break;
                    case HistoryDataCode.RectPixelList:
                        _items[i] = new ItemManager<DrawPixel>(data_set.DrawRectPixels);
                        data_set.DrawRectPixels = (ItemManager<DrawPixel>)item;
                        break;
                    case HistoryDataCode.ImageDataList:
                        _items[i] = new ItemManager<ImagePackage>(data_set.ImageDatas);
                        data_set.ImageDatas = (ItemManager<ImagePackage>)item;
                        break;
                    case HistoryDataCode.ImageData:
                        {
                            // A package copy is keyed by its own ID and written back into the
                            // package that the image's draw engine holds.
                            ImagePackage image = data_set.ImageDatas[item.ID];
                            // Unlike the other cases, the live package is kept and only its Name
                            // and DuplicateCount are overwritten, so any other references to it
                            // stay valid.
                            _items[i] = new ImagePackage(image);
                            image.Name = ((ImagePackage)item).Name;
                            image.DuplicateCount = ((ImagePackage)item).DuplicateCount;
                            image.ResetUpdateAllImage();
                        }
                        break;
                    case HistoryDataCode.PaintPalette:
                        _items[i] = new PaintPalette(data_set.PaintPalette);
                        data_set.PaintPalette = (PaintPalette)item;
                        break;
                    case HistoryDataCode.EnvDesigner:
                        _items[i] = new SettingDesigner(data_set.EnvDesigner);
                        data_set.EnvDesigner = (SettingDesigner)item;
                        break;
                    case HistoryDataCode.EnvPov:
                        _items[i] = new SettingPov(data_set.EnvPov);
                        data_set.EnvPov = (SettingPov)item;
                        break;
                    case HistoryDataCode.EnvAnimation:
                        _items[i] = new SettingAnimation(data_set.EnvAnimation);
                        data_set.EnvAnimation = (SettingAnimation)item;
                        break;
                    case HistoryDataCode.SketchList:
                        // The per-image cases record their parent image, and when several appear,
                        // the last one visited decides the return value.
                        _items[i] = new ItemManager<DrawFigure>(data_set.ImageDatas[parent_id].DrawSketch);
                        data_set.ImageDatas[parent_id].DrawSketch = (ItemManager<DrawFigure>)item;
                        modify_id = parent_id;
                        break;
                    case HistoryDataCode.PaintPixel:
                        _items[i] = new PaintPixels(data_set.ImageDatas[parent_id].PaintPixels);
                        data_set.ImageDatas[parent_id].PaintPixels = (PaintPixels)item;
                        modify_id = parent_id;
                        break;
                    case HistoryDataCode.EnvDisplay:
                        _items[i] = new SettingDisplay(data_set.ImageDatas[parent_id].EnvDisplay);
                        data_set.ImageDatas[parent_id].EnvDisplay = (SettingDisplay)item;
                        modify_id = parent_id;
                        break;
                }
            }
            // IDが指定されている場合は指定されたIDを返すようにする
            if (modify_id != uint.MaxValue)
            {
                // A per-image change takes priority over the ID passed to Decide.
                return modify_id;
            }
            // Otherwise the caller gets the image ID given when this point was decided.
            return _decide_points[index].ImageID;

        }
        /// <summary>
        /// 決定を行なった時点での情報を保持するクラス
        /// </summary>
        private class DecideInfo
        {
            public int ID { get; private set; }
            public int ItemCount { get; private set; }
            public int FigureCount { get; private set; }
            /// <summary>
            /// ポジションが変わっていなければ分からない値を返すプロパティ
            /// </summary>
            public uint ImageID { get; private set; }
            public DecideInfo(int item_count, int figure_count, uint image_id)
            {
                // Masking off the sign bit keeps the ID at zero or above even after TickCount
                // wraps negative, so it never equals NONE (-1).
                ID = Environment.TickCount & Int32.MaxValue;
                ItemCount = item_count;
                FigureCount = figure_count;
                ImageID = image_id;
            }
        }
        /// <summary>
        /// ロック制御用オブジェクト
        /// </summary>
        private Object _lock = new Object();
        /// <summary>
        /// どの世代を指しかを現すカーソル
        /// </summary>
        private int _index = NONE;
        /// <summary>
        /// 保存した状態の決定IDを保持するカーソル
        /// </summary>
        private int _saved_id = NONE;
        /// <summary>
        /// 決定操作を行なった世代を保持するリスト
        /// </summary>
        private List<DecideInfo> _decide_points = new List<DecideInfo>();
        /// <summary>
        /// 蓄積されたアイテムを保持するリスト
        /// </summary>
        private List<HistoryItem> _items = new List<HistoryItem>();
        /// <summary>
        /// 蓄積された図形情報を保持するリスト
        /// </summary>
        private List<DrawFigure> _figures = new List<DrawFigure>();
        /// <summary>
        /// 仮追加アイテムを保持するリスト
        /// </summary>
        private List<HistoryItem> _temp_items = new List<HistoryItem>();
        /// <summary>
        /// 仮追加図形情報を保持するリスト
        /// </summary>
        private List<DrawFigure> _temp_figures = new List<DrawFigure>();
    }
}
