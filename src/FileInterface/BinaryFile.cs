/*
 * Moves a byte array between disk and memory, either as raw bytes or as delimited text of
 * two-digit hex values, each with an optional prefix and suffix. Every save or load method returns
 * true on success. On an exception it returns false and puts the message in Description instead of
 * throwing. LoadFromCsv reads back what SaveToCsv writes when both get the same prefix, suffix and
 * delimiter.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using Microsoft.VisualBasic.FileIO;


namespace RenveBex.FileInterface
{
internal class BinaryFile : FIFile
{

    public byte[] Binary { get; set; }

    public BinaryFile()
    {
        Binary = null;
    }

    public BinaryFile(byte[] binary)
    {
        Binary = binary;
    }

    public bool Save(string filename)
    {
        // Stays false if any step throws, for example when Binary is null, so callers check the
        // return value and read Description for the reason.
        bool result = false;
        try
        {
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                fs.SetLength(0);
                BinaryWriter bw = new BinaryWriter(fs);
                bw.Seek(0, SeekOrigin.Begin);
                bw.Write(Binary);
                bw.Close();
                fs.Close();
            }
            result = true;
        }
        catch (Exception er)
        {
            this.Description = er.Message;
        }
        return result;
    }

    public bool Load(string filename)
    {
        byte[] data = null;
        // Binary is replaced only when Read succeeds, so a failed load keeps the previous
        // contents.
        bool result = Read(filename, out data);
        if (result) { this.Binary = data; }
        return result;
    }

    public bool SaveToCsv(string filename, Encoding enc,
        String prefix, String suffix, char dlmt, int line_size)
    {
        bool result = false;
        try
        {
            using (StreamWriter sw = new StreamWriter(filename, false, enc))
            {
                // The delimiter goes before every byte but the first, so each line after a break
                // starts with it; six bytes with line_size 4, prefix "0x" and a comma give
                // 0x00,0x01,0x02,0x03 then ,0x04,0x05.
                for (int i = 0; i < Binary.Length; i++)
                {
                    if (i > 0) { sw.Write(dlmt); }
                    sw.Write(prefix + Binary[i].ToString("X2") + suffix);
                    // A line_size of zero makes this modulo throw, which the catch turns into a
                    // false result.
                    if ((i + 1) % line_size == 0)
                    {
                        sw.Write(Environment.NewLine);
                    }
                }
                sw.Close();
            }
            result = true;
        }
        catch (Exception er)
        {
            this.Description = er.Message;
        }
        return result;
    }

    public bool LoadFromCsv(string filename, Encoding enc,
        String prefix, String suffix, char dlmt)
    {
        bool result = false;
        try
        {
            using (TextFieldParser tfp = new TextFieldParser(filename, enc))
            {
                tfp.TextFieldType = FieldType.Delimited;
                tfp.SetDelimiters(dlmt.ToString());
                tfp.HasFieldsEnclosedInQuotes = false;
                tfp.TrimWhiteSpace = false;
                List<byte> data = new List<byte>();
                int affix_length = prefix.Length + suffix.Length;
                while (!tfp.EndOfData)
                {
                    String[] fields = tfp.ReadFields();
                    foreach (String element in fields)
                    {

                        // Fields no longer than prefix and suffix together are skipped, which
                        // drops the empty field before a line's leading delimiter.
                        if (element.Length > affix_length)
                        {
                            String hex = element;
                            if (prefix.Length > 0)
                            {
                                // Each affix is removed only when it matches, so "0xFF" with
                                // prefix "0x" becomes "FF" and parses to 255.
                                if (hex.Substring(0, prefix.Length)
                                    == prefix)
                                {
                                    hex = hex.Substring(prefix.Length);
                                }
                            }
                            if (suffix.Length > 0)
                            {
                                int sf_num = hex.Length - suffix.Length;
                                if (hex.Substring(sf_num) == suffix)
                                {
                                    hex = hex.Substring(0, sf_num);
                                }
                            }
                            // A field that is not valid hex still adds a byte, because TryParse
                            // leaves item at 0 when it fails.
                            Byte item = 0;
                            Byte.TryParse(hex, System.Globalization.NumberStyles.HexNumber,
                                null, out item);
                            data.Add(item);
                        }
                    }
                }
                // Input with no usable fields returns false and leaves Binary unchanged.
                if (data.Count > 0)
                {
                    Binary = data.ToArray();
                    result = true;
                }
                tfp.Close();
            }
        }
        catch (Exception er)
        {
            this.Description = er.Message;
        }
        return result;
    }
}
}
