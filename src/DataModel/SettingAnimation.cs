/*
 * Holds the ordered image IDs that make up the animation's display sequence, as a history item
 * that DataHistory can swap in and out. Every method that changes the list sets IsUpdated, and
 * ResetUpdate clears it. The copy constructor duplicates the list through the ImageSequence array
 * and starts out unchanged.
 */
using System;
using System.Collections.Generic;

namespace RenveBex.DataModel
{
    /// <summary>
    /// アニメーションの設定を保存するクラス
    /// </summary>
    class SettingAnimation : HistoryItem
    {
        /// <summary>
        /// 表示順序を保持するリスト
        /// </summary>
        private List<uint> _image_sequence;
        /// <summary>
        /// 表示順序から作成する配列（プロパティ）
        /// </summary>
        public uint[] ImageSequence
        {
            // Returns a new array on each call, so editing it does not change the stored sequence.
            get { return GetImageSequence(); }
            // Replaces the whole sequence and marks it updated, even when the contents are the
            // same.
            set { SetImageSequence(value); }
        }
        /// <summary>
        /// 画像の枚数を返すプロパティ
        /// </summary>
        public int ImageCount
        {
            get { return _image_sequence.Count; }
        }
        /// <summary>
        /// 前回保存時から更新されているかを返すプロパティ
        /// </summary>
        public bool IsUpdated { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingAnimation()
        {
            HistoryDataType = HistoryDataCode.EnvAnimation;
            _image_sequence = new List<uint>();
            DefaultSetting();
            // A new setting starts with an empty list and no pending update.
            ResetUpdate();
        }
        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="source"></param>
        public SettingAnimation(SettingAnimation source)
        {
            HistoryDataType = source.HistoryDataType;
            ParentID = source.ParentID;
            ID = source.ID;
            // The copy gets its own list, so later changes to the source do not reach it, and its
            // IsUpdated starts false whatever the source's state.
            _image_sequence = new List<uint>(source.ImageSequence);
            ResetUpdate();
        }
        /// <summary>
        /// 更新フラグをリセットするメソッド
        /// </summary>
        public void ResetUpdate()
        {
            IsUpdated = false;
        }
        /// <summary>
        /// 初期値に戻すメソッド
        /// </summary>
        public void DefaultSetting()
        {
            _image_sequence.Clear();
        }
        /// <summary>
        /// 画像を追加するメソッド
        /// </summary>
        /// <param name="image_id"></param>
        public void AddImage(uint image_id)
        {
            // Duplicates are allowed, so the same image can appear more than once in the sequence.
            _image_sequence.Add(image_id);
            IsUpdated = true;
        }
        /// <summary>
        /// 画像を削除するメソッド
        /// </summary>
        /// <param name="image_id"></param>
        public void RemoveImage(uint image_id)
        {
            // Removes only the first occurrence, and marks the sequence updated even when the ID
            // was not present.
            _image_sequence.Remove(image_id);
            IsUpdated = true;
        }
        /// <summary>
        /// リスト内にIDを含むかを返すメソッド
        /// </summary>
        /// <param name="image_id"></param>
        /// <returns></returns>
        public bool Contains(uint image_id)
        {
            return _image_sequence.Contains(image_id);
        }
        /// <summary>
        /// リスト内のIDから場所を検索するメソッド
        /// </summary>
        /// <param name="image_id"></param>
        /// <returns></returns>
        public int IndexOf(uint image_id)
        {
            // Gives the first occurrence of the ID, or -1 when it is absent.
            return _image_sequence.IndexOf(image_id);
        }
        /// <summary>
        /// IDリストの配列を作成して返すメソッド
        /// </summary>
        /// <returns></returns>
        private uint[] GetImageSequence()
        {
            return _image_sequence.ToArray();
        }
        /// <summary>
        /// IDリストの配列からリストを作成するメソッド
        /// </summary>
        /// <param name="value"></param>
        private void SetImageSequence(uint[] value)
        {
            _image_sequence.Clear();
            _image_sequence.AddRange(value);
            IsUpdated = true;
        }
    }
}
