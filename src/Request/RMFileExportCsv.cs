/*
 * A request message of kind FileExportCsv that carries the output file name, the text encoding,
 * and strings to add as the first line and the last line of the file. The constructor stores each
 * argument as given without checking it, so a null name, encoding or string reaches whoever
 * handles the request. The response manager goes to the RequestMessage base.
 */
using System.Text;

namespace RenveBex.Request
{
    using RenveBex.Notice;

    internal class RMFileExportCsv : RequestMessage
    {
        /// <summary>
        /// 出力ファイル名を取得します．
        /// </summary>
        public string FileName
        {
            get;
            private set;
        }

        /// <summary>
        /// 出力時に使用する文字エンコード方式を取得します．
        /// </summary>
        public Encoding Encode
        {
            get;
            private set;
        }

        /// <summary>
        /// 出力ファイルの一行目に追加する文字列を取得します．
        /// </summary>
        public string Prefix
        {
            get;
            private set;
        }

        /// <summary>
        /// 出力ファイルの最終行に追加する文字列を取得します．
        /// </summary>
        public string Suffix
        {
            get;
            private set;
        }

        /// <summary>
        /// 新しいインスタンスを生成します．
        /// </summary>
        public RMFileExportCsv(MessageManager<NoticeMessage> response_manager, string filename, Encoding encode, string prefix, string suffix)
            : base(response_manager)
        {
            Request = RequestCode.FileExportCsv;
            FileName = filename;
            Encode = encode;
            Prefix = prefix;
            Suffix = suffix;
        }
    }
}
