namespace RenveBex {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder というクラスを
    // ResGen または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenveBex.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   CSV ファイル (*.csv) |*.csv|全てのファイル (*.*) |*.* に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILE_FILTER_DATA {
            get {
                return ResourceManager.GetString("FILE_FILTER_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すべてのファイル (*.*) |*.* に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FILE_FILTER_OTHER {
            get {
                return ResourceManager.GetString("FILE_FILTER_OTHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} が見つかりませんでした. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string FORMAT_NOT_FOUND {
            get {
                return ResourceManager.GetString("FORMAT_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   編集(_E) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_EDIT {
            get {
                return ResourceManager.GetString("MENU_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コピー(_T) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_EDIT_COPY {
            get {
                return ResourceManager.GetString("MENU_EDIT_COPY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   削除(_D) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_EDIT_DELETE {
            get {
                return ResourceManager.GetString("MENU_EDIT_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   貼り付け(_P) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_EDIT_PASTE {
            get {
                return ResourceManager.GetString("MENU_EDIT_PASTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   やり直し(_R) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_EDIT_REDO {
            get {
                return ResourceManager.GetString("MENU_EDIT_REDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   元に戻す(_U) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_EDIT_UNDO {
            get {
                return ResourceManager.GetString("MENU_EDIT_UNDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイル(_F) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_FILE {
            get {
                return ResourceManager.GetString("MENU_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終了(_X) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_FILE_EXIT {
            get {
                return ResourceManager.GetString("MENU_FILE_EXIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エクスポート(_T) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_FILE_EXPORT {
            get {
                return ResourceManager.GetString("MENU_FILE_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インポート(_I) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_FILE_IMPORT {
            get {
                return ResourceManager.GetString("MENU_FILE_IMPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   新規作成(_N) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_FILE_NEW {
            get {
                return ResourceManager.GetString("MENU_FILE_NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   開く(_O) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_FILE_OPEN {
            get {
                return ResourceManager.GetString("MENU_FILE_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   上書き保存(_S) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_FILE_SAVE {
            get {
                return ResourceManager.GetString("MENU_FILE_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名前を付けて保存(_A) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_FILE_SAVE_AS {
            get {
                return ResourceManager.GetString("MENU_FILE_SAVE_AS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘルプ(_H) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_HELP {
            get {
                return ResourceManager.GetString("MENU_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アプリケーションの情報(_A) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_HELP_ABOUT {
            get {
                return ResourceManager.GetString("MENU_HELP_ABOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘルプ(_H) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_HELP_HELP {
            get {
                return ResourceManager.GetString("MENU_HELP_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オプション(_T) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_TOOL {
            get {
                return ResourceManager.GetString("MENU_TOOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オプション(_O) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_TOOL_OPTION {
            get {
                return ResourceManager.GetString("MENU_TOOL_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ディスプレイ設定(_S) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_TOOL_POV_SETTING {
            get {
                return ResourceManager.GetString("MENU_TOOL_POV_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アニメーション(ビューワー)(_A) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_TOOL_VIEWER {
            get {
                return ResourceManager.GetString("MENU_TOOL_VIEWER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アニメーション(設定)(_Q) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_TOOL_WRITER {
            get {
                return ResourceManager.GetString("MENU_TOOL_WRITER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ビュー(&amp;V) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW {
            get {
                return ResourceManager.GetString("MENU_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   丸レイアウト(_A) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_CIRCLE_LAYOUT {
            get {
                return ResourceManager.GetString("MENU_VIEW_CIRCLE_LAYOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デフォルトフォーム(_Q) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_DEFAULT_FORM_LAYOUT {
            get {
                return ResourceManager.GetString("MENU_VIEW_DEFAULT_FORM_LAYOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サイズを合わせる(_C) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_FIT_SIZE {
            get {
                return ResourceManager.GetString("MENU_VIEW_FIT_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   イメージ一覧(_M) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_IMAGE_LIST {
            get {
                return ResourceManager.GetString("MENU_VIEW_IMAGE_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   左側を表示(_L) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_LEFT_SIDE {
            get {
                return ResourceManager.GetString("MENU_VIEW_LEFT_SIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   描画ツールバー(_D) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_PAINT_TOOL {
            get {
                return ResourceManager.GetString("MENU_VIEW_PAINT_TOOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロパティ(_R) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_PROPERTY {
            get {
                return ResourceManager.GetString("MENU_VIEW_PROPERTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   四角レイアウト(_S) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_RECTANGLE_LAYOUT {
            get {
                return ResourceManager.GetString("MENU_VIEW_RECTANGLE_LAYOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   右側を表示(_R) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_RIGHT_SIDE {
            get {
                return ResourceManager.GetString("MENU_VIEW_RIGHT_SIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換ツールバー(_T) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_TRANSFORM_TOOL {
            get {
                return ResourceManager.GetString("MENU_VIEW_TRANSFORM_TOOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   重ねて表示(_T) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_TRANSLUCENT {
            get {
                return ResourceManager.GetString("MENU_VIEW_TRANSLUCENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ズームイン(_I) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_ZOOM_IN {
            get {
                return ResourceManager.GetString("MENU_VIEW_ZOOM_IN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ズームアウト(O) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MENU_VIEW_ZOOM_OUT {
            get {
                return ResourceManager.GetString("MENU_VIEW_ZOOM_OUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの内容が壊れている可能性があります. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_CORRUPTED {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_CORRUPTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エクスポートに失敗しました. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_EXPORT_ERROR {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_EXPORT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エクスポートが正常に完了しました. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_EXPORT_NORMAL {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_EXPORT_NORMAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インポートに失敗しました. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_IMPORT_ERROR {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_IMPORT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インポートが正常に完了しました. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_IMPORT_NORMAL {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_IMPORT_NORMAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの読み込みに失敗しました. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_LOAD_ERROR {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_LOAD_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの読み込みが正常に完了しました. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_LOAD_NORMAL {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_LOAD_NORMAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの保存に失敗しました. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_SAVE_ERROR {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_SAVE_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの保存が正常に完了しました. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_FILE_SAVE_NORMAL {
            get {
                return ResourceManager.GetString("MESSAGE_FILE_SAVE_NORMAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘルプファイルが見つかりませんでした. に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_HELP_NOT_FOUND {
            get {
                return ResourceManager.GetString("MESSAGE_HELP_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変更を保存しますか? に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string MESSAGE_SAVE_CHANGES {
            get {
                return ResourceManager.GetString("MESSAGE_SAVE_CHANGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   初期化中… に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string STATUS_INITIALIZING {
            get {
                return ResourceManager.GetString("STATUS_INITIALIZING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   読み込み中… に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string STATUS_LOADING {
            get {
                return ResourceManager.GetString("STATUS_LOADING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   描画処理中… に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string STATUS_PREPARING {
            get {
                return ResourceManager.GetString("STATUS_PREPARING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エクスポート に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_EXPORT {
            get {
                return ResourceManager.GetString("TITLE_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プレビュー に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_IMAGE {
            get {
                return ResourceManager.GetString("TITLE_IMAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   イメージ一覧 に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_IMAGE_LIST {
            get {
                return ResourceManager.GetString("TITLE_IMAGE_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インポート に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_IMPORT {
            get {
                return ResourceManager.GetString("TITLE_IMPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ディスプレイ設定 に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_PAINT {
            get {
                return ResourceManager.GetString("TITLE_PAINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   描画ツールバー に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_PAINT_TOOL {
            get {
                return ResourceManager.GetString("TITLE_PAINT_TOOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロパティ に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_PROPERTY {
            get {
                return ResourceManager.GetString("TITLE_PROPERTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換 に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_TRANSFORM {
            get {
                return ResourceManager.GetString("TITLE_TRANSFORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換ツールバー に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TITLE_TRANSFORM_TOOL {
            get {
                return ResourceManager.GetString("TITLE_TRANSFORM_TOOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   やり直し (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_EDIT_REDO {
            get {
                return ResourceManager.GetString("TOOL_EDIT_REDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   元に戻す (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_EDIT_UNDO {
            get {
                return ResourceManager.GetString("TOOL_EDIT_UNDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   新規作成 (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_FILE_NEW {
            get {
                return ResourceManager.GetString("TOOL_FILE_NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   開く (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_FILE_OPEN {
            get {
                return ResourceManager.GetString("TOOL_FILE_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   上書き保存 (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_FILE_SAVE {
            get {
                return ResourceManager.GetString("TOOL_FILE_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アニメーション(設定) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_TOOL_WRITER {
            get {
                return ResourceManager.GetString("TOOL_TOOL_WRITER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   丸レイアウト (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_VIEW_CIRCLE_LAYOUT {
            get {
                return ResourceManager.GetString("TOOL_VIEW_CIRCLE_LAYOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サイズを合わせる (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_VIEW_FIT_SIZE {
            get {
                return ResourceManager.GetString("TOOL_VIEW_FIT_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   左側を表示 (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_VIEW_LEFT_SIDE {
            get {
                return ResourceManager.GetString("TOOL_VIEW_LEFT_SIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   四角レイアウト (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_VIEW_RECTANGLE_LAYOUT {
            get {
                return ResourceManager.GetString("TOOL_VIEW_RECTANGLE_LAYOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   右側を表示 (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_VIEW_RIGHT_SIDE {
            get {
                return ResourceManager.GetString("TOOL_VIEW_RIGHT_SIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   重ねて表示 (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_VIEW_TRANSLUCENT {
            get {
                return ResourceManager.GetString("TOOL_VIEW_TRANSLUCENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ズームイン (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_VIEW_ZOOM_IN {
            get {
                return ResourceManager.GetString("TOOL_VIEW_ZOOM_IN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ズームアウト (ツールチップ) に類似している型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TOOL_VIEW_ZOOM_OUT {
            get {
                return ResourceManager.GetString("TOOL_VIEW_ZOOM_OUT", resourceCulture);
            }
        }
    }
}
