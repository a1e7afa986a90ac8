/*
 * Main window of the editor: it builds its menus, tool strip, status bar, tabbed image views and
 * docked tool windows at load time. User actions become calls on the operation manager OM, and
 * state is read back through the command manager CM. Results come back as notices on NoticeQueue,
 * which a 30 ms timer drains through MessageProc, so tabs, the image list, menus, the property
 * grid and the status bar are updated on the UI thread. Each image is shown by one ImageView in a
 * tab page, and _tab_page_list keeps those pages by image ID even after their tab is removed, so
 * they can be shown again. Load must run InitializeField, the config read, CreateMainControls, the
 * managers and the docking contents in that order, and closing saves settings and stops CM.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Docking;
using Crownwood.Magic.Common;
using RenveBex.FileInterface;
using RenveBex.UserControls;
using RenveBex.Property;
using TabControl = Crownwood.Magic.Controls.TabControl;
using TabPage = Crownwood.Magic.Controls.TabPage;

namespace RenveBex.Forms {
    /// <summary>
    /// メインフォームクラス
    /// </summary>
    public partial class MainForm : Form {
        // ファイル拡張子
        public const string EDIT_FILE_EXT = ".apd";
        /// <summary>
        /// Import and export pick their format by comparing the chosen file's extension,
        /// lowercased, with these two constants, so they must stay lowercase; any other extension
        /// makes those commands do nothing.
        /// </summary>
        public const string CSV_FILE_EXT = ".csv";
        public const string BIN_FILE_EXT = ".bin";

        // 基本ファイル名
        private const string FILENAME_BASE_DEFAULT = "prironor";

        // 各種ファイル
        private const string DOCKING_CONFIG_FILE = "DockingConfig.xml";
        /// <summary>
        /// The designer config and DockingConfig.xml both live in _setting_data_folder;
        /// MainForm_Load reads them and MainForm_FormClosing writes them.
        /// </summary>
        private const string DESIGNER_CONFIG_FILE = "DesignerConfig.apc";
        /// <summary>
        /// File name of the external data writer program; OnToolDataWriter looks for it in the
        /// configured writer folder, or next to the executable when no folder is set.
        /// </summary>
        private const string DATA_WRITER_FILE = "PrironorDataWriter.exe";
        /// <summary>
        /// Relative to the executable folder; OnHelpHelp combines the two and shows an error box
        /// when the file is missing.
        /// </summary>
        private const string HELP_FILE = @"manual/index.html";

        // メッセージ処理間隔
        private const int MESSAGE_PROC_INTERVAL = 30;

        /// <summary>
        /// Default drawing area size in pixels, copied into DrawAreaWidth and DrawAreaHeight by the
        /// constructor.
        /// </summary>
        private const int DRAW_AREA_WIDTH_DEFAULT = 1280;
        private const int DRAW_AREA_HEIGHT_DEFAULT = 960;

        // 半透明モード設定値
        private const double TRANSLUCENT_MODE_OPACITY = 0.5;

        // 初期表示位置
        private const ViewPosition VIEW_SIDE_DEFAULT = ViewPosition.RightSide;

        // 初期レイアウト
        private const LayoutCode VIEW_PIXEL_LAYOUT_DEFAULT = LayoutCode.Circle;


        // アニメーションビューワ表示領域サイズ
        private const int ANIMATION_VIEW_WIDTH = 640;
        /// <summary>
        /// Size and margin passed to OM.CreateAnimationViewerData when the animation viewer is
        /// requested; the viewer itself opens when MessageProc handles an AnimationDataCreate
        /// notice.
        /// </summary>
        private const int ANIMATION_VIEW_HEIGHT = 640;
        private const int ANIMATION_VIEW_MAGIN = 8;


        // ダイアログ
        private SplashDialog _splash_dialog;
        /// <summary>
        /// Non-null only while a progress dialog is open modally; MessageProc checks it so a second
        /// ProgressShow does not open a nested dialog and animation data waits until the dialog has
        /// closed.
        /// </summary>
        private ProgressDialog _progress_dialog;

        // ドッキング関連
        private VisualStyle _visual_style;
        /// <summary>
        /// Created in CreateMainControls; it owns the four Content objects below, which
        /// OnViewDefaultFormLayout clears and rebuilds.
        /// </summary>
        private DockingManager _docking_manager;
        /// <summary>
        /// Tab control that fills the client area; every method here casts a page's Control to
        /// ImageView, so nothing but an ImageView may be placed in a page.
        /// </summary>
        private TabControl _image_tab;
        private Content _paint_tool_form;
        private Content _transform_tool_form;
        private Content _image_list_form;
        private Content _property_form;
        /// <summary>
        /// Every image view page by image ID, kept even after RemoveImageView or the close button
        /// takes the tab away, so ShowImageView and the ImageSequence notice can put the page back;
        /// ClearImageView and form closing empty it.
        /// </summary>
        private Dictionary<uint, TabPage> _tab_page_list;

        // メインタイマー
        private System.Windows.Forms.Timer _main_timer;

        // メイン コントロール
        private MenuStrip _main_menu;
        /// <summary>
        /// Besides being shown, the tool strip is handed to the docking manager as its outer
        /// control in CreateMainControls.
        /// </summary>
        private ToolStrip _main_tool;
        private StatusStrip _main_status;

        // ドッキング コントロール
        private PaintToolBox _paint_tool_box;
        private TransformToolBox _transform_tool_box;
        private ImageListBox _image_list_box;
        /// <summary>
        /// UpdateProperty replaces the grid's selected object with a fresh ImageProperty for the
        /// selected image, or null when no tab is selected.
        /// </summary>
        private PropertyGrid _property_box;

        // メニュー項目
        private ToolStripMenuItem _menu_file;
        private ToolStripMenuItem _menu_edit;
        private ToolStripMenuItem _menu_view;
        private ToolStripMenuItem _menu_tool;
        private ToolStripMenuItem _menu_help;
        private ToolStripMenuItem _menu_file_new;
        private ToolStripMenuItem _menu_file_open;
        private ToolStripMenuItem _menu_file_save;
        private ToolStripMenuItem _menu_file_saveas;
        private ToolStripMenuItem _menu_file_import;
        private ToolStripMenuItem _menu_file_export;
        private ToolStripMenuItem _menu_file_exit;
        private ToolStripMenuItem _menu_edit_undo;
        private ToolStripMenuItem _menu_edit_redo;
        private ToolStripMenuItem _menu_edit_copy;
        private ToolStripMenuItem _menu_edit_paste;
        private ToolStripMenuItem _menu_edit_delete;
        /// <summary>
        /// These four checks mirror the docking contents' Visible flags and are reset by UpdateMenu
        /// whenever a content is shown or hidden.
        /// </summary>
        private ToolStripMenuItem _menu_view_paint_tools;
        private ToolStripMenuItem _menu_view_transform_tools;
        private ToolStripMenuItem _menu_view_image_list;
        private ToolStripMenuItem _menu_view_property;
        private ToolStripMenuItem _menu_view_default_form_layout;
        /// <summary>
        /// Side and layout entries act like radio items: UpdateMenu checks the one matching the
        /// selected image and clears both when no tab is selected.
        /// </summary>
        private ToolStripMenuItem _menu_view_right_side;
        private ToolStripMenuItem _menu_view_left_side;
        private ToolStripMenuItem _menu_view_circle_layout;
        private ToolStripMenuItem _menu_view_rectangle_layout;
        private ToolStripMenuItem _menu_view_zoom_in;
        private ToolStripMenuItem _menu_view_zoom_out;
        private ToolStripMenuItem _menu_view_fit_size;
        private ToolStripMenuItem _menu_view_translucent;
        private ToolStripMenuItem _menu_tool_data_writer;
        private ToolStripMenuItem _menu_tool_animation_viewer;
        private ToolStripMenuItem _menu_tool_pov_setting;
        private ToolStripMenuItem _menu_tool_option;
        private ToolStripMenuItem _menu_help_help;
        private ToolStripMenuItem _menu_help_about;

        // ツール項目
        private ToolStripButton _tool_file_new;
        private ToolStripButton _tool_file_open;
        private ToolStripButton _tool_file_save;
        private ToolStripButton _tool_edit_undo;
        private ToolStripButton _tool_edit_redo;
        /// <summary>
        /// Tool buttons share click handlers with the matching menu items, so both routes issue the
        /// same requests to OM.
        /// </summary>
        private ToolStripButton _tool_view_right_side;
        private ToolStripButton _tool_view_left_side;
        private ToolStripButton _tool_view_circle_layout;
        private ToolStripButton _tool_view_rectangle_layout;
        private ToolStripButton _tool_view_zoom_in;
        private ToolStripButton _tool_view_zoom_out;
        private ToolStripButton _tool_view_fit_size;
        private ToolStripButton _tool_view_translucent;
        private ToolStripButton _tool_tool_data_writer;

        // ステータス項目
        private ToolStripStatusLabel _status_message;
        /// <summary>
        /// Fixed-width labels; only _status_message springs to take the remaining width of the
        /// status strip.
        /// </summary>
        private ToolStripStatusLabel _status_view_side;
        private ToolStripStatusLabel _status_scale;
        private ToolStripStatusLabel _status_coordinate;

        // 表示更新フラグ
        private bool _update_view;

        // 半透明モード
        private bool _translucent_mode;


        /// <summary>
        /// メッセージキュー
        /// </summary>
        internal MessageManager<Notice.NoticeMessage> NoticeQueue { get; private set; }

        /// <summary>
        /// オリジナルカーソル
        /// </summary>
        internal OriginalCursors OC { get; private set; }

        /// <summary>
        /// 操作マネージャ
        /// </summary>
        internal Operation.OperationManager OM { get; private set; }

        /// <summary>
        /// コマンドマネージャ
        /// </summary>
        internal Command.CommandManager CM { get; private set; }

        /// <summary>
        /// 描画領域サイズ(幅)
        /// </summary>
        internal int DrawAreaWidth { get; private set; }

        /// <summary>
        /// 描画領域サイズ(高さ)
        /// </summary>
        internal int DrawAreaHeight { get; private set; }

        /// <summary>
        /// display dpi X
        /// </summary>
        internal float DpiX { get; private set; }

        /// <summary>
        /// display dpi Y
        /// </summary>
        internal float DpiY { get; private set; }


        /// <summary>
        /// 会社名
        /// </summary>
        private string _company_name = "";
        /// <summary>
        /// アプリケーション名
        /// </summary>
        private string _application_name = "";
        /// <summary>
        /// ソフトウェアバージョン
        /// </summary>
        private string _software_version = "";
        /// <summary>
        /// 著作権情報
        /// </summary>
        private string _copyrigth = "";


        /// <summary>
        /// 編集中ファイル名
        /// </summary>
        private string _edit_filename = "";

        /// <summary>
        /// データライタのファイル名
        /// </summary>
        private string _data_writer_filename = DATA_WRITER_FILE;

        /// <summary>
        /// 実行ファイルのあるフォルダ
        /// </summary>
        private string _execute_folder = "";

        /// <summary>
        /// データライタのフォルダ
        /// </summary>
        private string _data_writer_folder = "";

        /// <summary>
        /// 設定データのフォルダ
        /// </summary>
        private string _setting_data_folder = "";

        /// <summary>
        /// ドキュメントフォルダ
        /// </summary>
        private string _document_folder = "";


        #region // ファイルダイアログ テキスト
        /// <summary>
        /// Resource texts are read into instance fields when the form is constructed and used as
        /// filters and titles of the file dialogs.
        /// </summary>
        private string FILE_FILTER_DATA = Resource.FILE_FILTER_DATA;
        private string FILE_FILTER_OTHER = Resource.FILE_FILTER_OTHER;
        private string TITLE_IMPORT = Resource.TITLE_IMPORT;
        private string TITLE_EXPORT = Resource.TITLE_EXPORT;
        #endregion


        #region // メッセージダイアログ テキスト
        /// <summary>
        /// Header line of the result box, chosen in ShowResultMessage by request kind and outcome;
        /// any result other than Error takes the NORMAL text.
        /// </summary>
        private string MESSAGE_FILE_LOAD_NORMAL = Resource.MESSAGE_FILE_LOAD_NORMAL;
        private string MESSAGE_FILE_LOAD_ERROR = Resource.MESSAGE_FILE_LOAD_ERROR;
        private string MESSAGE_FILE_SAVE_NORMAL = Resource.MESSAGE_FILE_SAVE_NORMAL;
        private string MESSAGE_FILE_SAVE_ERROR = Resource.MESSAGE_FILE_SAVE_ERROR;
        private string MESSAGE_FILE_IMPORT_NORMAL = Resource.MESSAGE_FILE_IMPORT_NORMAL;
        private string MESSAGE_FILE_IMPORT_ERROR = Resource.MESSAGE_FILE_IMPORT_ERROR;
        private string MESSAGE_FILE_EXPORT_NORMAL = Resource.MESSAGE_FILE_EXPORT_NORMAL;
        private string MESSAGE_FILE_EXPORT_ERROR = Resource.MESSAGE_FILE_EXPORT_ERROR;
        #endregion


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainForm() {
            // 設計リソースからコントロール情報を読み込む。
            InitializeComponent();

            // イベントハンドラを取り付ける。
            this.Load += new EventHandler(MainForm_Load);
            // Closing is handled in two steps: FormClosing may cancel when the user declines the
            // save prompt, and FormClosed releases the command manager afterwards.
            this.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            // With KeyPreview set below, the form sees key events before its child controls, and
            // these handlers forward them to the selected image view when its drawing area has the
            // focus.
            this.KeyDown += new KeyEventHandler(MainForm_KeyDown);
            this.KeyUp += new KeyEventHandler(MainForm_KeyUp);

            // キー押下イベント通知を有効に設定する。
            this.KeyPreview = true;

            // 描画更新のダブルバッファリングを有効に設定する。
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // DoubleBuffer together with AllPaintingInWmPaint makes the form paint through an
            // off-screen buffer during WM_PAINT only, which avoids flicker.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // その他の変数を初期化する。
            this.DrawAreaWidth = DRAW_AREA_WIDTH_DEFAULT;
            this.DrawAreaHeight = DRAW_AREA_HEIGHT_DEFAULT;
            // The DPI values stay zero until MainForm_Load reads them from a Graphics object of
            // the form.
            this.DpiX = 0.0f;
            this.DpiY = 0.0f;
        }


        /// <summary>
        /// メッセージ受信処理
        /// </summary>
        internal void MessageProc() {
            // Takes at most one notice per call, null meaning the queue was empty; main_timer_Tick
            // calls this repeatedly within its time slice, so each notice is handled on the UI
            // thread.
            Notice.NoticeMessage notice = NoticeQueue.GetMessage();
            if (notice != null) {
                switch (notice.Notice) {
                    case NoticeCode.Result:
                        ShowResultMessage((Notice.NMResult)notice);
                        break;

                    case NoticeCode.ProgressShow:
                        // The timer keeps ticking inside the modal loop of an open progress
                        // dialog, so this guard stops a second ProgressShow from nesting another
                        // dialog; such a notice is dropped.
                        if (_progress_dialog == null) {
                            Notice.NMProgressShow nm_progress = (Notice.NMProgressShow)notice;
                            // The dialog polls GetRequestProgress through the GetProgress
                            // delegate, reading either CM's own counters or its request queue's,
                            // as chosen by CounterType.
                            _progress_dialog = new ProgressDialog(nm_progress.Info, nm_progress.CounterType,
                                new GetProgress(GetRequestProgress));
                            // Blocks until the dialog closes; timer ticks dispatched by the modal
                            // loop still run MessageProc meanwhile, which is why the guards on
                            // _progress_dialog exist.
                            _progress_dialog.ShowDialog(this);
                            // Disposed and cleared right away so the next ProgressShow can open a
                            // new dialog.
                            _progress_dialog.Dispose();
                            _progress_dialog = null;
                        }
                        break;

                    // Status notices for images other than the one in the selected tab are
                    // ignored, so the status bar, menus and property grid describe the visible
                    // view.
                    case NoticeCode.ViewStatus: {
                            TabPage paint_page = this._image_tab.SelectedTab;
                            if (paint_page != null) {
                                ImageView iv = (ImageView)paint_page.Control;
                                Notice.NMViewStatus nm_status = (Notice.NMViewStatus)notice;
                                if (nm_status.ImageID == iv.ImageID)
                                {
                                    UpdateStatus_ViewSide(nm_status.Position);
                                    UpdateStatus_Scale(nm_status.ScaleFactor);
                                    UpdateMenu();
                                    UpdateProperty();
                                }
                            }
                        }
                        break;

                    case NoticeCode.ViewUpdate:
                        // Only sets the flag; main_timer_Tick refreshes the active view once after
                        // draining, so several update notices in one tick cost one repaint.
                        _update_view = true;
                        break;

                    case NoticeCode.ImageAdd: {
                            Notice.NMImageAdd nm_add = (Notice.NMImageAdd)notice;
                            // AddImageView creates a tab, list item and dictionary entry per image
                            // and queues an ImageShow notice for the first one.
                            AddImageView(nm_add.ImageInfo);
                        }
                        break;

                    case NoticeCode.ImageRemove: {
                            Notice.NMImageRemove nm_remove = (Notice.NMImageRemove)notice;
                            // The tab and list item go away, but the page stays in _tab_page_list
                            // for a later ImageSequence or ImageShow.
                            RemoveImageView(nm_remove.ImageID);
                            UpdateMenu();
                            UpdateProperty();
                        }
                        break;

                    case NoticeCode.ImageRename: {
                            Notice.NMImageRename nm_rename = (Notice.NMImageRename)notice;
                            // RenameImageView looks the page up in _tab_page_list, so the ID must
                            // have been added through AddImageView before.
                            RenameImageView(nm_rename.ImageID, nm_rename.ImageName);
                            UpdateMenu();
                            UpdateProperty();
                        }
                        break;

                    case NoticeCode.ImageDuplicateCount:
                        // Only the property grid and menus are refreshed; tabs and list items are
                        // untouched.
                        UpdateProperty();
                        UpdateMenu();
                        break;

                    case NoticeCode.ImageSequence: {
                            Notice.NMImageSequence nm_sequence = (Notice.NMImageSequence)notice;
                            // Undo and redo can bring back images whose item and tab were
                            // removed, and restore names; their pages are kept in _tab_page_list.
                            foreach (uint id in nm_sequence.Sequnece) {
                                // An ID missing from the list gets an empty-named item and its
                                // stored page back; the rename just after fills in the name from
                                // CM.
                                if (_image_list_box.ImageExist(id) == false) {
                                    _image_list_box.AddItem(id, "");
                                    _image_tab.TabPages.Add(_tab_page_list[id]);
                                }
                                RenameImageView(id, this.CM.GetImageName(id));
                            }
                            // List items are reordered only after every ID in the sequence is
                            // present, then UpdateTabPages drops tabs whose image is no longer
                            // listed.
                            _image_list_box.ChangeItemSequence(nm_sequence.Sequnece);
                            UpdateTabPages();
                            UpdateProperty();
                            UpdateMenu();
                        }
                        break;

                    case NoticeCode.ImageShow: {
                            Notice.NMImageShow nm_show = (Notice.NMImageShow)notice;
                            ShowImageView(nm_show.ImageID);
                        }
                        break;

                    case NoticeCode.AnimationDataCreate: {
                            Notice.NMAnimationData nm_data = (Notice.NMAnimationData)notice;
                            // Animation data arriving while a progress dialog is open is posted
                            // back to the queue and picked up again on later passes, so the viewer
                            // opens only after the progress dialog has closed.
                            if (_progress_dialog != null)
                            {
                                NoticeQueue.Post(nm_data);
                            }
                            else
                            {
                                // ShowAnimationViewer disposes the images once the viewer closes.
                                ShowAnimationViewer(nm_data.Images, nm_data.DuplicateCount);
                            }

                        }
                        break;

                    case NoticeCode.EditCopyPixel: {
                            // The clipboard format name is the full type name of PaintPixels, the
                            // same key OnEditPaste looks for.
                            Notice.NMEditCopyPixels nm_copy_pixels = (Notice.NMEditCopyPixels)notice;
                            // クリップボードにセットする
                            Clipboard.SetData(typeof(DataModel.PaintPixels).ToString(), nm_copy_pixels.Pixels);
                        }
                        break;
                }
                // A handled notice only yields the time slice, while an empty queue sleeps 10 ms,
                // so an empty queue soon passes the 10 ms mark in main_timer_Tick and ends its
                // loop.
                Thread.Sleep(0);
            }
            else {
                Thread.Sleep(10);
            }
        }


        /// <summary>
        /// ビュー更新
        /// </summary>
        internal void UpdateView() {
            // Only the selected view is refreshed; hidden tabs are not repainted here.
            ImageView iv = GetActiveImageView();
            if (iv != null) {
                iv.Refresh();
            }
        }


        /// <summary>
        /// タブページ更新
        /// </summary>
        internal void UpdateTabPages() {
            // The image list box is created in MainForm_Load, so before then the method does
            // nothing.
            if (_image_list_box != null) {
                // 削除ページを検索
                List<TabPage> list_page = new List<TabPage>();
                // Pages to drop are collected first and removed in a second loop, because changing
                // TabPages inside the foreach over it would disturb the enumeration.
                foreach (TabPage tab_page in _image_tab.TabPages) {
                    ImageView iv = (ImageView)tab_page.Control;
                    if (_image_list_box.ImageExist(iv.ImageID) == false) {
                        list_page.Add(tab_page);
                    }
                }

                // タブページを削除
                foreach (TabPage tab_page in list_page) {
                    // Only the tab is removed; the page stays in _tab_page_list.
                    _image_tab.TabPages.Remove(tab_page);
                }
            }
        }



        /// <summary>
        /// メニュー更新
        /// </summary>
        internal void UpdateMenu() {
            // 選択中のビュー情報を取得する。
            ViewPosition position = ViewPosition.None;
            // With no tab selected both values stay None, so every side and layout item ends up
            // unchecked.
            LayoutCode layout = LayoutCode.None;
            TabPage paint_page = this._image_tab.SelectedTab;
            if (paint_page != null) {
                ImageView iv = (ImageView)paint_page.Control;
                position = this.CM.GetViewPosition(iv.ImageID);
                layout = this.CM.GetLayout(iv.ImageID);
            }

            // メニュー項目を設定する。
            if (this._main_menu != null) {
                // Undo and redo state is read from CM on every call, which is why the notice
                // handlers in MessageProc call this after each change; the null checks skip a
                // block whose strip is not created yet.
                this._menu_edit_undo.Enabled = this.CM.CanUndo();
                this._menu_edit_redo.Enabled = this.CM.CanRedo();
                // Tool window checks follow the docking contents' Visible flags, kept in step by
                // the ContentShown and ContentHidden handlers.
                this._menu_view_paint_tools.Checked = this._paint_tool_form.Visible;
                this._menu_view_transform_tools.Checked = this._transform_tool_form.Visible;
                this._menu_view_image_list.Checked = this._image_list_form.Visible;
                this._menu_view_property.Checked = this._property_form.Visible;
                this._menu_view_right_side.Checked = (position == ViewPosition.RightSide);
                this._menu_view_left_side.Checked = (position == ViewPosition.LeftSide);
                this._menu_view_circle_layout.Checked = (layout == LayoutCode.Circle);
                this._menu_view_rectangle_layout.Checked = (layout == LayoutCode.Rectangle);
                this._menu_view_translucent.Checked = this._translucent_mode;
            }

            // ツール項目を設定する。
            if (this._main_tool != null) {
                this._tool_edit_undo.Enabled = this.CM.CanUndo();
                this._tool_edit_redo.Enabled = this.CM.CanRedo();
                this._tool_view_right_side.Checked = (position == ViewPosition.RightSide);
                this._tool_view_left_side.Checked = (position == ViewPosition.LeftSide);
                this._tool_view_circle_layout.Checked = (layout == LayoutCode.Circle);
                this._tool_view_rectangle_layout.Checked = (layout == LayoutCode.Rectangle);
                this._tool_view_translucent.Checked = this._translucent_mode;
            }
        }


        /// <summary>
        /// プロパティ更新
        /// </summary>
        internal void UpdateProperty() {
            // A new ImageProperty is built for the selected image on every call, and Update fills
            // it before it is handed to the grid.
            TabPage page = this._image_tab.SelectedTab;
            if (page != null) {
                ImageView iv = (ImageView)page.Control;
                ImageProperty property = new ImageProperty(this.OM, this.CM, iv.ImageID);
                property.Update();
                this._property_box.SelectedObject = property;
            }
            else {
                this._property_box.SelectedObject = null;
            }
        }


        /// <summary>
        /// ステータスバー更新(メッセージ)
        /// </summary>
        internal void UpdateStatus_Message(string message) {
            this._status_message.Text = message;
        }

        /// <summary>
        /// ステータスバー更新(表示方向)
        /// </summary>
        internal void UpdateStatus_ViewSide(ViewPosition position) {
            // Positions other than RightSide and LeftSide, None included, blank the label.
            switch (position) {
                case ViewPosition.RightSide:
                    this._status_view_side.Text = "Right side";
                    break;
                case ViewPosition.LeftSide:
                    this._status_view_side.Text = "Left side";
                    break;
                default:
                    this._status_view_side.Text = "";
                    break;

            }
        }

        /// <summary>
        /// ステータスバー更新(倍率)
        /// </summary>
        internal void UpdateStatus_Scale(double scale) {
            // Scale is a factor shown as a percentage with one decimal: 1.5 gives 150.0% and 0.25
            // gives 25.0%.
            this._status_scale.Text = string.Format("{0:f01}%", scale * 100.0);
        }

        /// <summary>
        /// ステータスバー更新(座標)
        /// </summary>
        internal void UpdateStatus_Coordinate(double x, double y) {
            // Three decimals per axis, for example (x,y)=(12.500,3.000) for 12.5 and 3.
            this._status_coordinate.Text = string.Format("(x,y)=({0:f03},{1:f03})", x, y);
        }

        /// <summary>
        /// ステータスバー更新
        /// </summary>
        internal void UpdateStatus_Coordinate() {
            // Used when the pointer leaves a view and at startup, when no coordinate applies.
            this._status_coordinate.Text = "(x,y)=n/a";
        }


        /// <summary>
        /// 編集中のビュー情報を取得します。
        /// </summary>
        internal ImageView GetActiveImageView() {
            // Returns null when there are no tabs or none is selected; callers check before use.
            ImageView iv = null;
            if (this._image_tab.TabPages.Count > 0 && this._image_tab.SelectedTab != null) {
                iv = (ImageView)this._image_tab.SelectedTab.Control;
            }
            return iv;
        }


        /// <summary>
        /// 初期化処理
        /// </summary>
        private void InitializeField() {
            // 実行イメージファイルのアセンブリ情報を取得する。
            Type mf_type = typeof(MainForm);
            // Assembly attributes of the executable supply the names shown in the title bar and
            // the splash and about dialogs, and the settings folder name.
            Assembly assembly = mf_type.Assembly;

            // アプリケーション名: AssemblyTitleAttribute及びAssemblyName
            if (Attribute.IsDefined(assembly, typeof(AssemblyTitleAttribute))) {
                // AssemblyTitleAttribute
                AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(
                    assembly, typeof(AssemblyTitleAttribute));
                if (title != null) {
                    // A defined title attribute wins; the assembly name is used only when no title
                    // attribute exists.
                    this._application_name = title.Title;
                }
            }
            else {
                // AssemblyName
                this._application_name = assembly.GetName().Name;
            }

            // 会社名: AssemblyCompanyAttribute
            if (Attribute.IsDefined(assembly, typeof(AssemblyCompanyAttribute))) {
                AssemblyCompanyAttribute company = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(
                    assembly, typeof(AssemblyCompanyAttribute));
                if (company != null) {
                    this._company_name = company.Company;
                }
            }
            else {
                this._software_version = assembly.GetName().Version.ToString();
            }

            // バージョン: AssemblyVersionAttribute及びAssemblyName
            if (Attribute.IsDefined(assembly, typeof(AssemblyVersionAttribute))) {
                AssemblyVersionAttribute version = (AssemblyVersionAttribute)Attribute.GetCustomAttribute(
                    assembly, typeof(AssemblyVersionAttribute));
                if (version != null) {
                    // The version text comes from the attribute when defined, otherwise from the
                    // version in the assembly name.
                    this._software_version = version.Version;
                }
            }
            else {
                this._software_version = assembly.GetName().Version.ToString();
            }

            // 著作権情報: AssemblyCopyrightAttribute
            if (Attribute.IsDefined(assembly, typeof(AssemblyCopyrightAttribute))) {
                AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(
                    assembly, typeof(AssemblyCopyrightAttribute));
                if (copyright != null) {
                    this._copyrigth = copyright.Copyright;
                }
            }

            // 実行ファイルのあるフォルダ情報を取得する。
            string[] commande_line = Environment.GetCommandLineArgs();
            // The first command-line argument is the program path, so its directory is the folder
            // holding the executable, used for the data writer and help file.
            this._execute_folder = Path.GetDirectoryName(commande_line[0]);

            // 設定データのフォルダを取得する
            string app_data = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Settings live in a folder named after the application under the user's application
            // data folder; MainForm_FormClosing creates it if missing.
            this._setting_data_folder = Path.Combine(app_data, this._application_name);

            // ドキュメントフォルダを取得する
            this._document_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }


        /// <summary>
        /// タイトルバー情報を設定します。
        /// </summary>
        private void SetFromTitle() {
            // Built from scratch each time: an edited file "foo.apd" gives "foo - " followed by
            // the application name, while a new document shows the application name alone.
            this.Text = "";
            if (this._edit_filename.Length > 0) {
                this.Text += Path.GetFileNameWithoutExtension(this._edit_filename) + " - ";
            }
            this.Text += this._application_name;
        }


        /// <summary>
        /// 結果報告ダイアログを表示します。
        /// </summary>
        private void ShowResultMessage(Notice.NMResult notice) {
            // Nothing is shown when the notice carries no descriptions, even for an error result.
            if (notice.Descriptions.Count > 0) {
                MessageBoxIcon icon;
                // Warning maps to the exclamation icon, Error to the hand icon and every other
                // result to the asterisk.
                if (notice.Result == ResultCode.Warning) {
                    icon = MessageBoxIcon.Exclamation;
                }
                else if (notice.Result == ResultCode.Error) {
                    icon = MessageBoxIcon.Hand;
                }
                else {
                    icon = MessageBoxIcon.Asterisk;
                }

                StringBuilder message = new StringBuilder();
                // Requests other than load, save, import and export add no header, so the box then
                // starts with the empty lines and descriptions.
                switch (notice.Request) {
                    case RequestCode.FileLoad:
                        message.Append((notice.Result == ResultCode.Error) ?
                            MESSAGE_FILE_LOAD_ERROR : MESSAGE_FILE_LOAD_NORMAL);
                        break;
                    case RequestCode.FileSave:
                        message.Append((notice.Result == ResultCode.Error) ?
                            MESSAGE_FILE_SAVE_ERROR : MESSAGE_FILE_SAVE_NORMAL);
                        break;
                    case RequestCode.FileImportBin:
                    case RequestCode.FileImportCsv:
                        message.Append((notice.Result == ResultCode.Error) ?
                            MESSAGE_FILE_IMPORT_ERROR : MESSAGE_FILE_IMPORT_NORMAL);
                        break;
                    case RequestCode.FileExportBin:
                    case RequestCode.FileExportCsv:
                        message.Append((notice.Result == ResultCode.Error) ?
                            MESSAGE_FILE_EXPORT_ERROR : MESSAGE_FILE_EXPORT_NORMAL);
                        break;
                }
                // Header, then an empty line, then one description per line; for header H and
                // descriptions pushed A then B the text reads H, blank, B, A, since Pop takes the
                // latest first and empties the notice's collection.
                message.Append(Environment.NewLine);
                while (notice.Descriptions.Count > 0) {
                    message.Append(Environment.NewLine);
                    message.Append(notice.Descriptions.Pop());
                }

                MessageBox.Show(message.ToString(), this._application_name, MessageBoxButtons.OK, icon);
            }
        }


        /// <summary>
        /// 保存確認メッセージを表示します。
        /// </summary>
        private bool ShowSaveMessage() {
            // Returns true when the caller may go on (nothing changed, Yes with a completed save,
            // or No) and false only for Cancel, which closing the box also gives.
            bool result = true;
            if (this.CM.IsUpdated() == true) {
                do {
                    DialogResult ret = MessageBox.Show(Resource.MESSAGE_SAVE_CHANGES,
                        this._application_name, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    if (ret == DialogResult.Yes) {
                        // If the save does not go through, as when the Save As dialog is
                        // cancelled, the loop asks again instead of dropping the changes.
                        if (DataSave()) {
                            break;
                        }
                    }
                    else if (ret == DialogResult.No) {
                        break;
                    }
                    else {
                        result = false;
                        break;
                    }
                } while (true);
            }
            return result;
        }


        /// <summary>
        /// アニメーションビューワ表示
        /// </summary>
        private void ShowAnimationViewer(Image[] images, int[] duplicate_count) {
            // An empty image array opens no viewer.
            if (images.Length > 0) {
                // 画像データの表示
                AnimationViewerDialog dialog = new AnimationViewerDialog(images, duplicate_count);
                dialog.ShowDialog(this);
                dialog.Dispose();

                // 画像データを破棄
                foreach (Image image in images) {
                    // The images are disposed after the modal viewer has closed, so the viewer
                    // must not hold on to them beyond its own lifetime.
                    image.Dispose();
                }
            }
        }


        /// <summary>
        /// デフォルトのドッキングレイアウトで初期化します。
        /// </summary>
        private void DefaultDockingLayout() {
            // Paint and transform tools share one zone on the left and the image list and property
            // grid one on the right, each second content added to its partner's zone at index 1.
            WindowContent left_content = this._docking_manager.AddContentWithState(this._paint_tool_form, State.DockLeft);
            this._docking_manager.AddContentToZone(this._transform_tool_form, left_content.ParentZone, 1);
            WindowContent right_content = this._docking_manager.AddContentWithState(this._image_list_form, State.DockRight);
            this._docking_manager.AddContentToZone(this._property_form, right_content.ParentZone, 1);
        }


        /// <summary>
        /// 処理中のリクエスト数と要求数を取得します。
        /// </summary>
        private void GetRequestProgress(ProgressCounterCode counter_type, out int count, out int value) {
            // Private reads CM's own progress counters; any other counter type reads those of CM's
            // request queue.
            if (counter_type == ProgressCounterCode.Private) {
                count = this.CM.ProgressCount;
                value = this.CM.ProgressValue;
            }
            else {
                count = this.CM.RequestQueue.ProgressCount;
                value = this.CM.RequestQueue.ProgressValue;
            }
        }


        #region // ファイル要求処理
        /// <summary>
        /// データファイルを読み込みます。
        /// </summary>
        private bool DataLoad() {
            // Returns true when a file was chosen and the open was issued; a cancelled dialog
            // leaves the current views and file name untouched.
            bool result = false;
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.FileName = this._edit_filename;
                dialog.InitialDirectory = _document_folder;
                dialog.Filter = this.FILE_FILTER_DATA;
                // RestoreDirectory resets the process's current directory after the dialog; the
                // chosen folder is kept in _document_folder instead.
                dialog.RestoreDirectory = true;
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                // Views are cleared before OM.FileOpen, which also empties _tab_page_list, so
                // later AddImageView calls for reused image IDs do not meet duplicate keys.
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    // 表示を消去する。
                    ClearImageView();

                    // ファイルを読み込む。
                    this.OM.FileOpen(dialog.FileName);

                    // カレントの描画色を再設定する。
                    this._paint_tool_box.SelectWorkColor();

                    // フォルダとファイル名を更新する。
                    _document_folder = Path.GetDirectoryName(dialog.FileName);
                    // Folder and name are stored apart; DataSave joins them again, and the title
                    // shows the name without its extension.
                    _edit_filename = Path.GetFileName(dialog.FileName);

                    // タイトルバーを設定する。
                    SetFromTitle();

                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// データファイルを保存します。
        /// </summary>
        private bool DataSave() {
            bool result = false;
            // A document that already has a name is written to its folder without asking;
            // otherwise the user picks a name through DataSaveAs.
            if (this._edit_filename.Length > 0) {
                string path = Path.Combine(this._document_folder, this._edit_filename);
                DataSaveToFile(path);
                // True here only means the save request was issued to OM.
                result = true;
            }
            else {
                result = DataSaveAs();
            }
            return result;
        }


        /// <summary>
        /// データファイルを名前を付けて保存します。
        /// </summary>
        private bool DataSaveAs() {
            bool result = false;
            string base_name = this._edit_filename;
            if (base_name.Length <= 0) {
                // A document that was never saved is offered as "prironor.apd".
                base_name = FILENAME_BASE_DEFAULT + EDIT_FILE_EXT;
            }
            using (SaveFileDialog dialog = new SaveFileDialog()) {
                dialog.FileName = base_name;
                dialog.InitialDirectory = this._document_folder;
                dialog.Filter = FILE_FILTER_DATA;
                dialog.RestoreDirectory = true;
                // OverwritePrompt makes the dialog ask before replacing an existing file.
                dialog.OverwritePrompt = true;
                dialog.CheckPathExists = true;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    // ファイルに保存する。
                    DataSaveToFile(dialog.FileName);

                    // フォルダとファイル名を更新する。
                    _document_folder = Path.GetDirectoryName(dialog.FileName);
                    _edit_filename = Path.GetFileName(dialog.FileName);

                    // タイトルバーを設定する。
                    SetFromTitle();

                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// ファイルに保存します。
        /// </summary>
        private void DataSaveToFile(string filename) {
            // uint.MaxValue is passed when no tab is selected; otherwise the selected view's image
            // ID goes along with the file name.
            uint image_id = uint.MaxValue;
            if (this._image_tab.TabPages.Count > 0 && this._image_tab.SelectedTab != null) {
                image_id = ((ImageView)this._image_tab.SelectedTab.Control).ImageID;
            }
            this.OM.FileSave(filename, image_id);
        }


        /// <summary>
        /// コンフィグ設定をファイルから読み込みます。
        /// </summary>
        private bool ConfigLoadFromFile(string filename) {
            bool result = false;
            List<string> err_message = new List<string>();
            // Any exception, including the ApplicationException raised for a missing header, is
            // caught below, so a broken config does not stop the form from loading; entries read
            // before the failure stay applied.
            try {
                ConfigFile cf = new ConfigFile();
                // Only a file that loads is applied, and one without a header block counts as
                // corrupted.
                if (cf.Load(filename) == true) {
                    if (cf.Header == null) {
                        throw new ApplicationException(Resource.MESSAGE_FILE_CORRUPTED);
                    }

                    // General設定
                    if (cf.General != null) {
                        // Items are matched by their Extension value; unknown values are skipped.
                        foreach (FIItem item in cf.General.Items) {
                            switch (item.Extension) {
                                case "doc": {
                                        string document_folder = item.GetValueToString();
                                        // Saved folders are only taken over if they still exist,
                                        // so a deleted folder falls back to the defaults set in
                                        // InitializeField and the field initializers.
                                        if (Directory.Exists(document_folder)) {
                                            this._document_folder = document_folder;
                                        }
                                    }
                                    break;
                                case "wrt": {
                                        string data_writer_folder = item.GetValueToString();
                                        if (Directory.Exists(data_writer_folder)) {
                                            this._data_writer_folder = data_writer_folder;
                                        }
                                    }
                                    break;
                            }
                        }
                    }

                    // MainForm設定
                    if (cf.MainForm != null) {
                        foreach (FIItem item in cf.MainForm.Items) {
                            switch (item.Extension) {
                                case "lef":
                                    // Bounds are applied to the still hidden form before its
                                    // controls are built; they are present only when the window
                                    // was saved in Normal state.
                                    this.Left = item.GetValueToInt();
                                    break;
                                case "top":
                                    this.Top = item.GetValueToInt();
                                    break;
                                case "wid":
                                    this.Width = item.GetValueToInt();
                                    break;
                                case "hei":
                                    this.Height = item.GetValueToInt();
                                    break;
                                case "wst":
                                    // Compared with the enum's name, so "Maximized" restores a
                                    // maximized window and any other text, "Minimized" included,
                                    // gives Normal.
                                    if (item.GetValueToString() == FormWindowState.Maximized.ToString()) {
                                        this.WindowState = FormWindowState.Maximized;
                                    }
                                    else {
                                        this.WindowState = FormWindowState.Normal;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                err_message.Add(ex.Message);
            }
            return result;
        }


        /// <summary>
        /// コンフィグ設定をファイルに保存します。
        /// </summary>
        private bool ConfigSaveToFile(string filename) {
            bool result = false;
            List<string> err_message = new List<string>();
            try {
                ConfigFile cf = new ConfigFile();
                // ヘッダブロック
                cf.Header = new FIBlock("APC");
                // The header block is what ConfigLoadFromFile checks for; without it a file is
                // treated as corrupted.
                cf.Header.Items.Add(new FIItem("ver", "1.00"));

                // General設定
                cf.General = new FIBlock("GEN");
                cf.General.Items.Add(new FIItem("doc", this._document_folder));
                cf.General.Items.Add(new FIItem("wrt", this._data_writer_folder));

                // MainForm設定
                cf.MainForm = new FIBlock("MFS");
                // The window state is written every time, the bounds only for Normal: a maximized
                // window stores just "wst", so the next start maximizes the form over the size
                // from InitializeComponent.
                cf.MainForm.Items.Add(new FIItem("wst", this.WindowState.ToString()));
                switch (this.WindowState) {
                    case FormWindowState.Normal:
                        cf.MainForm.Items.Add(new FIItem("lef", this.Left));
                        cf.MainForm.Items.Add(new FIItem("top", this.Top));
                        cf.MainForm.Items.Add(new FIItem("wid", this.Width));
                        cf.MainForm.Items.Add(new FIItem("hei", this.Height));
                        break;
                }

                // The method returns true only when cf.Save reports success.
                if (cf.Save(filename) == true) {
                    result = true;
                }
                else {
                    err_message.Add(cf.Description);
                }
            }
            catch (Exception ex) {
                err_message.Add(ex.Message);
            }
            return result;
        }
        #endregion


        #region // １．メインコントロール作成
        /// <summary>
        /// メインコントロールを作成
        /// </summary>
        private void CreateMainControls() {
            // パネルを作成する。
            this.SuspendLayout();

            // メインタブコントロールを作成する。
            this._image_tab = new TabControl();
            this._image_tab.Appearance = TabControl.VisualAppearance.MultiDocument;
            this._image_tab.Dock = DockStyle.Fill;
            this._image_tab.Style = this._visual_style;
            this._image_tab.IDEPixelArea = true;
            this._image_tab.IDEPixelBorder = true;
            // Closing a tab and changing the selection are handled by image_tab_ClosePressed and
            // image_tab_SelectionChanged.
            this._image_tab.ClosePressed += new EventHandler(this.image_tab_ClosePressed);
            this._image_tab.SelectionChanged += new EventHandler(this.image_tab_SelectionChanged);
            // The Fill tab control is added before the strips: WinForms docks controls in reverse
            // collection order, so the status strip takes the bottom, the menu the top, the tool
            // strip sits below the menu and the tabs get the rest.
            this.Controls.Add(this._image_tab);

            // ツールストリップを作成する。
            this._main_tool = CreateTools();
            this._main_tool.Dock = DockStyle.Top;
            this.Controls.Add(this._main_tool);

            // メニューストリップを作成する。
            this._main_menu = CreateMenus();
            this._main_menu.Dock = DockStyle.Top;
            this.MainMenuStrip = this._main_menu;
            this.Controls.Add(this._main_menu);

            // ステータスストリップを作成する。
            this._main_status = CreateStatus();
            this._main_status.Dock = DockStyle.Bottom;
            this.Controls.Add(this._main_status);

            // ドッキングマネージャを設定する。
            this._docking_manager = new DockingManager(this, this._visual_style);
            this._docking_manager.InnerControl = this._image_tab;
            this._docking_manager.OuterControl = this._main_tool;
            this._docking_manager.TabControlFont = this.Font;
            // Showing or hiding any tool window re-runs UpdateMenu so the View menu checks follow.
            this._docking_manager.ContentShown +=
                new DockingManager.ContentHandler(this.docking_manager_ContentShown);
            this._docking_manager.ContentHidden +=
                new DockingManager.ContentHandler(this.docking_manager_ContentHidden);

            // タブページリストを作成する。
            this._tab_page_list = new Dictionary<uint, TabPage>();

            // _tab_page_list is created here, so ClearImageView, AddImageView and the other view
            // methods may only run after CreateMainControls.
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Dockingコンテンツを作成
        /// </summary>
        private void CreateDockingContents() {
            // ドッキングコンテンツ: 塗りツール
            this._paint_tool_form = CreatePaintToolForm(this._paint_tool_box);

            // ドッキングコンテンツ: 変形ツール
            this._transform_tool_form = CreateTransformToolForm(this._transform_tool_box);

            // ドッキングコンテンツ: 画像リスト
            this._image_list_form = CreateImageListFrom(this._image_list_box);

            // ドッキングコンテンツ: プロパティ
            this._property_form = CreatePropertyForm(this._property_box);
        }


        /// <summary>
        /// 塗りツールウィンドウを作成
        /// </summary>
        private Content CreatePaintToolForm(PaintToolBox paint_tool_box) {
            // Each tool window is a docking Content wrapping a user control made in MainForm_Load;
            // hiding is allowed but closing is not, so the content stays registered and the View
            // menu can show it again.
            Content content = this._docking_manager.Contents.Add(paint_tool_box, Resource.TITLE_PAINT);
            content.FullTitle = Resource.TITLE_PAINT_TOOL;
            content.CaptionBar = true;
            content.HideButton = true;
            content.CloseButton = false;
            // AutoHideSize, DisplaySize and FloatingSize are pixel sizes for the auto-hidden,
            // docked and floating states.
            content.AutoHideSize = new Size(128, 80);
            content.DisplaySize = new Size(128, 320);
            content.FloatingSize = new Size(128, 320);
            return content;
        }


        /// <summary>
        /// 変形ツールウィンドウを作成
        /// </summary>
        private Content CreateTransformToolForm(TransformToolBox transform_tool_box) {
            Content content = this._docking_manager.Contents.Add(transform_tool_box, Resource.TITLE_TRANSFORM);
            content.FullTitle = Resource.TITLE_TRANSFORM_TOOL;
            content.CaptionBar = true;
            content.HideButton = true;
            content.CloseButton = false;
            content.AutoHideSize = new Size(128, 80);
            content.DisplaySize = new Size(128, 320);
            content.FloatingSize = new Size(128, 320);
            return content;
        }


        /// <summary>
        /// 画像リストウィンドウを作成
        /// </summary>
        private Content CreateImageListFrom(ImageListBox image_list_box) {
            // The image list window is wider, 160 pixels against 128 for the other three.
            Content content = this._docking_manager.Contents.Add(image_list_box, Resource.TITLE_IMAGE);
            content.FullTitle = Resource.TITLE_IMAGE_LIST;
            content.CaptionBar = true;
            content.HideButton = true;
            content.CloseButton = false;
            content.AutoHideSize = new Size(160, 80);
            content.DisplaySize = new Size(160, 320);
            content.FloatingSize = new Size(160, 320);
            return content;
        }


        /// <summary>
        /// プロパティウィンドウを作成
        /// </summary>
        private Content CreatePropertyForm(PropertyGrid property_grid) {
            // Title and full title use the same resource text here.
            Content content = this._docking_manager.Contents.Add(property_grid, Resource.TITLE_PROPERTY);
            content.FullTitle = Resource.TITLE_PROPERTY;
            content.CaptionBar = true;
            content.HideButton = true;
            content.CloseButton = false;
            content.AutoHideSize = new Size(128, 80);
            content.DisplaySize = new Size(128, 320);
            content.FloatingSize = new Size(128, 320);
            return content;
        }


        /// <summary>
        /// メニューを作成
        /// </summary>
        private MenuStrip CreateMenus() {
            // メニューストリップと最上位項目のサブメニューを作成する。
            MenuStrip menu_strip = new MenuStrip();
            this._menu_file = new ToolStripMenuItem(Resource.MENU_FILE);
            this._menu_edit = new ToolStripMenuItem(Resource.MENU_EDIT);
            this._menu_view = new ToolStripMenuItem(Resource.MENU_VIEW);
            this._menu_tool = new ToolStripMenuItem(Resource.MENU_TOOL);
            this._menu_help = new ToolStripMenuItem(Resource.MENU_HELP);
            menu_strip.Items.Add(this._menu_file);
            menu_strip.Items.Add(this._menu_edit);
            menu_strip.Items.Add(this._menu_view);
            menu_strip.Items.Add(this._menu_tool);
            menu_strip.Items.Add(this._menu_help);

            // ファイルメニューを作成する。
            // Mono's constructor that takes shortcut keys drops them, so they are set afterwards.
            this._menu_file_new = new ToolStripMenuItem(
                Resource.MENU_FILE_NEW, null, new EventHandler(this.OnFileNew));
            this._menu_file_new.ShortcutKeys = Keys.N | Keys.Control;
            this._menu_file_open = new ToolStripMenuItem(
                Resource.MENU_FILE_OPEN, null, new EventHandler(this.OnFileOpen));
            this._menu_file_open.ShortcutKeys = Keys.O | Keys.Control;
            this._menu_file_save = new ToolStripMenuItem(
                Resource.MENU_FILE_SAVE, null, new EventHandler(this.OnFileSave));
            this._menu_file_save.ShortcutKeys = Keys.S | Keys.Control;
            this._menu_file_saveas = new ToolStripMenuItem(
                Resource.MENU_FILE_SAVE_AS, null, new EventHandler(this.OnFileSaveas));
            this._menu_file_import = new ToolStripMenuItem(
                Resource.MENU_FILE_IMPORT, null, new EventHandler(this.OnFileImport));
            this._menu_file_export = new ToolStripMenuItem(
                Resource.MENU_FILE_EXPORT, null, new EventHandler(this.OnFileExport));
            this._menu_file_exit = new ToolStripMenuItem(
                Resource.MENU_FILE_EXIT, null, new EventHandler(this.OnFileExit));
            this._menu_file.DropDownItems.Add(this._menu_file_new);
            this._menu_file.DropDownItems.Add(this._menu_file_open);
            this._menu_file.DropDownItems.Add(new ToolStripSeparator());
            this._menu_file.DropDownItems.Add(this._menu_file_save);
            this._menu_file.DropDownItems.Add(this._menu_file_saveas);
            this._menu_file.DropDownItems.Add(new ToolStripSeparator());
            this._menu_file.DropDownItems.Add(this._menu_file_import);
            this._menu_file.DropDownItems.Add(this._menu_file_export);
            this._menu_file.DropDownItems.Add(new ToolStripSeparator());
            this._menu_file.DropDownItems.Add(this._menu_file_exit);

            // 編集メニューを作成する。
            // Mono's constructor that takes shortcut keys drops them, so they are set afterwards.
            this._menu_edit_undo = new ToolStripMenuItem(
                Resource.MENU_EDIT_UNDO, null, new EventHandler(this.OnEditUndo));
            this._menu_edit_undo.ShortcutKeys = Keys.Z | Keys.Control;
            this._menu_edit_redo = new ToolStripMenuItem(
                Resource.MENU_EDIT_REDO, null, new EventHandler(this.OnEditRedo));
            this._menu_edit_redo.ShortcutKeys = Keys.Y | Keys.Control;
            this._menu_edit_copy = new ToolStripMenuItem(
                Resource.MENU_EDIT_COPY, null, new EventHandler(this.OnEditCopy));
            this._menu_edit_copy.ShortcutKeys = Keys.C | Keys.Control;
            this._menu_edit_paste = new ToolStripMenuItem(
                Resource.MENU_EDIT_PASTE, null, new EventHandler(this.OnEditPaste));
            this._menu_edit_paste.ShortcutKeys = Keys.V | Keys.Control;
            this._menu_edit_delete = new ToolStripMenuItem(
                Resource.MENU_EDIT_DELETE, null, new EventHandler(this.OnEditDelete));
            this._menu_edit.DropDownItems.Add(this._menu_edit_undo);
            this._menu_edit.DropDownItems.Add(this._menu_edit_redo);
            this._menu_edit.DropDownItems.Add(new ToolStripSeparator());
            this._menu_edit.DropDownItems.Add(this._menu_edit_copy);
            this._menu_edit.DropDownItems.Add(this._menu_edit_paste);
            this._menu_edit.DropDownItems.Add(this._menu_edit_delete);

            // 表示メニューを作成する。
            this._menu_view_paint_tools = new ToolStripMenuItem(
                Resource.MENU_VIEW_PAINT_TOOL, null, new EventHandler(this.OnViewPaintTools));
            this._menu_view_transform_tools = new ToolStripMenuItem(
                Resource.MENU_VIEW_TRANSFORM_TOOL, null, new EventHandler(this.OnViewTransformTools));
            this._menu_view_image_list = new ToolStripMenuItem(
                Resource.MENU_VIEW_IMAGE_LIST, null, new EventHandler(this.OnViewImageList));
            this._menu_view_property = new ToolStripMenuItem(
                Resource.MENU_VIEW_PROPERTY, null, new EventHandler(this.OnViewProperty));
            this._menu_view_default_form_layout = new ToolStripMenuItem(
                Resource.MENU_VIEW_DEFAULT_FORM_LAYOUT, null, new EventHandler(this.OnViewDefaultFormLayout));
            this._menu_view_right_side = new ToolStripMenuItem(
                Resource.MENU_VIEW_RIGHT_SIDE, null, new EventHandler(this.OnViewRightSide));
            this._menu_view_left_side = new ToolStripMenuItem(
                Resource.MENU_VIEW_LEFT_SIDE, null, new EventHandler(this.OnViewLeftSide));
            this._menu_view_circle_layout = new ToolStripMenuItem(
                Resource.MENU_VIEW_CIRCLE_LAYOUT, null, new EventHandler(this.OnViewCircleLayout));
            this._menu_view_rectangle_layout = new ToolStripMenuItem(
                Resource.MENU_VIEW_RECTANGLE_LAYOUT, null, new EventHandler(this.OnViewRectangleLayout));
            // Mono's constructor that takes shortcut keys drops them, so they are set afterwards.
            this._menu_view_zoom_in = new ToolStripMenuItem(
                Resource.MENU_VIEW_ZOOM_IN, null, new EventHandler(this.OnViewZoomIn));
            // Keys.Add and Keys.Subtract are the numeric keypad plus and minus, Keys.NumPad0 and
            // Keys.Decimal the keypad 0 and decimal point, each combined with Ctrl.
            this._menu_view_zoom_in.ShortcutKeys = Keys.Add | Keys.Control;
            this._menu_view_zoom_out = new ToolStripMenuItem(
                Resource.MENU_VIEW_ZOOM_OUT, null, new EventHandler(this.OnViewZoomOut));
            this._menu_view_zoom_out.ShortcutKeys = Keys.Subtract | Keys.Control;
            this._menu_view_fit_size = new ToolStripMenuItem(
                Resource.MENU_VIEW_FIT_SIZE, null, new EventHandler(this.OnViewFitSize));
            this._menu_view_fit_size.ShortcutKeys = Keys.NumPad0 | Keys.Control;
            this._menu_view_translucent = new ToolStripMenuItem(
                Resource.MENU_VIEW_TRANSLUCENT, null, new EventHandler(this.OnViewTranslucent));
            this._menu_view_translucent.ShortcutKeys = Keys.Decimal | Keys.Control;
            this._menu_view.DropDownItems.Add(this._menu_view_paint_tools);
            this._menu_view.DropDownItems.Add(this._menu_view_transform_tools);
            this._menu_view.DropDownItems.Add(this._menu_view_image_list);
            this._menu_view.DropDownItems.Add(this._menu_view_property);
            this._menu_view.DropDownItems.Add(this._menu_view_default_form_layout);
            this._menu_view.DropDownItems.Add(new ToolStripSeparator());
            this._menu_view.DropDownItems.Add(this._menu_view_right_side);
            this._menu_view.DropDownItems.Add(this._menu_view_left_side);
            this._menu_view.DropDownItems.Add(new ToolStripSeparator());
            this._menu_view.DropDownItems.Add(this._menu_view_circle_layout);
            this._menu_view.DropDownItems.Add(this._menu_view_rectangle_layout);
            this._menu_view.DropDownItems.Add(new ToolStripSeparator());
            this._menu_view.DropDownItems.Add(this._menu_view_zoom_in);
            this._menu_view.DropDownItems.Add(this._menu_view_zoom_out);
            this._menu_view.DropDownItems.Add(this._menu_view_fit_size);
            this._menu_view.DropDownItems.Add(new ToolStripSeparator());
            this._menu_view.DropDownItems.Add(this._menu_view_translucent);

            // ツールメニューを作成する。
            this._menu_tool_data_writer = new ToolStripMenuItem(
                Resource.MENU_TOOL_WRITER, null, new EventHandler(this.OnToolDataWriter));
            this._menu_tool_animation_viewer = new ToolStripMenuItem(
                Resource.MENU_TOOL_VIEWER, null, new EventHandler(this.OnToolAnimationViewer));
            this._menu_tool_pov_setting = new ToolStripMenuItem(
                Resource.MENU_TOOL_POV_SETTING, null, new EventHandler(this.OnToolPov));
            this._menu_tool_option = new ToolStripMenuItem(
                Resource.MENU_TOOL_OPTION, null, new EventHandler(this.OnToolOption));
            this._menu_tool.DropDownItems.Add(this._menu_tool_data_writer);
            this._menu_tool.DropDownItems.Add(this._menu_tool_animation_viewer);

            // ヘルプメニューを作成する。
            this._menu_help_help = new ToolStripMenuItem(
                Resource.MENU_HELP_HELP, null, new EventHandler(this.OnHelpHelp));
            this._menu_help_about = new ToolStripMenuItem(
                Resource.MENU_HELP_ABOUT, null, new EventHandler(this.OnHelpAbout));
            this._menu_help.DropDownItems.Add(this._menu_help_help);
            this._menu_help.DropDownItems.Add(new ToolStripSeparator());
            this._menu_help.DropDownItems.Add(this._menu_help_about);

            return menu_strip;
        }


        /// <summary>
        /// ツールボタンを作成
        /// </summary>
        private ToolStrip CreateTools() {
            // ツールストリップを作成する。
            ToolStrip tool_strip = new ToolStrip();

            // ツール(ファイル)
            this._tool_file_new = new ToolStripButton();
            this._tool_file_new.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_file_new.Image = RenveBex.Properties.Resources.NewDocument;
            // Magenta pixels in the button bitmaps are drawn transparent; the same holds for every
            // button below.
            this._tool_file_new.ImageTransparentColor = Color.Magenta;
            // With the image-only style the Text is not drawn but serves as the button's tooltip.
            this._tool_file_new.Text = Resource.TOOL_FILE_NEW;
            this._tool_file_new.Click += new EventHandler(this.OnFileNew);

            this._tool_file_open = new ToolStripButton();
            this._tool_file_open.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_file_open.Image = RenveBex.Properties.Resources.Open;
            this._tool_file_open.ImageTransparentColor = Color.Magenta;
            this._tool_file_open.Text = Resource.TOOL_FILE_OPEN;
            this._tool_file_open.Click += new EventHandler(this.OnFileOpen);

            this._tool_file_save = new ToolStripButton();
            this._tool_file_save.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_file_save.Image = RenveBex.Properties.Resources.Save;
            this._tool_file_save.ImageTransparentColor = Color.Magenta;
            this._tool_file_save.Text = Resource.TOOL_FILE_SAVE;
            this._tool_file_save.Click += new EventHandler(this.OnFileSave);

            // ツール(編集)
            this._tool_edit_undo = new ToolStripButton();
            this._tool_edit_undo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_edit_undo.Image = RenveBex.Properties.Resources.Undo;
            this._tool_edit_undo.ImageTransparentColor = Color.Magenta;
            this._tool_edit_undo.Text = Resource.TOOL_EDIT_UNDO;
            this._tool_edit_undo.Click += new EventHandler(this.OnEditUndo);

            this._tool_edit_redo = new ToolStripButton();
            this._tool_edit_redo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_edit_redo.Image = RenveBex.Properties.Resources.Redo;
            this._tool_edit_redo.ImageTransparentColor = Color.Magenta;
            this._tool_edit_redo.Text = Resource.TOOL_EDIT_REDO;
            this._tool_edit_redo.Click += new EventHandler(this.OnEditRedo);

            // ツール(表示)
            this._tool_view_right_side = new ToolStripButton();
            this._tool_view_right_side.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_view_right_side.Image = RenveBex.Properties.Resources.RightSide;
            this._tool_view_right_side.ImageTransparentColor = Color.Magenta;
            this._tool_view_right_side.Text = Resource.TOOL_VIEW_RIGHT_SIDE;
            this._tool_view_right_side.Click += new EventHandler(this.OnViewRightSide);

            this._tool_view_left_side = new ToolStripButton();
            this._tool_view_left_side.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_view_left_side.Image = RenveBex.Properties.Resources.LeftSide;
            this._tool_view_left_side.ImageTransparentColor = Color.Magenta;
            this._tool_view_left_side.Text = Resource.TOOL_VIEW_LEFT_SIDE;
            this._tool_view_left_side.Click += new EventHandler(this.OnViewLeftSide);

            this._tool_view_circle_layout = new ToolStripButton();
            this._tool_view_circle_layout.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_view_circle_layout.Image = RenveBex.Properties.Resources.CircleLayout;
            this._tool_view_circle_layout.ImageTransparentColor = Color.Magenta;
            this._tool_view_circle_layout.Text = Resource.TOOL_VIEW_CIRCLE_LAYOUT;
            this._tool_view_circle_layout.Click += new EventHandler(this.OnViewCircleLayout);

            this._tool_view_rectangle_layout = new ToolStripButton();
            this._tool_view_rectangle_layout.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_view_rectangle_layout.Image = RenveBex.Properties.Resources.RectangleLayout;
            this._tool_view_rectangle_layout.ImageTransparentColor = Color.Magenta;
            this._tool_view_rectangle_layout.Text = Resource.TOOL_VIEW_RECTANGLE_LAYOUT;
            this._tool_view_rectangle_layout.Click += new EventHandler(this.OnViewRectangleLayout);

            this._tool_view_zoom_in = new ToolStripButton();
            this._tool_view_zoom_in.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_view_zoom_in.Image = RenveBex.Properties.Resources.ZoomIn;
            this._tool_view_zoom_in.ImageTransparentColor = Color.Magenta;
            this._tool_view_zoom_in.Text = Resource.TOOL_VIEW_ZOOM_IN;
            this._tool_view_zoom_in.Click += new EventHandler(this.OnViewZoomIn);

            this._tool_view_zoom_out = new ToolStripButton();
            this._tool_view_zoom_out.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_view_zoom_out.Image = RenveBex.Properties.Resources.ZoomOut;
            this._tool_view_zoom_out.ImageTransparentColor = Color.Magenta;
            this._tool_view_zoom_out.Text = Resource.TOOL_VIEW_ZOOM_OUT;
            this._tool_view_zoom_out.Click += new EventHandler(this.OnViewZoomOut);

            this._tool_view_fit_size = new ToolStripButton();
            this._tool_view_fit_size.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_view_fit_size.Image = RenveBex.Properties.Resources.Fit;
            this._tool_view_fit_size.ImageTransparentColor = Color.Magenta;
            this._tool_view_fit_size.Text = Resource.TOOL_VIEW_FIT_SIZE;
            this._tool_view_fit_size.Click += new EventHandler(this.OnViewFitSize);

            this._tool_view_translucent = new ToolStripButton();
            this._tool_view_translucent.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_view_translucent.Image = RenveBex.Properties.Resources.Translucent;
            this._tool_view_translucent.ImageTransparentColor = Color.Magenta;
            this._tool_view_translucent.Text = Resource.TOOL_VIEW_TRANSLUCENT;
            this._tool_view_translucent.Click += new EventHandler(this.OnViewTranslucent);

            // ツール(ツール)
            this._tool_tool_data_writer = new ToolStripButton();
            this._tool_tool_data_writer.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._tool_tool_data_writer.Image = RenveBex.Properties.Resources.Gear;
            this._tool_tool_data_writer.ImageTransparentColor = Color.Magenta;
            this._tool_tool_data_writer.Text = Resource.TOOL_TOOL_WRITER;
            this._tool_tool_data_writer.Click += new EventHandler(this.OnToolDataWriter);

            // ツールバーに登録する。
            tool_strip.Items.Add(this._tool_file_new);
            tool_strip.Items.Add(this._tool_file_open);
            tool_strip.Items.Add(this._tool_file_save);
            tool_strip.Items.Add(new ToolStripSeparator());
            tool_strip.Items.Add(this._tool_edit_undo);
            tool_strip.Items.Add(this._tool_edit_redo);
            tool_strip.Items.Add(new ToolStripSeparator());
            tool_strip.Items.Add(this._tool_view_right_side);
            tool_strip.Items.Add(this._tool_view_left_side);
            tool_strip.Items.Add(new ToolStripSeparator());
            tool_strip.Items.Add(this._tool_view_circle_layout);
            tool_strip.Items.Add(this._tool_view_rectangle_layout);
            tool_strip.Items.Add(new ToolStripSeparator());
            tool_strip.Items.Add(this._tool_view_zoom_in);
            tool_strip.Items.Add(this._tool_view_zoom_out);
            tool_strip.Items.Add(this._tool_view_fit_size);
            tool_strip.Items.Add(this._tool_view_translucent);
            tool_strip.Items.Add(new ToolStripSeparator());
            tool_strip.Items.Add(this._tool_tool_data_writer);

            return tool_strip;
        }


        /// <summary>
        /// ステータスバーを作成
        /// </summary>
        private StatusStrip CreateStatus() {
            // ステータスストリップ及びステータスを作成する。
            StatusStrip status_strip = new StatusStrip();

            this._status_message = new ToolStripStatusLabel();
            // AutoSize is off so fixed Width values hold; Spring lets this message label take
            // whatever width the other three leave.
            this._status_message.AutoSize = false;
            this._status_message.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this._status_message.Spring = true;
            this._status_message.TextAlign = ContentAlignment.MiddleLeft;
            this._status_message.Text = "";

            this._status_view_side = new ToolStripStatusLabel();
            this._status_view_side.AutoSize = false;
            this._status_view_side.DisplayStyle = ToolStripItemDisplayStyle.Text;
            // Fixed widths of 96, 64 and 192 pixels hold the side text, a percentage and the
            // three-decimal coordinate pair.
            this._status_view_side.Width = 96;
            this._status_view_side.TextAlign = ContentAlignment.MiddleLeft;
            this._status_view_side.Text = "";

            this._status_scale = new ToolStripStatusLabel();
            this._status_scale.AutoSize = false;
            this._status_scale.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this._status_scale.Width = 64;
            this._status_scale.TextAlign = ContentAlignment.MiddleLeft;
            this._status_scale.Text = "";

            this._status_coordinate = new ToolStripStatusLabel();
            this._status_coordinate.AutoSize = false;
            this._status_coordinate.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this._status_coordinate.Width = 192;
            this._status_coordinate.TextAlign = ContentAlignment.MiddleLeft;
            this._status_coordinate.Text = "";

            // ステータスバーに登録する。
            status_strip.Items.Add(this._status_message);
            status_strip.Items.Add(this._status_view_side);
            status_strip.Items.Add(this._status_scale);
            status_strip.Items.Add(this._status_coordinate);

            return status_strip;
        }
        #endregion


        #region // ２．メインメニュー処理
        /// <summary>
        /// ファイル新規作成メニュー選択
        /// </summary>
        private void OnFileNew(object sender, EventArgs e) {
            // 変更を保存する。
            if (ShowSaveMessage()) {
                // 作業中の情報を破棄する。
                this.OM.CancelCommand();
                // UpdateStatus brings the paint tool box in step with the cancelled operation
                // before the document is replaced.
                this._paint_tool_box.UpdateStatus();

                // 表示を消去する。
                ClearImageView();

                // ファイルを新規作成する。
                this.OM.FileNew();

                // カレントの描画色を再設定する。
                this._paint_tool_box.SelectWorkColor();

                // タイトルバーを設定する。
                this._edit_filename = "";
                // The name is cleared so the next save goes through Save As, which offers
                // prironor.apd.
                SetFromTitle();
            }
        }

        /// <summary>
        /// ファイル開くメニュー選択
        /// </summary>
        private void OnFileOpen(object sender, EventArgs e) {
            // 変更を保存する。
            if (ShowSaveMessage()) {
                // 作業中の情報を破棄する。
                this.OM.CancelCommand();
                // DataLoad still lets the user cancel its dialog, in which case the current views
                // are left as they were.
                this._paint_tool_box.UpdateStatus();

                // ファイルを開く
                DataLoad();
            }
        }

        /// <summary>
        /// ファイル上書きメニュー選択
        /// </summary>
        private void OnFileSave(object sender, EventArgs e) {
            // ファイルを上書き保存する。
            DataSave();
        }

        /// <summary>
        /// ファイル名付けて保存メニュー選択
        /// </summary>
        private void OnFileSaveas(object sender, EventArgs e) {
            // ファイルをダイアログで指定して保存する。
            DataSaveAs();
        }

        /// <summary>
        /// ファイルインポートメニュー選択
        /// </summary>
        private void OnFileImport(object sender, EventArgs e) {
            // 作業中の情報を破棄する。
            this.OM.CancelCommand();
            this._paint_tool_box.UpdateStatus();

            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Title = this.TITLE_IMPORT;
                dialog.FileName = this._edit_filename;
                dialog.InitialDirectory = _document_folder;
                dialog.Filter = this.FILE_FILTER_OTHER;
                dialog.RestoreDirectory = true;
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    // The extension is lowercased before matching, so "DATA.CSV" takes the CSV
                    // path; other extensions do nothing.
                    switch (Path.GetExtension(dialog.FileName).ToLower()) {
                        case CSV_FILE_EXT: {
                                // シリアルバイナリデータを読み込む
                                this.OM.FileImportCsv(dialog.FileName,
                                    Encoding.GetEncoding("Shift_JIS"), "0x", "");
                            }
                            break;
                        // Binary import takes only the path; CSV import also passes a Shift_JIS
                        // encoding and two text arguments, handed to OM unchanged.
                        case BIN_FILE_EXT: {
                                // バイナリファイルを読み込む
                                this.OM.FileImportBin(dialog.FileName);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// ファイルエクスポートメニュー選択
        /// </summary>
        private void OnFileExport(object sender, EventArgs e) {
            // 作業中の情報を破棄する。
            this.OM.CancelCommand();
            _paint_tool_box.UpdateStatus();

            // The export name is taken from the edited file without its extension, for example
            // "foo.apd" → "foo". A new document falls back to "prironor".
            string base_name = Path.GetFileNameWithoutExtension(this._edit_filename);
            if (base_name.Length <= 0) {
                base_name = FILENAME_BASE_DEFAULT;
            }

            using (SaveFileDialog dialog = new SaveFileDialog()) {
                dialog.Title = this.TITLE_EXPORT;
                dialog.FileName = base_name;
                dialog.InitialDirectory = this._document_folder;
                dialog.Filter = this.FILE_FILTER_OTHER;
                dialog.RestoreDirectory = true;
                dialog.OverwritePrompt = true;
                dialog.CheckPathExists = true;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    // Same extension rule as import: .csv exports with the Shift_JIS encoding and
                    // the same two text arguments, .bin as binary, anything else writes nothing.
                    switch (Path.GetExtension(dialog.FileName).ToLower()) {
                        case CSV_FILE_EXT: {
                                // シリアルバイナリデータを書き込む
                                this.OM.FileExportCsv(dialog.FileName, 
                                    Encoding.GetEncoding("Shift_JIS"), "0x", "");
                            }
                            break;
                        case BIN_FILE_EXT: {
                                // バイナリファイルを書き込む
                                this.OM.FileExportBin(dialog.FileName);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// ファイル終了メニュー選択
        /// </summary>
        private void OnFileExit(object sender, EventArgs e) {
            // フォームを閉じる。
            Close();
        }

        /// <summary>
        /// 編集取消メニュー選択
        /// </summary>
        private void OnEditUndo(object sender, EventArgs e) {
            // アンドゥ可能であるか。
            if (this.CM.CanUndo()) {
                // アンドゥ処理を行う。
                this.OM.EditUndo();
            }
        }

        /// <summary>
        /// 編集やり直しメニュー選択
        /// </summary>
        private void OnEditRedo(object sender, EventArgs e) {
            // リドゥ可能であるか。
            if (this.CM.CanRedo()) {
                // リドゥ処理を行う。
                this.OM.EditRedo();
            }
        }

        /// <summary>
        /// 編集コピーメニュー選択
        /// </summary>
        private void OnEditCopy(object sender, EventArgs e) {
            // ビュー一覧が編集中でないか。
            if (!this._image_list_box.IsEditing) {
                // カレントの画像取得する。
                TabPage paint_page = this._image_tab.SelectedTab;
                // The copy covers rows and columns from 0 up to CM's row and column counts;
                // MessageProc's EditCopyPixel handler is what puts copied pixels on the clipboard.
                if (paint_page != null) {
                    ImageView iv = (ImageView)paint_page.Control;

                    // 操作マネージャに要求を発行する。
                    this.OM.EditCopy(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height,
                        0, 0, this.CM.GetRowCount(), this.CM.GetColumnCount());

                    // 描画内容を更新
                    this.OM.ViewRedraw(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
                }
            }
        }

        /// <summary>
        /// 編集ペーストメニュー選択
        /// </summary>
        private void OnEditPaste(object sender, EventArgs e) {
            // ビュー一覧が編集中でないか。
            if (!this._image_list_box.IsEditing) {
                // カレントの画像取得する。
                TabPage paint_page = this._image_tab.SelectedTab;
                if (paint_page != null) {
                    // ペースト処理を行う。
                    string key = typeof(DataModel.PaintPixels).ToString();
                    // The clipboard is read under the PaintPixels type name, the key MessageProc
                    // uses when storing copied pixels; other clipboard content is ignored.
                    if (Clipboard.ContainsData(key)) {
                        DataModel.PaintPixels pixels = (DataModel.PaintPixels)Clipboard.GetData(key);
                        // A null from GetData skips the paste.
                        if (pixels != null) {
                            ImageView iv = (ImageView)paint_page.Control;

                            // 画像生成領域に要求を発行する。
                            this.OM.EditPaste(iv.ImageID,
                                iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height,
                                0, 0, pixels);

                            // 描画内容を更新
                            this.OM.ViewRedraw(iv.ImageID,
                                iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 編集削除メニュー選択
        /// </summary>
        private void OnEditDelete(object sender, EventArgs e) {
            // ビュー一覧が編集中でないか。
            if (!this._image_list_box.IsEditing) {
                // カレントの画像取得する。
                TabPage paint_page = this._image_tab.SelectedTab;
                // Deletes over the same full row and column range as copy, then redraws at the
                // view's current client size.
                if (paint_page != null) {
                    ImageView iv = (ImageView)paint_page.Control;

                    // 操作マネージャに要求を発行する。
                    this.OM.EditDelete(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height,
                        0, 0, this.CM.GetRowCount(), this.CM.GetColumnCount());

                    // 描画内容を更新
                    this.OM.ViewRedraw(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
                }
            }
        }

        /// <summary>
        /// 表示塗りツールメニュー選択
        /// </summary>
        private void OnViewPaintTools(object sender, EventArgs e) {
            // Each View menu item toggles its content through the docking manager, whose
            // ContentShown and ContentHidden events then refresh the menu checks.
            if (this._paint_tool_form.Visible) {
                this._docking_manager.HideContent(this._paint_tool_form);
            }
            else {
                this._docking_manager.ShowContent(this._paint_tool_form);
            }
        }

        /// <summary>
        /// 表示変形ツールメニュー選択
        /// </summary>
        private void OnViewTransformTools(object sender, EventArgs e) {
            if (this._transform_tool_form.Visible) {
                this._docking_manager.HideContent(this._transform_tool_form);
            }
            else {
                this._docking_manager.ShowContent(this._transform_tool_form);
            }
        }

        /// <summary>
        /// 表示画像リストメニュー選択
        /// </summary>
        private void OnViewImageList(object sender, EventArgs e) {
            if (this._image_list_form.Visible) {
                this._docking_manager.HideContent(this._image_list_form);
            }
            else {
                this._docking_manager.ShowContent(this._image_list_form);
            }
        }

        /// <summary>
        /// 表示プロパティメニュー選択
        /// </summary>
        private void OnViewProperty(object sender, EventArgs e) {
            if (this._property_form.Visible) {
                this._docking_manager.HideContent(this._property_form);
            }
            else {
                this._docking_manager.ShowContent(this._property_form);
            }
        }

        /// <summary>
        /// 表示レイアウトを初期化メニュー選択
        /// </summary>
        private void OnViewDefaultFormLayout(object sender, EventArgs e) {
            // All contents are dropped and rebuilt, so the four Content fields point at new
            // objects wrapping the same user controls, then the default left and right zones are
            // applied.
            this._docking_manager.Contents.Clear();
            CreateDockingContents();
            DefaultDockingLayout();
        }


        /// <summary>
        /// ズームインメニュー選択
        /// </summary>
        private void OnViewZoomIn(object sender, EventArgs e) {
            TabPage paint_page = this._image_tab.SelectedTab;
            if (paint_page != null) {
                // Zoom steps of +2 here and -2 in OnViewZoomOut go to OM with the view area's
                // client size, followed by a redraw.
                ImageView iv = (ImageView)paint_page.Control;

                // 操作マネージャに要求を発行する。
                this.OM.ViewZoom(iv.ImageID,
                    iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height, 2);

                // 描画内容を更新
                this.OM.ViewRedraw(iv.ImageID,
                    iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
            }
        }

        /// <summary>
        /// ズームアウトメニュー選択
        /// </summary>
        private void OnViewZoomOut(object sender, EventArgs e) {
            TabPage paint_page = this._image_tab.SelectedTab;
            if (paint_page != null) {
                ImageView iv = (ImageView)paint_page.Control;
                
                // 操作マネージャに要求を発行する。
                this.OM.ViewZoom(iv.ImageID,
                    iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height, -2);

                // 描画内容を更新
                this.OM.ViewRedraw(iv.ImageID,
                    iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
            }
        }

        /// <summary>
        /// 全体表示を実施メニュー選択
        /// </summary>
        private void OnViewFitSize(object sender, EventArgs e) {
            TabPage paint_page = this._image_tab.SelectedTab;
            if (paint_page != null) {
                ImageView iv = (ImageView)paint_page.Control;

                // 操作マネージャに要求を発行する。
                this.OM.ViewFit(iv.ImageID,
                    iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);

                // 描画内容を更新
                this.OM.ViewRedraw(iv.ImageID,
                    iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
            }
        }

        /// <summary>
        /// 半透明化スイッチメニュー選択
        /// </summary>
        private void OnViewTranslucent(object sender, EventArgs e) {
            // 半透明設定
            double opacity = 1.0;
            // The new opacity is chosen from the old flag before it is flipped: from off, 0.5 is
            // applied and the flag turns on; from on, 1.0 is applied and it turns off.
            if (this._translucent_mode == false) {
                opacity = TRANSLUCENT_MODE_OPACITY;
            }
            this.Opacity = opacity;
            // The form and every view in a tab get the same opacity; views created later take it
            // in AddImageView.
            foreach (TabPage paint_page in this._image_tab.TabPages) {
                ImageView iv = (ImageView)paint_page.Control;
                iv.Opacity = opacity;
            }
            this._translucent_mode = !this._translucent_mode;

            // メニューを更新する。
            UpdateMenu();

            // 描画内容を更新
            TabPage current_page = this._image_tab.SelectedTab;
            if (current_page != null) {
                ImageView iv = (ImageView)current_page.Control;
                this.OM.ViewRedraw(iv.ImageID,
                    iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
            }
        }


        /// <summary>
        /// 表示to Right Sideメニュー選択
        /// </summary>
        private void OnViewRightSide(object sender, EventArgs e) {
            TabPage paint_page = this._image_tab.SelectedTab;
            if (paint_page != null) {
                ImageView iv = (ImageView)paint_page.Control;
                ViewPosition position = this.CM.GetViewPosition(iv.ImageID);
                // Nothing happens when the view already faces this side; otherwise the change is
                // followed by a fit and a redraw at the current client size.
                if (position != ViewPosition.RightSide) {
                    // 操作マネージャに要求を発行する。
                    this.OM.ViewSide(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height,
                        ViewPosition.RightSide);

                    // 全体表示を行う。
                    this.OM.ViewFit(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);

                    // 描画内容を更新
                    this.OM.ViewRedraw(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
                }
            }
        }

        /// <summary>
        /// 表示to Left Sideメニュー選択
        /// </summary>
        private void OnViewLeftSide(object sender, EventArgs e) {
            TabPage paint_page = this._image_tab.SelectedTab;
            if (paint_page != null) {
                ImageView iv = (ImageView)paint_page.Control;
                ViewPosition position = this.CM.GetViewPosition(iv.ImageID);
                if (position != ViewPosition.LeftSide) {
                    // 操作マネージャに要求を発行する。
                    this.OM.ViewSide(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height,
                        ViewPosition.LeftSide);

                    // 全体表示を行う。
                    this.OM.ViewFit(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);

                    // 描画内容を更新
                    this.OM.ViewRedraw(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
                }
            }
        }

        /// <summary>
        /// 表示to Circle Layoutメニュー選択
        /// </summary>
        private void OnViewCircleLayout(object sender, EventArgs e) {
            TabPage paint_page = this._image_tab.SelectedTab;
            if (paint_page != null) {
                ImageView iv = (ImageView)paint_page.Control;
                LayoutCode layout = this.CM.GetLayout(iv.ImageID);
                // Same pattern as the side commands: only a different layout triggers the change,
                // fit and redraw.
                if (layout != LayoutCode.Circle) {
                    // 操作マネージャに要求を発行する。
                    this.OM.ViewLayout(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height,
                        LayoutCode.Circle);

                    // 全体表示を行う。
                    this.OM.ViewFit(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);

                    // 描画内容を更新
                    this.OM.ViewRedraw(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
                }
            }
        }

        /// <summary>
        /// 表示to Rectangle Layoutメニュー選択
        /// </summary>
        private void OnViewRectangleLayout(object sender, EventArgs e) {
            TabPage paint_page = this._image_tab.SelectedTab;
            if (paint_page != null) {
                ImageView iv = (ImageView)paint_page.Control;
                LayoutCode layout = this.CM.GetLayout(iv.ImageID);
                if (layout != LayoutCode.Rectangle) {
                    // 操作マネージャに要求を発行する。
                    this.OM.ViewLayout(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height,
                        LayoutCode.Rectangle);

                    // 全体表示を行う。
                    this.OM.ViewFit(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);

                    // 描画内容を更新
                    this.OM.ViewRedraw(iv.ImageID,
                        iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
                }
            }
        }

        /// <summary>
        /// データライタ起動メニュー選択
        /// </summary>
        private void OnToolDataWriter(object sender, EventArgs e) {
            // ファイル名からフルパスを作成する。
            string path;
            // An empty writer folder means the writer is looked for next to the executable; a
            // configured folder is used only if it existed when the config was loaded.
            if (this._data_writer_folder.Length > 0) {
                path = Path.Combine(this._data_writer_folder, this._data_writer_filename);
            }
            else {
                path = Path.Combine(this._execute_folder, this._data_writer_filename);
            }

            // データライタプログラムを起動する。
            if (File.Exists(path)) {
                // Process.Start launches the writer as a separate process; this form does not wait
                // for it.
                System.Diagnostics.Process.Start(path);
            }
            else {
                // The error names the bare DATA_WRITER_FILE rather than the full path searched.
                string message = String.Format(Resource.FORMAT_NOT_FOUND, DATA_WRITER_FILE);
                MessageBox.Show(message, this._application_name,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// アニメーションビューワ起動メニュー選択
        /// </summary>
        private void OnToolAnimationViewer(object sender, EventArgs e) {
            // Only issues the request; the viewer opens when MessageProc handles the
            // AnimationDataCreate notice.
            this.OM.CreateAnimationViewerData(ANIMATION_VIEW_WIDTH, ANIMATION_VIEW_HEIGHT,
                ANIMATION_VIEW_MAGIN);
        }

        /// <summary>
        /// 視点設定メニュー選択
        /// </summary>
        private void OnToolPov(object sender, EventArgs e) {
        }

        /// <summary>
        /// オプション設定メニュー選択
        /// </summary>
        private void OnToolOption(object sender, EventArgs e) {
        }

        /// <summary>
        /// ヘルプ表示メニュー選択
        /// </summary>
        private void OnHelpHelp(object sender, EventArgs e) {
            // ファイル名からフルパスを作成する。
            string path = Path.Combine(this._execute_folder, HELP_FILE);

            // ヘルプファイルを起動する。
            if (File.Exists(path)) {
                // Mono does not hand a document to the desktop's opener, so xdg-open opens it there.
                if (Environment.OSVersion.Platform == PlatformID.Unix) {
                    // The path is wrapped in quotes so a folder with spaces reaches xdg-open as
                    // one argument.
                    System.Diagnostics.Process.Start("xdg-open", "\"" + path + "\"");
                }
                else {
                    System.Diagnostics.Process.Start(path);
                }
            }
            else {
                string message = Resource.MESSAGE_HELP_NOT_FOUND;
                MessageBox.Show(message, this._application_name,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// バージョン情報表示メニュー選択
        /// </summary>
        private void OnHelpAbout(object sender, EventArgs e) {
            // The about dialog gets the same four strings as the splash screen, read by
            // InitializeField.
            using (AboutDialog dlg = new AboutDialog(this._company_name,
                    this._application_name, this._software_version, this._copyrigth)) {
                dlg.ShowDialog(this);
            }
        }
        #endregion


        #region // ３．描画色設定
        /// <summary>
        /// メインカラーの設定を行います。
        /// </summary>
        internal void SetMainColor(byte color_index) {
            // The colour change is posted to CM's request queue together with NoticeQueue as the
            // reply channel; the paint tool box is updated at once when it already exists.
            this.CM.RequestQueue.Post(
                new Request.RMColorMain(this.NoticeQueue, color_index));
            if (this._paint_tool_box != null) {
                this._paint_tool_box.UpdateMainColor(color_index);
            }
        }


        /// <summary>
        /// サブカラーの設定を行います。
        /// </summary>
        internal void SetSubColor(byte color_index) {
            // Same as SetMainColor, for the sub colour.
            this.CM.RequestQueue.Post(
                new Request.RMColorSub(this.NoticeQueue, color_index));
            if (this._paint_tool_box != null) {
                this._paint_tool_box.UpdateSubColor(color_index);
            }
        }
        #endregion


        #region // ４．画像ビュー操作
        /// <summary>
        /// 画像ビューを消去します。
        /// </summary>
        private void ClearImageView() {
            // Tabs, the page dictionary, the list items and the property grid are all emptied, so
            // no stale page can come back through _tab_page_list.
            this._image_tab.TabPages.Clear();
            this._tab_page_list.Clear();
            this._image_list_box.ClearItem();
            this._property_box.SelectedObject = null;
        }


        /// <summary>
        /// 画像ビューを追加します。
        /// </summary>
        private void AddImageView(Notice.ImageDataInfo[] image_info) {
            // Each info entry gets its own ImageView, tab page, dictionary entry and list item, in
            // that order, then a fit and redraw at its view area's size.
            foreach (Notice.ImageDataInfo info in image_info) {
                // 画像ビューを作成する。
                ImageView iv = new ImageView(info.ImageID, info.ImageName,
                    info.DrawImageBufferFunction, info.DrawGuidFigureFunction);
                iv.BorderStyle = BorderStyle.FixedSingle;
                // View events go to the image_view_area handlers, which forward them to OM and
                // mark the view for repainting.
                iv.ViewMouseDown += this.image_view_area_MouseDown;
                iv.ViewMouseUp += this.image_view_area_MouseUp;
                iv.ViewMouseMove += this.image_view_area_MouseMove;
                iv.ViewMouseLeave += this.image_view_area_MouseLeave;
                iv.ViewMouseWheel += this.image_view_area_MouseWheel;
                iv.ViewKeyDown += this.image_view_area_KeyDown;
                iv.ViewKeyUp += this.image_view_area_KeyUp;
                iv.ViewResize += this.image_view_area_Resize;

                // 半透明モードで初期化
                if (this._translucent_mode) {
                    iv.Opacity = TRANSLUCENT_MODE_OPACITY;
                }

                // ページを作成
                TabPage page = new TabPage(iv.ImageName, iv);
                this._image_tab.TabPages.Add(page);
                // Dictionary.Add throws on a repeated key, so an image ID already present, even
                // for a closed tab, must not be added again.
                this._tab_page_list.Add(info.ImageID, page);

                // 画像リスト項目を作成する。
                this._image_list_box.AddItem(info.ImageID, info.ImageName);

                // 画像ビューを全体表示する。
                this.OM.ViewFit(info.ImageID, iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);

                // 画像ビューの表示内容を刷新する。
                this.OM.ViewRedraw(info.ImageID, iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
            }

            // Only the first new image is shown, through a queued ImageShow notice handled on a
            // later MessageProc pass rather than at once.
            if (image_info.Length > 0) {
                // 新たに追加された画像を表示する。
                NoticeQueue.Post(new Notice.NMImageShow(image_info[0].ImageID));
            }
        }


        /// <summary>
        /// 画像ビューを削除します。
        /// </summary>
        private void RemoveImageView(uint image_id) {
            // Only the first tab with the ID is removed; the list item goes too, the page stays in
            // _tab_page_list, and the flag below makes the next tick repaint.
            for (int index = 0; index < this._image_tab.TabPages.Count; index++) {
                ImageView iv = (ImageView)this._image_tab.TabPages[index].Control;
                if (iv.ImageID == image_id) {
                    this._image_tab.TabPages.RemoveAt(index);
                    break;
                }
            }
            this._image_list_box.RemoveItem(image_id);
            this._update_view = true;
        }


        /// <summary>
        /// 画像ビューの名称を変更します。
        /// </summary>
        private void RenameImageView(uint image_id, string image_name) {
            // The indexer throws KeyNotFoundException for an ID never added, so renames apply only
            // to images that went through AddImageView.
            TabPage page = this._tab_page_list[image_id];
            // Tab title, view name and list item name are kept equal.
            page.Title = image_name;
            ImageView iv = (ImageView)page.Control;
            iv.ImageName = image_name;
            this._image_list_box.RenameItem(image_id, image_name);
        }


        /// <summary>
        /// 画像ビューを表示します。
        /// </summary>
        private void ShowImageView(uint image_id) {
            // ビュー一覧内から検索する。
            bool found = false;
            // Visible tabs are searched first; a page not among them is re-added from
            // _tab_page_list, whose indexer throws for an unknown ID.
            foreach (TabPage page in this._image_tab.TabPages) {
                ImageView iv = (ImageView)page.Control;
                if (iv.ImageID == image_id) {
                    this._image_tab.SelectedTab = page;
                    found = true;
                    break;
                }
            }

            // ビュー一覧内に見つからなかった場合
            if (found == false) {
                TabPage page = this._tab_page_list[image_id];
                this._image_tab.TabPages.Add(page);
                this._image_tab.SelectedTab = page;
                this._update_view = true;
            }

            // The shown view takes the focus, so menu shortcut keys and the wheel reach the window.
            ((ImageView)this._image_tab.SelectedTab.Control).ViewArea.Focus();
        }
        #endregion


        #region // ５．メインフォーム基本属性操作
        /// <summary>
        /// メインウィンドウを開いたときのイベント処理を行います。
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e) {
            // メインフォームを非表示にしておく。
            this.Hide();

            // 初期化処理
            InitializeField();

            // スプラッシュダイアログを表示する。
            this._splash_dialog = new SplashDialog(this._company_name, this._application_name,
                this._software_version, this._copyrigth);
            // The splash needs the names read by InitializeField, which also sets the settings
            // folder used below.
            this._splash_dialog.Show(this);

            // スプラッシュダイアログを描画する。
            this._splash_dialog.Refresh();
            // DoEvents lets the splash paint now, since the rest of Load runs without returning to
            // the message loop.
            Application.DoEvents();

            // 設定ファイルを読み込む。
            string config_filename = Path.Combine(this._setting_data_folder, DESIGNER_CONFIG_FILE);
            // The config is read before the controls exist, so only folders and window bounds are
            // applied here; the docking layout comes from its own file later.
            if (File.Exists(config_filename)) {
                ConfigLoadFromFile(config_filename);
            }

            // メインコントロールを作成する。
            CreateMainControls();

            // ディスプレイのdpi設定を取得する
            using (Graphics g = this.CreateGraphics()) {
                // DPI is read once here and kept in DpiX and DpiY.
                this.DpiX = g.DpiX;
                this.DpiY = g.DpiY;
            }

            // メッセージキューを初期化する。
            this.NoticeQueue = new MessageManager<Notice.NoticeMessage>();

            // オリジナルカーソルを初期化する。
            this.OC = new OriginalCursors();

            // コマンドマネージャを初期化する。
            this.CM = new Command.CommandManager();
            DataModel.PaintPalette palette;
            byte main_color;
            byte sub_color;
            // CM hands back the palette and the main and sub colour indices that seed the paint
            // tool box, then starts running.
            this.CM.Initialize(out palette, out main_color, out sub_color);
            this.CM.Start();

            // 操作マネージャを初期化する。
            this.OM = new Operation.OperationManager(this);
            // OM is given this form and initialized after CM has started; the tool boxes below
            // need it.
            this.OM.Initialize();

            // 塗りツールボックスを初期化する。
            this._paint_tool_box = new UserControls.PaintToolBox(this.OM, this.OC.Picker,
                palette, main_color, sub_color);

            // 変形ツールボックスを初期化する。
            this._transform_tool_box = new UserControls.TransformToolBox(this.OM);

            // 画像リストボックスを初期化する。
            this._image_list_box = new UserControls.ImageListBox(this.OM);

            // プロパティボックスを初期化する。
            this._property_box = new PropertyGrid();

            // ドッキングウィンドウを作成する。
            CreateDockingContents();

            // Dockingレイアウトを復元する。
            string docking_filename = Path.Combine(this._setting_data_folder, DOCKING_CONFIG_FILE);
            // A saved docking layout replaces the default arrangement; without the file the
            // default left and right zones are used.
            if (File.Exists(docking_filename)) {
                this._docking_manager.LoadConfigFromFile(docking_filename);
            }
            else {
                DefaultDockingLayout();
            }

            // メインタイマーを初期化する。
            this._main_timer = new System.Windows.Forms.Timer();
            this._main_timer.Tick += new EventHandler(this.main_timer_Tick);
            // Every 30 ms the tick drains notices for up to 20 ms.
            this._main_timer.Interval = MESSAGE_PROC_INTERVAL;
            // The timer starts before OnFileNew, so notices from creating the first document are
            // processed once Load returns to the message loop.
            this._main_timer.Start();

            // 描画内容を初期化する。
            OnFileNew(this, new EventArgs());
            // The coordinate label reads n/a until the pointer moves over a view.
            UpdateStatus_Coordinate();

            // アプリケーションの情報表示を行う。
            if (this._splash_dialog != null) {
                // Holds the splash on screen for one more second before it is closed.
                Thread.Sleep(1000);

                // スプラッシュダイアログを終了する。
                this._splash_dialog.Close();
                this._splash_dialog.Dispose();
                this._splash_dialog = null;
            }
            // The title is set again after OnFileNew, showing the application name alone.
            SetFromTitle();

            // メインフォームを表示する。
            this.Show();
            this.Activate();
        }


        /// <summary>
        /// メインフォームを閉じる前の処理を行い、必要なら閉じるのを中止します。
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Cancel in the save prompt sets e.Cancel below and leaves the form open with
            // everything still running.
            if (ShowSaveMessage()) {
                // メインタイマーを停止する。
                if (this._main_timer != null) {
                    // The timer is stopped first so no MessageProc pass runs while the views and
                    // CM are torn down.
                    this._main_timer.Stop();
                }

                // 設定データフォルダが無かったら作成する
                if (!Directory.Exists(this._setting_data_folder)) {
                    // The folder is created before either settings file is written into it.
                    Directory.CreateDirectory(this._setting_data_folder);
                }

                // 設定ファイルを保存する。
                string config_filename = Path.Combine(this._setting_data_folder, DESIGNER_CONFIG_FILE);
                ConfigSaveToFile(config_filename);

                // Dockingコンテンツを保存する。
                if (this._docking_manager != null) {
                    string docking_filename = Path.Combine(this._setting_data_folder, DOCKING_CONFIG_FILE);
                    this._docking_manager.SaveConfigToFile(docking_filename);
                }

                // 画像ビューリストを破棄する。
                if (this._tab_page_list != null) {
                    this._tab_page_list.Clear();
                }

                // ビュー一覧を破棄する。
                if (this._image_tab != null) {
                    this._image_tab.TabPages.Clear();
                }

                // コマンドマネージャを停止する。
                if (this.CM != null) {
                    // 停止を通知する。
                    this.CM.Stop();
                    // Waits up to ten times 100 ms, about one second, for CM to end after Stop,
                    // and aborts it if it is still alive.
                    for (int count = 0; count < 10; count++) {
                        if (this.CM.IsAlive == false) {
                            break;
                        }
                        Thread.Sleep(100);
                    }

                    if (this.CM.IsAlive == true) {
                        this.CM.Abort();
                    }
                }
            }
            else {
                e.Cancel = true;
            }
        }


        /// <summary>
        /// メインフォームが閉じられた後の解放処理を行います。
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Dockingコンテンツを解放する。
            if (this._docking_manager != null) {
                this._docking_manager.Contents.Clear();
            }

            // スプラッシュダイアログを確実に消す。
            if (this._splash_dialog != null && this._splash_dialog.IsDisposed == false) {
                // The splash is normally disposed at the end of Load; this handles a form that
                // closes before that point.
                this._splash_dialog.Close();
                this._splash_dialog.Dispose();
            }

            // コマンドマネージャを解放する。
            if (this.CM != null) {
                // CM is disposed only here, after FormClosing has stopped it.
                this.CM.Dispose();
                this.CM = null;
            }

            // オリジナルカーソルを解放する。
            if (this.OC != null) {
                this.OC = null;
            }
        }


        /// <summary>
        /// メインフォームでのキーダウンイベント処理を行います。
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e) {
            // KeyPreview lets the form see every key first; keys reach the view handler only while
            // the selected view's drawing area has the focus.
            TabPage page = this._image_tab.SelectedTab;
            if (page != null) {
                ImageView iv = (ImageView)page.Control;
                if (iv.ViewArea.Focused == true) {
                    image_view_area_KeyDown(iv, e);
                }
            }
        }


        /// <summary>
        /// メインフォームでのキーアップイベント処理を行います。
        /// </summary>
        private void MainForm_KeyUp(object sender, KeyEventArgs e) {
            TabPage page = this._image_tab.SelectedTab;
            if (page != null) {
                ImageView iv = (ImageView)page.Control;
                if (iv.ViewArea.Focused == true) {
                    image_view_area_KeyUp(iv, e);
                }
            }
        }


        /// <summary>
        /// メインタイマーのイベント処理を行います。
        /// </summary>
        private void main_timer_Tick(object sender, EventArgs e) {
            // The loop runs MessageProc until 20 ms, the 30 ms interval less 10, have passed, but
            // leaves after 10 ms once the queue is empty; starting at TickCount 1000 it may stop
            // at 1011 with an empty queue, else at 1020.
            int tick = Environment.TickCount;
            int warning_tick = tick + 10;
            int out_tick = tick + (MESSAGE_PROC_INTERVAL - 10);
            while (tick < out_tick) {
                MessageProc();
                tick = Environment.TickCount;
                if ((tick > warning_tick) && (this.NoticeQueue.Count <= 0)) {
                    break;
                }
            }
            // All repaint requests of the pass are merged into one Refresh of the selected view,
            // then the flag is cleared.
            if (this._update_view) {
                UpdateView();
                this._update_view = false;
            }
        }
        #endregion


        #region // ６．メニュー操作
        /// <summary>
        /// Dockingコンテンツの表示イベント処理を行います。
        /// </summary>
        private void docking_manager_ContentShown(Content c, EventArgs e) {
            UpdateMenu();
        }


        /// <summary>
        /// Dockingコンテンツの非表示イベント処理を行います。
        /// </summary>
        private void docking_manager_ContentHidden(Content c, EventArgs e) {
            UpdateMenu();
        }


        /// <summary>
        /// タブページの閉じるボタン操作イベント処理を行います。
        /// </summary>
        private void image_tab_ClosePressed(object sender, EventArgs e) {
            // Only the selected tab is removed; its list item and _tab_page_list entry remain, so
            // the image can be shown again.
            if (this._image_tab.TabPages.Count > 0) {
                this._image_tab.TabPages.RemoveAt(this._image_tab.SelectedIndex);
            }
        }


        /// <summary>
        /// 表示プロパティを更新します。
        /// </summary>
        private void image_tab_SelectionChanged(object sender, EventArgs e) {
            // Menus and the property grid follow the newly selected image.
            UpdateMenu();
            UpdateProperty();
            // The refresh answers with the image's view status, which the status bar shows.
            ImageView iv = GetActiveImageView();
            if (iv != null) {
                this.OM.ViewRefresh(iv.ImageID, iv.ViewArea.ClientSize.Width, iv.ViewArea.ClientSize.Height);
            }
        }
        #endregion


        #region // ７．ビュー操作
        /// <summary>
        /// 画像ビューのマウスダウンでのイベント処理を行います。
        /// </summary>
        private void image_view_area_MouseDown(object sender, MouseEventArgs e) {
            // マウスイベントを送信する。
            this.OM.MouseDown((ImageView)sender, e);

            // 描画内容を更新する。
            this._update_view = true;
        }


        /// <summary>
        /// 画像ビューのマウスアップでのイベント処理を行います。
        /// </summary>
        private void image_view_area_MouseUp(object sender, MouseEventArgs e) {
            // マウスイベントを送信する。
            this.OM.MouseUp((ImageView)sender, e);

            // 描画内容を更新する。
            this._update_view = true;
        }


        /// <summary>
        /// 画像ビューのマウスムーブでのイベント処理を行います。
        /// </summary>
        private void image_view_area_MouseMove(object sender, MouseEventArgs e) {
            // マウスイベントを送信する。
            ImageView iv = (ImageView)sender;
            // CM converts the mouse position in view pixels to the coordinate shown in the status
            // bar.
            this.OM.MouseMove(iv, e);

            // ビュー周囲の文字列表示を行う。
            double real_x = 0.0;
            double real_y = 0.0;
            this.CM.GetRealCoordinate(iv.ImageID, e.X, e.Y, out real_x, out real_y);
            UpdateStatus_Coordinate(real_x, real_y);

            // 描画内容を更新する。
            this._update_view = true;
        }


        /// <summary>
        /// 画像ビューのマウスリーブでのイベント処理を行います。
        /// </summary>
        private void image_view_area_MouseLeave(object sender, EventArgs e) {
            // マウスイベントを送信する。
            this.OM.MouseLeave((ImageView)sender, e);

            // ビュー周囲の文字列表示を行う
            UpdateStatus_Coordinate();

            // 描画内容を更新する。
            this._update_view = true;
        }


        /// <summary>
        /// 画像ビューのマウスホィールでのイベント処理を行います。
        /// </summary>
        private void image_view_area_MouseWheel(object sender, MouseEventArgs e) {
            // マウスイベントを送信する。
            this.OM.MouseWheel((ImageView)sender, e);

            // 描画内容を更新する。
            this._update_view = true;
        }


        /// <summary>
        /// 画像ビューのキーダウンでのイベント処理を行います。
        /// </summary>
        private void image_view_area_KeyDown(object sender, KeyEventArgs e) {
            // キーイベントを送信する。
            this.OM.KeyDown((ImageView)sender, e);

            // Escape may have ended the tool, so the tool buttons follow the active operation.
            this._paint_tool_box.UpdateStatus();

            // 描画内容を更新する。
            this._update_view = true;
        }


        /// <summary>
        /// 画像ビューのキーアップでのイベント処理を行います。
        /// </summary>
        private void image_view_area_KeyUp(object sender, KeyEventArgs e) {
            // キーイベントを送信する。
            this.OM.KeyUp((ImageView)sender, e);

            // 描画内容を更新する。
            this._update_view = true;
        }


        /// <summary>
        /// 画像ビューのリサイズでのイベント処理を行います。
        /// </summary>
        private void image_view_area_Resize(object sender, EventArgs e) {
            // 描画領域更新を送信する。
            this.OM.ViewRefresh(((ImageView)sender).ImageID,
                ((ImageView)sender).ViewArea.ClientSize.Width, ((ImageView)sender).ViewArea.ClientSize.Height);

            // 描画内容を更新する。
            this._update_view = true;
        }
        #endregion
    }
}
