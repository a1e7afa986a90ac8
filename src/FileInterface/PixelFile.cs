/*
 * Holds a block of bytes and moves it to and from disk, either as a raw binary file or as
 * delimited text in which each byte is written as two hex digits framed by a prefix and suffix.
 * The save methods and the CSV loader catch exceptions, store the message in Description and
 * return false, so callers check the return value and read Description on failure. Both loaders
 * replace Binary only on success and leave the old bytes otherwise.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Microsoft.VisualBasic.FileIO;
using System.Globalization;

namespace RenveBex.FileInterface
{
    class PixelFile : FIFile
    {
        public byte[] Binary { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PixelFile()
        {
            Binary = null;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PixelFile(byte[] binary)
        {
            Binary = binary;
        }

        /// <summary>
        /// 保存(バイナリ)
        /// </summary>
        public bool SaveToBin(string filename)
        {
            bool ret = false;

            try
            {
                // FileMode.Create replaces any existing file. A null Binary makes Write throw,
                // which the catch turns into a false return with the message kept.
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                {
                    fs.SetLength(0);

                    BinaryWriter writer = new BinaryWriter(fs);
                    writer.Seek(0, SeekOrigin.Begin);
                    writer.Write(Binary);
                    writer.Close();
                    fs.Close();

                    ret = true;
                }
            }
            catch (Exception ex)
            {
                Description = ex.Message;
            }

            return ret;
        }

        /// <summary>
        /// 読込み(バイナリ)
        /// </summary>
        public bool LoadFromBin(string filename)
        {
            byte[] dat = null;
            // Read hands the file's bytes back through dat; Binary is left unchanged unless Read
            // succeeds.
            bool ret = Read(filename, out dat);

            if (ret == true)
            {
                Binary = dat;
            }

            return ret;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public bool SaveToCsv(
            string filename, Encoding enc, string prefix, string suffix, char dlmt, int line_size)
        {
            bool ret = false;

            try
            {
                using (StreamWriter sw = new StreamWriter(filename, false, enc))
                {
                    // An empty Binary writes an empty file and still returns true. A line_size of
                    // 0 makes the modulo throw DivideByZeroException once there is data, which is
                    // caught and reported as failure.
                    for (int idx = 0; idx < Binary.Length; idx++)
                    {
                        if (idx > 0)
                        {
                            sw.Write(dlmt);
                        }

                        // X2 gives two upper-case hex digits, so byte 10 becomes 0A, and with
                        // prefix 0x and an empty suffix it is written as 0x0A.
                        sw.Write(prefix + Binary[idx].ToString("X2") + suffix);

                        // The newline follows a value, but the delimiter is written before the
                        // next value, so every later line begins with the delimiter. With
                        // line_size 4 and five bytes, the file holds 0x0A,0xFF,0x01,0x02, then a
                        // newline, then ,0x03.
                        if (((idx + 1) % line_size) == 0)
                        {
                            sw.Write(Environment.NewLine);
                        }
                    }

                    sw.Close();

                    ret = true;
                }
            }
            catch (Exception ex)
            {
                Description = ex.Message;
            }

            return ret;
        }

        /// <summary>
        /// 読込み
        /// </summary>
        public bool LoadFromCsv(
            string filename, Encoding enc, string prefix, string suffix, char dlmt)
        {
            bool ret = false;

            try
            {
                using (TextFieldParser tf = new TextFieldParser(filename, enc))
                {
                    tf.TextFieldType = FieldType.Delimited;
                    tf.SetDelimiters(dlmt.ToString());
                    // Quotes are taken literally and spaces are kept, so a field must match the
                    // prefix and suffix exactly.
                    tf.HasFieldsEnclosedInQuotes = false;
                    tf.TrimWhiteSpace = false;

                    List<byte> ary = new List<byte>();

                    int affix_length = prefix.Length + suffix.Length;

                    while (!tf.EndOfData)
                    {
                        string[] line = tf.ReadFields();

                        foreach (string item in line)
                        {
                            // Fields no longer than prefix and suffix together are skipped. This
                            // drops the empty field at the start of each later line written by
                            // SaveToCsv, and it keeps the Substring calls below in range.
                            if (item.Length > affix_length)
                            {
                                string str = item;

                                // The prefix and suffix are removed only where they match; with
                                // prefix 0x and suffix h, the field 0x1Fh becomes 1F and then byte
                                // 31.
                                if ((prefix.Length > 0)&&(str.Substring(0, prefix.Length) == prefix))
                                {
                                    str = str.Substring(prefix.Length);
                                }

                                if (suffix.Length > 0)
                                {
                                    int idx = str.Length - suffix.Length;

                                    if (str.Substring(idx) == suffix)
                                    {
                                        str = str.Substring(0, idx);
                                    }
                                }

                                byte unit = 0;
                                // TryParse leaves unit at 0 when the text is not a hex byte, for
                                // example 100 or zz, and that 0 is still added to the result.
                                byte.TryParse(str, NumberStyles.HexNumber, null, out unit);


                                ary.Add(unit);
                            }
                        }
                    }

                    // A file with no usable field returns false and keeps the previous Binary.
                    if (ary.Count > 0)
                    {
                        Binary = ary.ToArray();

                        ret = true;
                    }

                    tf.Close();
                }
            }
            catch (Exception ex)
            {
                Description = ex.Message;
            }

            return ret;
        }
    }
}
