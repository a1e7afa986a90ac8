/*
 * Plays a fixed array of images in a picture box one at a time. The Prev and Next buttons step
 * through them, and while Run is checked a 300 ms timer advances them. Each image stays for
 * DuplicateCount[index] timer ticks, and 1 is used where the count array is shorter than the image
 * array. ChangeImage is the single place that moves the wrapping index, reloads the tick count and
 * updates the picture and the 1-based number label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenveBex.Forms
{
    /// <summary>
    /// アニメーションをビュー表示するフォームです。
    /// </summary>
    public partial class AnimationViewerDialog : Form
    {
        /// <summary>
        /// 画像配列を返します。
        /// </summary>
        public Image[] Images { get; private set; }

        /// <summary>
        /// 重複描画回数の配列を返します。
        /// </summary>
        public int[] DuplicateCount { get; private set; }
        
        /// <summary>
        /// 表示する画像のインデックスを返します。
        /// </summary>
        private int _index;

        /// <summary>
        /// 重複描画回数のインデックスを返します。
        /// </summary>
        private int _count;

        /// <summary>
        /// タイマークラスオブジェクトを返します。
        /// </summary>
        private Timer _timer = new Timer();

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="images">画像配列を指定します。</param>
        /// <param name="duplicate_count">重複描画回数の配列を指定します。</param>
        public AnimationViewerDialog(Image[] images, int[] duplicate_count)
        {
            InitializeComponent();

            Images = images;
            DuplicateCount = duplicate_count;
            _index = 0;

            // タイマーイベントを登録
            _timer.Tick += new EventHandler(timer_Tick);
            // One tick is 300 ms, so an image with a count of 3 stays on screen for about 900 ms
            // while running.
            _timer.Interval = 300;

            // The label stays empty until Load shows the first image.
            lblNumber.Text = "";
        }

        // ==== イベント ====
        private void AnimationViewerDialog_Load(object sender, EventArgs e)
        {
            // コントロールの初期値
            EnabledControls(false);

            // 処理開始
            this.Cursor = Cursors.WaitCursor;
            // A move of 0 shows the image at _index without stepping and loads its tick count, so
            // the first tick after Run has a count to use up.
            ChangeImage(0);
            this.Cursor = Cursors.Default;

            // コントロールの初期値
            EnabledControls(true);
        }

        private void AnimationViewerDialog_Shown(object sender, EventArgs e)
        {

        }

        private void AnimationViewerDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped so that no Tick reaches ChangeImage while the form is closing.
            _timer.Stop();
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            ChangeImage(-1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            ChangeImage(1);
        }

        private void cbRun_CheckedChanged(object sender, EventArgs e)
        {
            if (cbRun.Checked)
            {
                _timer.Start();
            }
            else
            {
                _timer.Stop();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // _count is decremented before the test. With 3, the first two ticks leave 2 and 1,
            // and the third reaches 0 and advances. A count of 0 or below advances on the next
            // tick, just as 1 does.
            if (--_count <= 0)
            {
                ChangeImage(1);
            }
        }
        // ==== イベント ====

        /// <summary>
        /// 操作可能かどうかを指定します。
        /// </summary>
        /// <param name="enabled"></param>
        private void EnabledControls(bool enabled)
        {
            // パネル操作
            pbImage.Enabled = enabled;
            btnPrev.Enabled = enabled;
            btnNext.Enabled = enabled;
            cbRun.Enabled = enabled;
            lblNumber.Enabled = enabled;
        }

        /// <summary>
        /// 表示する画像を変える処理です。
        /// </summary>
        /// <param name="move">移動する画像の距離(before -, next +)を設定します。</param>
        private void ChangeImage(int move)
        {
            // With no images the label shows 0/0 and _index stays 0.
            if (Images.Length > 0)
            {
                // Only moves of -1, 0 and 1 are used, so a single wrap is enough. Prev at index 0
                // goes to the last image, and Next past the last image goes to 0. A manual step
                // also reloads _count, which restarts the current image's dwell.
                _index += move;
                if (_index < 0)
                {
                    _index = Images.Length - 1;
                }
                else if (_index >= Images.Length)
                {
                    _index = 0;
                }

                // 重複描画回数の設定
                _count = 1;
                if (_index < DuplicateCount.Length)
                {
                    _count = DuplicateCount[_index];
                }

                // 画像切り替え
                pbImage.Image = Images[_index];
                lblNumber.Text = string.Format("{0}/{1}", _index + 1, Images.Length);
            }
            else
            {
                lblNumber.Text = "0/0";
            }
        }
    }
}
