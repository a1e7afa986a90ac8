/*
 * Builds the set of mouse cursors the tools display. Default and cross come from the standard
 * system cursors, while pencil, picker and filler are loaded from .cur files embedded in the entry
 * assembly, and the eraser reuses the system cross.
 */
namespace RenveBex {
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// マウスカーソル管理クラス
    /// </summary>
    internal class OriginalCursors {
        /// <summary>
        /// 既定のカーソルを取得します。
        /// </summary>
        public Cursor Default { get; private set; }
        /// <summary>
        /// 十字カーソルを取得します。
        /// </summary>
        public Cursor Cross { get; private set; }
        /// <summary>
        /// 鉛筆カーソルを取得します。
        /// </summary>
        public Cursor Pencil { get; private set; }
        /// <summary>
        /// 消しゴムカーソルを取得します。
        /// </summary>
        public Cursor Eraser { get; private set; }
        /// <summary>
        /// The line tool shows this cursor while Ctrl alone is held over a pixel.
        /// </summary>
        public Cursor Picker { get; private set; }
        /// <summary>
        /// 塗りつぶしカーソルを取得します。
        /// </summary>
        public Cursor Filler { get; private set; }


        /// <summary>
        /// マウスカーソル管理クラスを構築します。
        /// </summary>
        public OriginalCursors() {
            Assembly ass = Assembly.GetEntryAssembly();
            // Embedded resource names are the default namespace plus the folder path, so this
            // prefix plus a file name forms each manifest resource name.
            string manifestString = "RenveBex.Resources.";
            this.Default = Cursors.Default;
            this.Cross = Cursors.Cross;
            this.Pencil = new Cursor(ass.GetManifestResourceStream(manifestString + "pencil_mono.cur"));
            this.Eraser = Cursors.Cross;
            this.Picker = new Cursor(ass.GetManifestResourceStream(manifestString + "picker_mono.cur"));
            this.Filler = new Cursor(ass.GetManifestResourceStream(manifestString + "filler_mono.cur"));
        }
    }
}
