/*
 * Saves and loads an int array of duplicate counts as a text file, one decimal number per line, in
 * the given encoding. Both methods catch any exception, store its message in Description and
 * return false; true is returned only after the whole file was written or read. LoadFromTxt
 * replaces DuplicateCount only after every line is read, so a failed load keeps the previous
 * array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;

namespace RenveBex.FileInterface
{
    /// <summary>
    /// 複写ファイルを取り扱うクラスです。
    /// </summary>
    class DuplicateFile : FIFile
    {
        /// <summary>
        /// 複写回数を取得・設定する。
        /// </summary>
        public int[] DuplicateCount { get; set; }


        /// <summary>
        /// 複写ファイルを取り扱うクラスのデフォルトインスタンスを作成します。
        /// </summary>
        public DuplicateFile()
        {
            // Stays null until set or loaded; SaveToTxt needs it non-null.
            DuplicateCount = null;
        }

        /// <summary>
        /// 複写回数を指定して、複写ファイルを取り扱うクラスのインスタンスを作成します。
        /// </summary>
        /// <param name="duplicate_count">複写回数</param>
        public DuplicateFile(int[] duplicate_count)
        {
            DuplicateCount = duplicate_count;
        }

        /// <summary>
        /// テキストファイルタイプで、データを出力する。
        /// </summary>
        /// <param name="filename">ファイル名</param>
        /// <param name="enc">エンコーディング</param>
        /// <returns>データ出力に成功したら true が返ります。
        /// データ出力に失敗したら false が返ります。</returns>
        public bool SaveToTxt(string filename, Encoding enc)
        {
            bool result = false;

            try
            {
                // 出力先ファイルの作成とファイルを開く
                using (StreamWriter sw = new StreamWriter(filename, false, enc))
                {
                    // DuplicateCount must be set; a null array throws inside the try and ends as
                    // false with its message. The file is overwritten, and an empty array writes
                    // an empty file and returns true.
                    for (int index = 0; index < DuplicateCount.Length; index++)
                    {
                        // 複写数をファイルに出力する。
                        sw.Write(DuplicateCount[index].ToString());
                        // 改行する
                        sw.Write(Environment.NewLine);
                    }

                    // ファイルを閉じる
                    sw.Close();

                    // 成功
                    result = true;
                }
            }
            catch (Exception e)
            {
                Description = e.Message;
            }

            return result;
        }

        /// <summary>
        /// テキストファイルタイプで、データを入力する。
        /// </summary>
        /// <param name="filename">ファイル名</param>
        /// <param name="enc">エンコーディング</param>
        /// <returns>データ入力に成功したら true が返ります。
        /// データ入力に失敗したら false が返ります。</returns>
        public bool LoadFromTxt(string filename, Encoding enc)
        {
            bool result = false;

            try
            {
                using (StreamReader sr = new StreamReader(filename, enc))
                {
                    List<int> list = new List<int>();

                    while (sr.EndOfStream == false)
                    {
                        // 文字列を読込、回数値に変換して格納していく

                        string data = sr.ReadLine();
                        if (data.Length > 0)
                        {
                            int count = 0;
                            // Lines that do not parse as int, such as text or a number beyond int
                            // range, are stored as 1 instead of failing the load.
                            if (int.TryParse(data, out count) == false)
                            {
                                // 変換に失敗したら、１にする
                                count = 1;
                            }

                            list.Add(count);
                        }
                    }

                    // ファイルを閉じる
                    sr.Close();

                    // 回数値配列にコピー
                    DuplicateCount = list.ToArray();

                    // 成功
                    result = true;
                }
            }
            catch (Exception e)
            {
                // Reached on read errors such as a missing file; DuplicateCount is left unchanged.
                Description = e.Message;
            }

            return result;
        }
    }
}
