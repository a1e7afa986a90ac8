/*
 * Shows a borderless progress box whose bar is fed by a callback. After Load, a 500 ms timer asks
 * the callback for a total and a current value and puts them on the bar. Once the bar is full the
 * dialog waits one more tick and closes itself. On close it restores the cursor and disposes the
 * timer.
 */
using System;
using System.Windows.Forms;

namespace RenveBex.Forms
{
    /// <summary>
    /// 進捗を表示する処理を行うダイアログです。
    /// </summary>
    public partial class ProgressDialog : Form
    {
        /// <summary>
        /// This value is passed back to the callback on each poll, so one callback can tell which
        /// counter it should report.
        /// </summary>
        private ProgressCounterCode _counter_type;
        private GetProgress _get_progress;


        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="info">処理の説明を指定します。</param>
        /// <param name="counter_type">進捗バーの表示方法を指定するカウンタータイプを指定します。</param>
        /// <param name="get_progress_function">カウンター情報を戻り値として返すメソッドです。</param>
        public ProgressDialog(string info, ProgressCounterCode counter_type, GetProgress get_progress_function)
        {
            InitializeComponent();

            lblMain.Text = info;
            pbMain.Minimum = 0;
            pbMain.Maximum = 100;
            pbMain.Value = 0;
            lblStatus.Text = "";
            lblStatus.Visible = false;
            _counter_type = counter_type;
            _get_progress = get_progress_function;
        }

        /// <summary>
        /// 処理の説明テキストを返します。
        /// </summary>
        public string Info
        {
            get
            {
                return lblMain.Text;
            }
            set
            {
                lblMain.Text = value;
            }
        }

        /// <summary>
        /// 進捗バーのカウント最大値を返します。
        /// </summary>
        public int Count
        {
            get
            {
                return pbMain.Maximum;
            }
            set
            {
                pbMain.Maximum = value;
            }
        }

        /// <summary>
        /// 進捗バーのカウントの現在値を返します。
        /// </summary>
        public int Value
        {
            get
            {
                return pbMain.Value;
            }
            set
            {
                pbMain.Value = value;
            }
        }

        // ダイアログの更新タイマー
        private Timer _update_timer;

        private int _delay;

        private void ProgressDialog_Load(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            _update_timer = new Timer();
            _update_timer.Tick += new EventHandler(update_timer_Tick);
            _update_timer.Interval = 500;   // 0.5sec
            _update_timer.Start();
        }

        private void ProgressDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            _update_timer.Stop();
            _update_timer.Dispose();
        }

        private void update_timer_Tick(object sender, EventArgs e)
        {
            // Polling stops once Value reaches Maximum. The first tick that finds the bar full
            // only raises _delay from 0 to 1, and the next tick closes the dialog. A filled bar
            // therefore stays visible for two more ticks, about a second, even when the work
            // itself was very short.
            if (pbMain.Value < pbMain.Maximum)
            {
                if (_get_progress != null)
                {
                    // 外部メソッドの呼び出し
                    int count;
                    int value;
                    _get_progress(_counter_type, out count, out value);

                    // ダイアログの更新
                    Count = count;
                    Value = value;
                }
            }
            else
            {
                // プログラム上ではなくGUI上で考えられる10%以下の処理時間であるときの対策
                if (_delay > 0)
                {
                    // ダイアログを閉じる
                    Close();
                }
                _delay++;
            }
        }
    }
}
