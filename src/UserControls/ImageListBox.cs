/*
 * Shows the images as a one-column list view keyed by image ID, with a toolbar to add, remove and
 * move entries and a label showing the count. Toolbar clicks, double clicks and finished label
 * edits do not rearrange items themselves; they hand each request to the OperationManager. The
 * public methods are what add, remove, rename and reorder the displayed items. Each item stores
 * its ID twice: as a string in Name for key lookups and as a uint in Tag for the handlers.
 */
namespace RenveBex.UserControls {
    using RenveBex.Operation;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// 画像リストボックスの制御クラス
    /// </summary>
    internal class ImageListBox : System.Windows.Forms.UserControl {

        #region コンポーネントデザイナー生成フィールド

        private System.ComponentModel.IContainer components;
        #endregion


        #region コンポーネントデザイナー生成メソッド

        protected override void Dispose(bool disposing) {
            if (disposing && ( components != null )) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageListBox));
            this.tsOperation = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrevious = new System.Windows.Forms.ToolStripButton();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.lblImageCount = new System.Windows.Forms.Label();
            this.lvImage = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.tsOperation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsOperation
            // 
            this.tsOperation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.toolStripSeparator1,
            this.tsbRemove,
            this.toolStripSeparator2,
            this.tsbPrevious,
            this.tsbNext});
            this.tsOperation.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            resources.ApplyResources(this.tsOperation, "tsOperation");
            this.tsOperation.Name = "tsOperation";
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = global::RenveBex.Properties.Resources.ImageAdd;
            resources.ApplyResources(this.tsbAdd, "tsbAdd");
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbRemove
            // 
            this.tsbRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRemove.Image = global::RenveBex.Properties.Resources.ImageDel;
            resources.ApplyResources(this.tsbRemove, "tsbRemove");
            this.tsbRemove.Name = "tsbRemove";
            this.tsbRemove.Click += new System.EventHandler(this.tsbRemove_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbPrevious
            // 
            this.tsbPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrevious.Image = global::RenveBex.Properties.Resources.Previous;
            resources.ApplyResources(this.tsbPrevious, "tsbPrevious");
            this.tsbPrevious.Name = "tsbPrevious";
            this.tsbPrevious.Click += new System.EventHandler(this.tsbPrevious_Click);
            // 
            // tsbNext
            // 
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNext.Image = global::RenveBex.Properties.Resources.Next;
            resources.ApplyResources(this.tsbNext, "tsbNext");
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Click += new System.EventHandler(this.tsbNext_Click);
            // 
            // lblImageCount
            // 
            resources.ApplyResources(this.lblImageCount, "lblImageCount");
            this.lblImageCount.Name = "lblImageCount";
            // 
            // lvImage
            // 
            this.lvImage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName});
            resources.ApplyResources(this.lvImage, "lvImage");
            this.lvImage.FullRowSelect = true;
            this.lvImage.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvImage.LabelEdit = true;
            this.lvImage.Name = "lvImage";
            this.lvImage.UseCompatibleStateImageBehavior = false;
            this.lvImage.View = System.Windows.Forms.View.Details;
            this.lvImage.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvImage_AfterLabelEdit);
            this.lvImage.DoubleClick += new System.EventHandler(this.lvImage_DoubleClick);
            this.lvImage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvImage_KeyUp);
            this.lvImage.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvImage_BeforeLabelEdit);
            // 
            // chName
            // 
            resources.ApplyResources(this.chName, "chName");
            // 
            // ImageListBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvImage);
            this.Controls.Add(this.lblImageCount);
            this.Controls.Add(this.tsOperation);
            this.Name = "ImageListBox";
            this.tsOperation.ResumeLayout(false);
            this.tsOperation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.ToolStrip tsOperation;
        private System.Windows.Forms.ToolStripButton tsbAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbPrevious;
        private System.Windows.Forms.ToolStripButton tsbNext;
        private System.Windows.Forms.Label lblImageCount;
        private System.Windows.Forms.ListView lvImage;
        private System.Windows.Forms.ColumnHeader chName;
        #endregion


        /// <summary>
        /// 編集中であるかを取得します。
        /// </summary>
        public bool IsEditing { get; private set; }
        private OperationManager OM { get; set; }


        /// <summary>
        /// コントロールを生成します。
        /// </summary>
        public ImageListBox(OperationManager operation_manager) {
            InitializeComponent();
            this.IsEditing = false;
            this.OM = operation_manager;
        }


        #region グローバルメソッド

        /// <summary>
        /// 表示項目を消去します。
        /// </summary>
        public void ClearItem() {
            this.lvImage.Items.Clear();
            SetImageCount();
        }

        /// <summary>
        /// 表示項目を追加します。
        /// </summary>
        /// <param name="image_id">画像イメージ ID</param>
        /// <param name="image_name">画像名</param>
        public void AddItem(uint image_id, string image_name) {
            // Items beyond the IMAGE_ENTRY_MAX limit are silently dropped, and the count label is
            // left unchanged.
            if (this.lvImage.Items.Count < DataModel.SettingPov.IMAGE_ENTRY_MAX) {
                ListViewItem lvi = new ListViewItem(image_name);
                // The ID string becomes the item key used by RemoveByKey and IndexOfKey, while Tag
                // keeps the numeric ID for the handlers.
                lvi.Name = image_id.ToString();
                lvi.Tag = image_id;
                this.lvImage.Items.Add(lvi);
                SetImageCount();
            }
        }

        /// <summary>
        /// 表示項目を消去します。
        /// </summary>
        /// <param name="image_id">画像イメージ ID</param>
        public void RemoveItem(uint image_id) {
            // An unknown ID removes nothing but still refreshes the count label.
            this.lvImage.Items.RemoveByKey(image_id.ToString());
            SetImageCount();
        }

        /// <summary>
        /// 表示項目を名称変更します。
        /// </summary>
        /// <param name="image_id">画像イメージ ID</param>
        /// <param name="image_name">画像名</param>
        public void RenameItem(uint image_id, string image_name) {
            // Renaming leaves the count alone, so the label needs no refresh; an unknown ID is
            // ignored.
            int index = this.lvImage.Items.IndexOfKey(image_id.ToString());
            if (index >= 0) {
                ListViewItem lvi = this.lvImage.Items[index];
                lvi.Text = image_name;
            }
        }

        /// <summary>
        /// 表示順序を変更します。
        /// </summary>
        /// <param name="sequence">順序</param>
        public void ChangeItemSequence(uint[] sequence) {
            // Items are rebuilt in the given ID order; every ID in the sequence must be currently
            // shown, and shown IDs missing from it are removed. For example, A, B, C with the
            // sequence C, A leaves C, A, and the label reads 2 Images.
            Dictionary<uint, ListViewItem> dic = new Dictionary<uint, ListViewItem>();
            foreach (ListViewItem lvi in this.lvImage.Items) {
                dic.Add((uint)lvi.Tag, lvi);
            }
            this.lvImage.Items.Clear();
            foreach (uint id in sequence) {
                lvImage.Items.Add(dic[id]);
            }
            SetImageCount();
        }

        /// <summary>
        /// 表示項目が存在するか確認します。
        /// </summary>
        /// <returns>true = 存在</returns>
        public bool ImageExist(uint image_id) {
            return (this.lvImage.Items.IndexOfKey(image_id.ToString()) >= 0);
        }
        #endregion


        #region プライベートメソッド

        private void SetImageCount() {
            // This runs after every change to the item count so the label stays in step.
            this.lblImageCount.Text = string.Format("{0} Images.", this.lvImage.Items.Count);
        }
        #endregion


        #region イベントハンドラーメソッド

        /// <summary>
        /// 追加ボタンをクリックした時の操作
        /// </summary>
        private void tsbAdd_Click(object sender, EventArgs e) {
            OM.ImageDataAdd();
        }

        /// <summary>
        /// 削除ボタンをクリックした時の操作
        /// </summary>
        private void tsbRemove_Click(object sender, EventArgs e) {
            // Each selected image is passed to the OperationManager separately; the list view
            // itself is not edited here.
            foreach (ListViewItem lvi in this.lvImage.SelectedItems) {
                OM.ImageDataRemove((uint)lvi.Tag);
            }
        }

        /// <summary>
        /// 上移動ボタンをクリックした時の操作
        /// </summary>
        private void tsbPrevious_Click(object sender, EventArgs e) {
            // Works on a copy of the ID order and sends the whole new order in one
            // ImageDataChangeSequence call, and only if something moved.
            List<uint> source = new List<uint>(this.lvImage.Items.Count);
            foreach (ListViewItem lvi in this.lvImage.Items) {
                source.Add((uint)lvi.Tag);
            }
            bool is_changed = false;
            // Selected items are visited top to bottom so adjacent selections move together: in A,
            // B, C, D with B and C selected, B swaps to give B, A, C, D, then C swaps to give B,
            // C, A, D.
            foreach (ListViewItem lvi in this.lvImage.SelectedItems) {
                int index = source.IndexOf((uint)lvi.Tag);
                // Reaching a selected item already at the top stops the whole pass, so selecting A
                // and C in A, B, C, D moves nothing.
                if (index <= 0) {
                    break;
                }
                else {
                    int after = index - 1;
                    uint temp = source[after];
                    source[after] = source[index];
                    source[index] = temp;
                    is_changed = true;
                }
            }
            if (is_changed) {
                OM.ImageDataChangeSequence(source.ToArray());
            }
        }

        /// <summary>
        /// 下移動ボタンをクリックした時の操作
        /// </summary>
        private void tsbNext_Click(object sender, EventArgs e) {
            List<uint> source = new List<uint>(this.lvImage.Items.Count);
            foreach (ListViewItem lvi in this.lvImage.Items) {
                source.Add((uint)lvi.Tag);
            }
            bool is_changed = false;
            {
                // Pushing onto a stack reverses the selection, so the bottom-most selected item
                // moves first: with B and C selected in A, B, C, D, C moves to give A, B, D, C,
                // then B gives A, D, B, C.
                Stack<ListViewItem> reverse = new Stack<ListViewItem>(this.lvImage.SelectedItems.Count);
                foreach (ListViewItem lvi in this.lvImage.SelectedItems) {
                    reverse.Push(lvi);
                }
                int last = source.Count - 1;
                foreach (ListViewItem lvi in reverse) {
                    int index = source.IndexOf((uint)lvi.Tag);
                    // A selected item already at the bottom ends the pass and leaves every
                    // selected item above it in place.
                    if (index >= last) {
                        break;
                    }
                    else {
                        int after = index + 1;
                        uint temp = source[after];
                        source[after] = source[index];
                        source[index] = temp;
                        is_changed = true;
                    }
                }
                if (is_changed) {
                    OM.ImageDataChangeSequence(source.ToArray());
                }
            }
        }

        private void lvImage_BeforeLabelEdit(object sender, LabelEditEventArgs e) {
            // IsEditing stays true from the start of a label edit until AfterLabelEdit finishes,
            // so outside code can tell that an edit is in progress.
            IsEditing = true;
        }

        private void lvImage_AfterLabelEdit(object sender, LabelEditEventArgs e) {
            // Label is null when the edit ends without a change. That case and an empty name both
            // cancel the edit, so the text reverts. A non-empty name goes to the OperationManager,
            // and the list view keeps the typed text.
            if (e.Label != null && e.Label.Length > 0) {
                ListViewItem lvi = this.lvImage.Items[e.Item];
                OM.ImageDataRename((uint)lvi.Tag, e.Label);
            }
            else {
                e.CancelEdit = true;
            }
            IsEditing = false;
        }

        private void lvImage_DoubleClick(object sender, EventArgs e) {
            if (this.lvImage.FocusedItem != null) {
                // Double clicking asks the OperationManager to show the focused image.
                OM.ImageDataShow((uint)this.lvImage.FocusedItem.Tag);
            }
        }

        private void lvImage_KeyUp(object sender, KeyEventArgs e) {
            // F2 starts label editing on the focused item, which the LabelEdit setting allows.
            if (e.KeyCode == Keys.F2 && this.lvImage.FocusedItem != null) {
                this.lvImage.FocusedItem.BeginEdit();
            }
        }
        #endregion

    }
}
