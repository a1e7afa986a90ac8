/*
 * Reads and writes a binary file made of consecutive blocks, each block holding a list of tagged
 * items. FIFile loads a whole file into memory and records any caught exception message in
 * Description. FIBlockedFile and DataFile walk that buffer block by block, and DataFile sorts
 * blocks by tag into header, thumbnail, image list, animation and POV slots, with everything else
 * going to Unknown. FIBlock and FIItem each parse themselves from a byte array at an offset and
 * report a Size, which callers add to the offset to find the next block or item. ToByteArray
 * writes the same layout back, with numbers in the machine's byte order through BitConverter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RenveBex.FileInterface
{
    /// <summary>
    /// Base for the file types. Description starts empty and afterwards holds the message of the
    /// last exception caught by Read, Save or Load.
    /// </summary>
    internal abstract class FIFile
    {
        public string Description { get; protected set; }
        
        public FIFile()
        {
            Description = "";
        }

        /// <summary>
        /// Reads the whole file into buffer in chunks of at most 1024 bytes, advancing by what each
        /// Read call actually returned. It returns true only when the file opened, was read, and is
        /// not empty; an empty file gives a zero-length buffer and false. On an exception it
        /// returns false with the message in Description, and buffer is null if the failure came
        /// before allocation.
        /// </summary>
        public bool Read(string filename, out byte[] buffer)
        {
            bool is_success = false;
            buffer = null;
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    int fileLength = (int)fs.Length;
                    buffer = new byte[fileLength];
                    int startIndex = 0;
                    int requestLength = fileLength;
                    while(requestLength > 0)
                    {
                        int readLength = fs.Read(buffer, startIndex, Math.Min(1024, requestLength));
                        startIndex += readLength;
                        requestLength -= readLength;
                    }
                    is_success = fileLength > 0;
                }
            }
            catch(Exception e)
            {
                Description = e.Message;
                is_success = false;
            }
            return is_success;
        }       
    }

    /// <summary>
    /// Adds block walking on top of FIFile. Unknown collects the blocks that DataFile.Load does not
    /// place in a named slot.
    /// </summary>
    internal abstract class FIBlockedFile : FIFile
    {
        public FICollection<FIBlock> Unknown { get; set; }

        public FIBlockedFile()
        {
            Unknown = new FICollection<FIBlock>();
        }

        /// <summary>
        /// Returns the first block whose tag equals blockExtension, or null when the file cannot be
        /// read or no block matches. Tags are compared with their NUL bytes removed, so a
        /// three-letter tag such as "IMG" matches as written. Parsing stops at the match, so later
        /// blocks are never decoded.
        /// </summary>
        public FIBlock LoadBlock(string filename, string blockExtension)
        {
            FIBlock blk = null;

            byte[] buf = null;
            if (Read(filename, out buf))
            {
                int seek = 0;
                while (seek < buf.Length)
                {
                    FIBlock b = new FIBlock(buf, seek);
                    // The next block begins right after this one, at the offset given by this
                    // block's computed Size.
                    seek += b.Size;
                    if (b.Extension == blockExtension)
                    {
                        blk = b;
                        break;
                    }
                }
            }                    

            return blk;
        }
    }

    /// <summary>
    /// Layout of the application's data file: one slot each for the header, thumbnail, animation
    /// and POV blocks, plus any number of image blocks.
    /// </summary>
    internal class DataFile : FIBlockedFile
    {
        /// <summary>
        /// The BLK_ and ITM_ tags are at most three bytes long, so each fits the four-byte tag
        /// field and is padded with one NUL when written.
        /// </summary>
        public const string BLK_APD = "APD";
        public const string BLK_THM = "THM";
        public const string BLK_IMG = "IMG";
        public const string BLK_ANI = "ANI";
        public const string BLK_POV = "POV";

        public const string ITM_VER = "ver";
        public const string ITM_BMP = "bmp";
        public const string ITM_ID = "id";
        public const string ITM_NAME = "nm";
        public const string ITM_DUPCNT = "dup";
        public const string ITM_PIXEL = "pxl";
        public const string ITM_SEQ = "seq";
        public const string ITM_ROWCNT = "rct";
        public const string ITM_COLCNT = "cct";
        public const string ITM_ROWPIT = "rpt";
        public const string ITM_COLPIT = "cpt";
        public const string ITM_OFFSET = "ofs";

        public const string FILE_VERSION = "1.00";

        public FIBlock Header { get; set; }

        public FIBlock Thumbnail { get; set; }

        public FICollection<FIBlock> Images { get; set; }

        public FIBlock Animation { get; set; }

        public FIBlock POV { get; set; }

        public DataFile()
        {
            Header = null;
            Thumbnail = null;
            Images = new FICollection<FIBlock>();
            Animation = null;
            POV = null;
        }

        /// <summary>
        /// Writes the blocks in the fixed order header, thumbnail, images, animation, POV, skipping
        /// null ones; blocks in Unknown are not written. FileMode.Create truncates an existing file
        /// first. Returns true only if at least one byte was written. On an exception it stores the
        /// message in Description and returns false, and part of the file may already be written.
        /// </summary>
        public bool Save(string filename)
        {
            bool is_success = false;
            int total_size = 0;
            try 
            {
                using (FileStream f = new FileStream(filename, FileMode.Create, FileAccess.Write))
                {
                    byte[] data;
                    if (Header != null)
                    {
                        data = Header.ToByteArray();
                        f.Write(data, 0, data.Length);
                        total_size += data.Length;
                    }
                    if (Thumbnail != null)
                    {
                        data = Thumbnail.ToByteArray();
                        f.Write(data, 0, data.Length);
                        total_size += data.Length;
                    }
                    foreach (FIBlock b in Images)
                    {
                        data = b.ToByteArray();
                        f.Write(data, 0, data.Length);
                        total_size += data.Length;
                    }
                    if (Animation != null)
                    {
                        data = Animation.ToByteArray();
                        f.Write(data, 0, data.Length);
                        total_size += data.Length;
                    }
                    if (POV != null)
                    {
                        data = POV.ToByteArray();
                        f.Write(data, 0, data.Length);
                        total_size += data.Length;
                    }
                    f.Close();
                    is_success = total_size > 0;
                }
            }
            catch (Exception e)
            {
                this.Description = e.Message;
            }

            return is_success;
        }

        /// <summary>
        /// Fills this instance without clearing it first. Each single slot takes a block only while
        /// it is still null, so a repeated tag goes to Unknown; on a second Load into the same
        /// object, every such block goes there. IMG blocks are always appended to Images in file
        /// order. Returns Read's result, or false with Description set when block parsing throws,
        /// for example on a truncated buffer.
        /// </summary>
        public bool Load(string filename)
        {
            byte[] buf = null;
            bool is_success = false;
            try
            {
                is_success = Read(filename, out buf);
                if (is_success)
                {
                    int seek = 0;
                    while (seek < buf.Length)
                    {
                        FIBlock b = new FIBlock(buf, seek);
                        seek += b.Size;
                        switch (b.Extension)
                        {
                            case BLK_APD:
                                if (Header == null) { Header = b; }
                                else { Unknown.Add(b); }
                                break;
                            case BLK_THM:
                                if (Thumbnail == null) { Thumbnail = b; }
                                else { Unknown.Add(b); }
                                break;
                            case BLK_IMG:
                                Images.Add(b);
                                break;
                            case BLK_ANI:
                                if (Animation == null) { Animation = b; }
                                else { Unknown.Add(b); }
                                break;
                            case BLK_POV:
                                if (POV == null) { POV = b; }
                                else { Unknown.Add(b); }
                                break;
                            default:
                                Unknown.Add(b);
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Description = e.Message;
                is_success = false;
            }
            return is_success;
        }
    }

    /// <summary>
    /// 不定長属性データ（四文字以上の属性拡張子を使用する場合は分割してください。）
    /// </summary>
    internal class FIItem : IBinaryData
    {
        /// <summary>
        /// On-disk item layout: 4 tag bytes, a 4-byte Size, a 4-byte ValueSize, the value bytes,
        /// then zeros up to Size. Items built by the constructors get a Size that is a multiple of
        /// DATA_BOUNDARY.
        /// </summary>
        const int EXTENSION_LENGTH = 4;
        const int SIZE_LENGTH = 4;
        const int VALUE_SIZE_LENGTH = 4;
        const int DATA_BOUNDARY = 8;

        public string Extension { get; private set; }

        /// <summary>
        /// Size is the padded total length of the item on disk; ValueSize is the unpadded length of
        /// the value.
        /// </summary>
        public int Size { get; private set; }

        public int ValueSize { get; private set; }

        private List<byte> _value;
        public byte[] Value
        {
            get
            {
                // Returns a new array on each call, so changes to the returned array do not reach
                // the item.
                return _value.ToArray();
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="extension">属性拡張子</param>
        /// <param name="value">値</param>
        public FIItem(string extension, byte[] value)
        {
            Extension = extension;
            _value = new List<byte>(value);
            SetSize();
        }

        /// <summary>
        /// The numeric constructors store the BitConverter bytes: 4 for int and uint, 8 for double.
        /// The string constructor stores UTF-8 bytes with no terminator, so ValueSize counts bytes,
        /// not characters.
        /// </summary>
        public FIItem(string extension, int value)
        {
            Extension = extension;
            _value = new List<byte>(BitConverter.GetBytes(value));
            SetSize();
        }

        public FIItem(string extension, uint value)
        {
            Extension = extension;
            _value = new List<byte>(BitConverter.GetBytes(value));
            SetSize();
        }

        public FIItem(string extension, double value)
        {
            Extension = extension;
            _value = new List<byte>(BitConverter.GetBytes(value));
            SetSize();
        }

        public FIItem(string extension, string value)
        {
            Extension = extension;
            _value = new List<byte>(Encoding.UTF8.GetBytes(value));
            SetSize();
        }

        /// <summary>
        /// Parses an item at index. Size and ValueSize are taken from the stream rather than
        /// recomputed, and callers skip the padding after the value by advancing by Size. A source
        /// shorter than index + 12 + ValueSize throws.
        /// </summary>
        public FIItem(byte[] source, int index)
        {
            // 属性拡張子(四文字以上は切り捨てています。)
            Extension = Encoding.UTF8.GetString(source, index, EXTENSION_LENGTH).Replace("\0", "");
            index += EXTENSION_LENGTH;

            // Itemサイズ
            this.Size = BitConverter.ToInt32(source, index);
            index += SIZE_LENGTH;

            // 値のサイズ
            this.ValueSize = BitConverter.ToInt32(source, index);
            index += VALUE_SIZE_LENGTH;

            // 値
            this._value = new List<byte>(this.ValueSize);
            for (int i = 0; i < this.ValueSize; ++i)
            {
                _value.Add(source[index++]);
            }
        }

        /// <summary>
        /// The GetValueTo methods decode from the first value byte. A value shorter than the type
        /// (4 bytes for int and uint, 8 for double) makes BitConverter throw; longer values are
        /// read only from their leading bytes.
        /// </summary>
        public int GetValueToInt()
        {
            return BitConverter.ToInt32(_value.ToArray(), 0);
        }

        public uint GetValueToUInt()
        {
            return BitConverter.ToUInt32(_value.ToArray(), 0);
        }

        public double GetValueToDouble()
        {
            return BitConverter.ToDouble(_value.ToArray(), 0);
        }

        public string GetValueToString()
        {
            return Encoding.UTF8.GetString(_value.ToArray());
        }

        public byte[] ToByteArray()
        {
            List<byte> buf = new List<byte>(Encoding.UTF8.GetBytes(Extension));
            // ブロック名はExtentionFourの大きさに切り詰められています。
            if (buf.Count > EXTENSION_LENGTH) { buf.RemoveRange(EXTENSION_LENGTH, buf.Count - EXTENSION_LENGTH); }
            // 指定拡張子が4に満たない場合はstringなのでnullで埋める。
            while (buf.Count < EXTENSION_LENGTH) { buf.Add(0); }
            // Writes the stored Size and ValueSize, then the value, then zero padding up to Size.
            // An item parsed from a file is therefore written back at its original length.
            buf.AddRange(BitConverter.GetBytes(Size));
            buf.AddRange(BitConverter.GetBytes(ValueSize));
            buf.AddRange(_value);
            while (buf.Count < Size) { buf.Add(0); }
            return buf.ToArray();
        }

        /// <summary>
        /// Worked values: an int gives 12 + 4 = 16, already a multiple of 8. The string "abc" gives
        /// 15, remainder 7, so one pad byte makes 16. A double gives 20, remainder 4, padded to 24.
        /// </summary>
        private void SetSize()
        {
            ValueSize = _value == null ? 0 : _value.Count;

            // 基本
            Size = EXTENSION_LENGTH + SIZE_LENGTH + VALUE_SIZE_LENGTH + ValueSize;

            // 後は、ブロック間の間は「DATA_BOUNDARY」バイトを境界とする。
            int mod = Size % DATA_BOUNDARY;
            Size += mod > 0 ? DATA_BOUNDARY - mod : 0;
        }
    }

    /// <summary>
    /// 属性データブロック
    /// </summary>
    internal class FIBlock : IBinaryData
    {
        /// <summary>
        /// Block header layout: 4 tag bytes, a 4-byte size, a 2-byte item count and 6 reserved zero
        /// bytes, 16 bytes in all, followed by the items.
        /// </summary>
        const int EXTENSION_LENGTH = 4;
        const int SIZE_LENGTH = 4;
        const int ITEM_COUNT_LENGTH = 2;
        const int RESERVE_LENGTH = 6;

        public string Extension { get; private set; }

        /// <summary>
        /// Recomputed on each access as the 16 header bytes plus Items.Size, so adding or removing
        /// items changes the value written and the offset at which the next block is read.
        /// </summary>
        public int Size
        {
            get
            {
                return EXTENSION_LENGTH + SIZE_LENGTH + ITEM_COUNT_LENGTH + RESERVE_LENGTH + Items.Size;
            }
        }

        /// <summary>
        /// Cast to short to match the two bytes written for the count.
        /// </summary>
        public short ItemCount
        {
            get
            {
                return (short)Items.Count;
            }
        }

        public FICollection<FIItem> Items { get; private set; }

        public FIBlock(string extension)
        {
            Extension = extension;
            Items = new FICollection<FIItem>();
        }

        /// <summary>
        /// Parses a block at index. The stored size only decides whether items are parsed: with an
        /// empty tag or a non-positive size, no items are read even if item_count is nonzero, and
        /// Size then comes out as 16. Otherwise items are read in sequence, each advancing index by
        /// its own Size.
        /// </summary>
        public FIBlock(byte[] source, int index)
        {
            Extension = Encoding.UTF8.GetString(source, index, EXTENSION_LENGTH).Replace("\0", "");
            index += EXTENSION_LENGTH;

            int sz = BitConverter.ToInt32(source, index);
            index += SIZE_LENGTH;

            int item_count = BitConverter.ToInt16(source, index);
            index += (ITEM_COUNT_LENGTH + RESERVE_LENGTH);

            Items = new FICollection<FIItem>();
            if (Extension.Length > 0 && sz > 0)
            {
                for (int i = 0; i < item_count; ++i)
                {
                    FIItem item = new FIItem(source, index);
                    index += item.Size;
                    Items.Add(item);
                }        
            }
        }

        public byte[] ToByteArray()
        {
            List<byte> buf = new List<byte>(Encoding.UTF8.GetBytes(Extension));
            // ブロック名はExtentionFourの大きさに切り詰められています。
            if (buf.Count > EXTENSION_LENGTH) { buf.RemoveRange(EXTENSION_LENGTH, buf.Count - EXTENSION_LENGTH); }
            // 指定拡張子が4に満たない場合はstringなのでnullで埋める。
            while (buf.Count < EXTENSION_LENGTH) { buf.Add(0); }
            // Writes the computed Size, the two-byte item count and six reserved zeros, then each
            // item's padded bytes in collection order.
            buf.AddRange(BitConverter.GetBytes(Size));
            buf.AddRange(BitConverter.GetBytes(ItemCount));
            for(int i = 0; i < RESERVE_LENGTH; ++i){ buf.Add(0); }
            foreach (FIItem item in Items)
            {
                buf.AddRange(item.ToByteArray());
            }
            return buf.ToArray();
        }
    }
}
