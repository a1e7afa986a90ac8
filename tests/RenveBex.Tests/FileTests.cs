/*
 * Drives the file requests through a CommandManager run by Harness. It checks the results through
 * CM queries, the notice stream and the files written to a temp folder that each test gets for
 * itself. Each test posts requests in the order the menus do, then uses WaitFor to skip ahead to
 * the notice it needs. The worker handles requests in posting order, so waiting for a later notice
 * (Sync) means every earlier request has been handled. Round trips are checked in both directions:
 * a saved document opened again, exported frames imported back, and hand-built files read in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using RenveBex.FileInterface;
using RenveBex.Notice;
using RenveBex.Request;
using Xunit;

namespace RenveBex.Tests
{
    /// <summary>
    /// File jobs as MainForm/OperationManager post them: New, Open, Save, Import and Export.
    /// </summary>
    public class FileTests : IDisposable
    {
        /// <summary>
        /// Frame geometry that the CSV and binary layouts follow: 256 rows of 24 columns, each row
        /// stored in 9 bytes, so one frame is 256 * 9 = 2304 bytes.
        /// </summary>
        const int Rows = 256;
        const int Columns = 24;
        /// <summary>
        /// As the test data lay it out, bytes 0-2 cover columns 16-23, bytes 3-5 columns 8-15 and
        /// bytes 6-8 columns 0-7. Within a triple the bytes are centre, right, left, and a column's
        /// bit is 1 &lt;&lt; (column % 8); column 23 is bit 128 of byte 2.
        /// </summary>
        const int RowBytes = 9;   // three chips, three bytes each

        /// <summary>
        /// A fresh folder per instance; xUnit builds a new instance for each test, so no test sees
        /// another test's files.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "renvebex-file-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// CSV and .dup files are written and read in this encoding, and the same Encoding object
        /// is handed to the import and export requests so both sides agree.
        /// </summary>
        readonly Encoding _shift_jis = Encoding.GetEncoding("Shift_JIS");

        public FileTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // Recursive delete, because the tests leave .apd, .csv, .bin and .dup files in the
            // folder.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void NewAfterEditsGivesOneBlankImageAgain()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                // Paints colour 7 at row 12, column 3 and decides it, so the document holds a
                // non-blank pixel and reads as changed before New.
                h.Run(new RMPaintDot(h.Notices, id, Harness.Width, Harness.Height, 12, 3, 7), id);
                AddImage(h);
                Assert.True(h.CM.IsUpdated());

                NewAsTheMenuDoes(h);
                // WaitFor drops older notices; the progress notice must come first, then an image
                // list holding only a blank Image(1) again.
                Assert.Equal(NoticeCode.ProgressShow, h.WaitFor<NMProgressShow>().Notice);
                ImageDataInfo[] added = h.WaitFor<NMImageAdd>().ImageInfo;
                Assert.Equal(new[] { "Image(1)" }, added.Select(i => i.ImageName));
                Assert.Equal(0, h.CM.GetPixelColorIndex(added[0].ImageID, 12, 3));
                // Sync waits until the RMDataSaved posted after RMFileNew has also been handled,
                // so the flag and undo checks see both requests.
                Sync(h, added[0].ImageID);
                Assert.False(h.CM.IsUpdated());
                Assert.False(h.CM.CanUndo());
            }
        }

        [Fact]
        public void SaveThenOpenGivesTheDocumentBack()
        {
            string apd = PathOf("walk.apd");
            using (Harness h = new Harness())
            {
                // Three images, the first removed and the other two reversed, so the saved
                // animation is third then second and the names are not a plain Image(1), Image(2)
                // run.
                uint first = h.New();
                uint second = AddImage(h);
                uint third = AddImage(h);
                h.Run(new RMPaintDot(h.Notices, second, Harness.Width, Harness.Height, 10, 4, 3), second);
                h.Run(new RMPaintDot(h.Notices, third, Harness.Width, Harness.Height, 200, 23, 5), third);
                h.Post(new RMImageRename(h.Notices, second, "Walk"));
                h.Post(new RMImageDuplicateCount(h.Notices, third, 6));
                h.Post(new RMImageRemove(h.Notices, first));
                h.Post(new RMImageSequence(h.Notices, new[] { third, second }));
                // Waiting for the sequence notice makes sure every edit above is handled before
                // the save is posted.
                h.WaitFor<NMImageSequence>();

                h.Post(new RMFileSave(h.Notices, apd, third));
                // RMDataSaved follows the save as the menu does; after Sync the document reads as
                // unchanged.
                h.Post(new RMDataSaved(h.Notices));
                Sync(h, third);
                Assert.False(h.CM.IsUpdated());

                NewAsTheMenuDoes(h);
                h.WaitFor<NMImageAdd>();
                // The New's image notice was already consumed at the line above, so the ImageAdd
                // read after the progress notice carries the loaded images.
                h.Post(new RMFileLoad(h.Notices, apd, Harness.Width, Harness.Height, 96F, 96F));
                h.Post(new RMDataSaved(h.Notices));
                h.WaitFor<NMProgressShow>();
                ImageDataInfo[] loaded = h.WaitFor<NMImageAdd>().ImageInfo;

                // Loaded images come back in animation order with their names, repeat counts and
                // frame indices; the removed first image is not in the file.
                Assert.Equal(new[] { "Image(3)", "Walk" }, loaded.Select(i => i.ImageName));
                Assert.Equal(new[] { 6, 1 }, loaded.Select(i => h.CM.GetDuplicateCount(i.ImageID)));
                Assert.Equal(new[] { 0, 1 }, loaded.Select(i => h.CM.GetFrameIndex(i.ImageID)));
                Assert.Equal(5, h.CM.GetPixelColorIndex(loaded[0].ImageID, 200, 23));
                Assert.Equal(3, h.CM.GetPixelColorIndex(loaded[1].ImageID, 10, 4));
                // Row 200, column 23 being blank in the second image shows each image kept only
                // its own pixels.
                Assert.Equal(0, h.CM.GetPixelColorIndex(loaded[1].ImageID, 200, 23));
                Sync(h, loaded[0].ImageID);
                Assert.False(h.CM.IsUpdated());
            }
            // The saved file is also read straight back through DataFile, outside the worker; Load
            // succeeds and a thumbnail is present.
            DataFile file = new DataFile();
            Assert.True(file.Load(apd));
            Assert.NotNull(file.Thumbnail);
        }

        [Fact]
        public void OpenTakesTheRowAndColumnCountsOfTheDocument()
        {
            // A document made for a smaller display: 128 rows of 16 LEDs, with rows 4 mm apart
            // and columns 10 mm apart.
            string apd = PathOf("small.apd");
            // Built block by block: a header with the file version, and one image block with ID 0,
            // a name and one byte per pixel (128 * 16 = 2048). An animation block's sequence text
            // lists image ID 0, and a POV block holds the counts and pitches.
            DataFile file = new DataFile();
            file.Header = new FIBlock(DataFile.BLK_APD);
            file.Header.Items.Add(new FIItem(DataFile.ITM_VER, DataFile.FILE_VERSION));
            FIBlock image = new FIBlock(DataFile.BLK_IMG);
            image.Items.Add(new FIItem(DataFile.ITM_ID, 0u));
            image.Items.Add(new FIItem(DataFile.ITM_NAME, "Small"));
            image.Items.Add(new FIItem(DataFile.ITM_PIXEL, new byte[128 * 16]));
            file.Images.Add(image);
            file.Animation = new FIBlock(DataFile.BLK_ANI);
            file.Animation.Items.Add(new FIItem(DataFile.ITM_SEQ, "0"));
            file.POV = new FIBlock(DataFile.BLK_POV);
            file.POV.Items.Add(new FIItem(DataFile.ITM_ROWCNT, 128));
            file.POV.Items.Add(new FIItem(DataFile.ITM_COLCNT, 16));
            file.POV.Items.Add(new FIItem(DataFile.ITM_ROWPIT, 4.0));
            file.POV.Items.Add(new FIItem(DataFile.ITM_COLPIT, 10.0));
            Assert.True(file.Save(apd));

            using (Harness h = new Harness())
            {
                h.New();
                h.Post(new RMFileLoad(h.Notices, apd, Harness.Width, Harness.Height, 96F, 96F));
                uint id = h.WaitFor<NMImageAdd>().ImageInfo.Single().ImageID;
                // Opening replaces the row and column counts with the document's 128 and 16.
                Assert.Equal(new[] { 128, 16 }, new[] { h.CM.GetRowCount(), h.CM.GetColumnCount() });
                // The pixel drawn at row 100, column 10 is found there again, in either layout.
                foreach (LayoutCode layout in new[] { LayoutCode.Circle, LayoutCode.Rectangle })
                {
                    h.Run(new RMViewLayout(h.Notices, id, Harness.Width, Harness.Height, layout), id);
                    double x, y;
                    // Pixel to centre point and back again must land on the same row and column;
                    // both lookups are asserted to succeed.
                    Assert.True(h.CM.GetPixelCenterCoordinate(id, 100, 10, out x, out y));
                    int row, column;
                    Assert.True(h.CM.GetRowColumn(id, x, y, out row, out column));
                    Assert.Equal(new[] { 100, 10 }, new[] { row, column });
                }
            }
        }

        [Fact]
        public void ImportCsvAddsAFramePerImageWithTheDupCounts()
        {
            string csv = PathOf("run.csv");
            // Frame 1: row 0 lights column 23 (first chip byte triple, bit 128 of "left_code") on the
            // left and column 0 (last triple, bit 1 of "center_code") in the centre. Frame 2: row 5
            // column 17 (first triple, bit 2 of "right_code") on the right.
            string[] rows = new string[Rows * 2];
            for (int i = 0; i < rows.Length; i++) rows[i] = CsvRow(new byte[RowBytes]);
            rows[0] = CsvRow(new byte[] { 0, 0, 0x80, 0, 0, 0, 0x01, 0, 0 });
            // Line Rows + 5 is row 5 of the second frame.
            rows[Rows + 5] = CsvRow(new byte[] { 0, 0x02, 0, 0, 0, 0, 0, 0, 0 });
            File.WriteAllLines(csv, rows, _shift_jis);
            // Repeat counts come from the .dup file with the CSV's base name, one line per frame:
            // 3 for frame 1 and 7 for frame 2.
            File.WriteAllLines(PathOf("run.dup"), new[] { "3", "7" }, _shift_jis);

            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint kept = AddImage(h);
                // A removed image stays in the pool, so the pool is larger than the animation.
                h.Post(new RMImageRemove(h.Notices, first));
                h.WaitFor<NMImageRemove>();

                // Imported frames follow the one image still in the animation, hence frame indices
                // 1 and 2 even though the pool already holds two images.
                h.Post(new RMFileImportCsv(h.Notices, csv, _shift_jis, "0x", "", Harness.Width, Harness.Height, 96F, 96F));
                h.WaitFor<NMProgressShow>();
                ImageDataInfo[] added = h.WaitFor<NMImageAdd>().ImageInfo;

                Assert.Equal(2, added.Length);
                Assert.Equal(new[] { 1, 2 }, added.Select(i => h.CM.GetFrameIndex(i.ImageID)));
                // The kept image keeps its count of 1; the new images take 3 and 7 from run.dup in
                // file order.
                Assert.Equal(new[] { 1, 3, 7 }, new[] { kept, added[0].ImageID, added[1].ImageID }.Select(h.CM.GetDuplicateCount));
                Assert.Equal(PixelBrightness.Left, h.CM.GetPixelColorIndex(added[0].ImageID, 0, 23));
                Assert.Equal(PixelBrightness.Center, h.CM.GetPixelColorIndex(added[0].ImageID, 0, 0));
                // Blank in frame 1, so the line at Rows + 5 went only to the second image.
                Assert.Equal(0, h.CM.GetPixelColorIndex(added[0].ImageID, 5, 17));
                Assert.Equal(PixelBrightness.Right, h.CM.GetPixelColorIndex(added[1].ImageID, 5, 17));
                Assert.True(h.CM.IsUpdated());
            }
        }

        [Fact]
        public void ImportBinStopsAtFiftySixImages()
        {
            // 57 frames; frame n lights row n, column 0 in white.
            string bin = PathOf("many.bin");
            byte[] data = new byte[57 * Rows * RowBytes];
            for (int frame = 0; frame < 57; frame++)
            {
                // Start of row number frame inside frame number frame: for frame 2, (2 * 256 + 2)
                // * 9 = 4626.
                int row_start = (frame * Rows + frame) * RowBytes;
                // Bytes 6-8 are the triple for columns 0-7; bit 1 set in all three is what reads
                // back as White at column 0.
                data[row_start + 6] = data[row_start + 7] = data[row_start + 8] = 0x01;
            }
            File.WriteAllBytes(bin, data);

            using (Harness h = new Harness())
            {
                h.New();
                h.Post(new RMFileImportBin(h.Notices, bin, Harness.Width, Harness.Height, 96F, 96F));
                h.WaitFor<NMProgressShow>();
                ImageDataInfo[] added = h.WaitFor<NMImageAdd>().ImageInfo;

                // New leaves one image and only 55 frames fit before the 56-image limit, so file
                // frames 56 and 57 are dropped.
                Assert.Equal(55, added.Length);
                Assert.Equal(PixelBrightness.White, h.CM.GetPixelColorIndex(added[0].ImageID, 0, 0));
                // The 55th added image is file frame index 54, lit at row 54 only, and sits at
                // animation frame 55 behind the New image.
                Assert.Equal(PixelBrightness.White, h.CM.GetPixelColorIndex(added[54].ImageID, 54, 0));
                Assert.Equal(0, h.CM.GetPixelColorIndex(added[54].ImageID, 0, 0));
                Assert.Equal(55, h.CM.GetFrameIndex(added[54].ImageID));
            }
        }

        [Fact]
        public void ExportGivesThePaintedPixelsInAnimationOrder()
        {
            string csv = PathOf("out.csv");
            string bin = PathOf("out.bin");
            // painted[i] holds the dots expected in exported frame i, keyed row * Columns + column
            // as Paint stores them.
            var painted = new Dictionary<int, byte>[2];
            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint second = AddImage(h);
                // Animation order: second, then first.
                painted[0] = Paint(h, second, new[] { 10, 8, PixelBrightness.RightMix }, new[] { 255, 16, PixelBrightness.Mix });
                painted[1] = Paint(h, first, new[] { 0, 23, PixelBrightness.Left }, new[] { 3, 0, PixelBrightness.White });
                h.Post(new RMImageSequence(h.Notices, new[] { second, first }));
                // Count 4 on second is the first value expected in out.dup.
                h.Post(new RMImageDuplicateCount(h.Notices, second, 4));
                h.WaitFor<NMImageDuplicateCount>();

                h.Post(new RMFileExportCsv(h.Notices, csv, _shift_jis, "0x", ""));
                h.Post(new RMFileExportBin(h.Notices, bin));
                // Both exports must be written before the harness is disposed and the files are
                // read.
                Sync(h, first);
            }

            byte[] binary = File.ReadAllBytes(bin);
            // Two frames of 2304 bytes: 4608.
            Assert.Equal(2 * Rows * RowBytes, binary.Length);
            string[] lines = File.ReadAllLines(csv, _shift_jis);
            Assert.Equal(2 * Rows, lines.Length);
            // Joining every line with commas and splitting again flattens the CSV to its cells.
            // Empty cells are dropped, the "0x" cut off and the rest parsed as hex, which must
            // equal the binary file byte for byte.
            Assert.Equal(binary, string.Join(",", lines).Split(',').Where(s => s.Length > 0)
                .Select(s => Convert.ToByte(s.Substring(2), 16)).ToArray());
            // Frame 1 row 10 column 8: the middle chip's "right_code" and "left_code" bit 1.
            Assert.Equal(new byte[] { 0, 1, 1 }, binary.Skip(10 * RowBytes + 3).Take(3).ToArray());
            // Repeat counts in animation order: second (4), then first (1).
            Assert.Equal(new[] { "4", "1" }, File.ReadAllLines(PathOf("out.dup"), _shift_jis));

            // Each export is imported into a fresh harness whose New image stays at frame 0; the
            // two imported images are compared frame by frame.
            foreach (string file in new[] { csv, bin })
            {
                using (Harness h = new Harness())
                {
                    h.New();
                    if (file == csv)
                        h.Post(new RMFileImportCsv(h.Notices, csv, _shift_jis, "0x", "", Harness.Width, Harness.Height, 96F, 96F));
                    else
                        h.Post(new RMFileImportBin(h.Notices, bin, Harness.Width, Harness.Height, 96F, 96F));
                    ImageDataInfo[] added = h.WaitFor<NMImageAdd>().ImageInfo;
                    Assert.Equal(2, added.Length);
                    for (int frame = 0; frame < 2; frame++)
                        for (int row = 0; row < Rows; row++)
                            for (int column = 0; column < Columns; column++)
                            {
                                byte expected;
                                // TryGetValue leaves expected at 0 for a pixel not in painted, so
                                // all 256 * 24 pixels of both frames are compared, blanks
                                // included.
                                painted[frame].TryGetValue(row * Columns + column, out expected);
                                Assert.Equal(expected, h.CM.GetPixelColorIndex(added[frame].ImageID, row, column));
                            }
                    // The repeat count is checked only after the CSV import.
                    if (file == csv)
                        Assert.Equal(4, h.CM.GetDuplicateCount(added[0].ImageID));
                }
            }
        }

        [Fact]
        public void BadFilesGiveTheErrorMessageAndTheWorkerGoesOn()
        {
            string text = PathOf("notes.apd");
            File.WriteAllText(text, "not a document\r\n");
            // Filled below with a valid document minus its last 100 bytes.
            string truncated = PathOf("truncated.apd");
            string missing = PathOf("missing.apd");
            // The folder is never created, so every save or export under it fails.
            string no_folder = Path.Combine(PathOf("no-such-folder"), "x");
            using (Harness h = new Harness())
            {
                uint id = h.New();
                AddImage(h);
                // Saves a real document and syncs so its bytes are on disk before they are read.
                h.Post(new RMFileSave(h.Notices, PathOf("whole.apd"), id));
                Sync(h, id);
                byte[] whole = File.ReadAllBytes(PathOf("whole.apd"));
                File.WriteAllBytes(truncated, whole.Take(whole.Length - 100).ToArray());

                // Missing, plain-text and truncated inputs each must give one FileLoad error
                // result.
                foreach (string file in new[] { missing, text, truncated })
                {
                    h.Post(new RMFileLoad(h.Notices, file, Harness.Width, Harness.Height, 96F, 96F));
                    ExpectError(h, RequestCode.FileLoad);
                }
                h.Post(new RMFileImportCsv(h.Notices, missing + ".csv", _shift_jis, "0x", "", Harness.Width, Harness.Height, 96F, 96F));
                ExpectError(h, RequestCode.FileImportCsv);
                h.Post(new RMFileImportBin(h.Notices, missing + ".bin", Harness.Width, Harness.Height, 96F, 96F));
                ExpectError(h, RequestCode.FileImportBin);
                // The save and both exports target the missing folder.
                h.Post(new RMFileSave(h.Notices, no_folder + ".apd", id));
                ExpectError(h, RequestCode.FileSave);
                h.Post(new RMFileExportCsv(h.Notices, no_folder + ".csv", _shift_jis, "0x", ""));
                ExpectError(h, RequestCode.FileExportCsv);
                h.Post(new RMFileExportBin(h.Notices, no_folder + ".bin"));
                ExpectError(h, RequestCode.FileExportBin);

                // The worker is still there.
                Assert.Equal("Image(1)", h.CM.GetImageName(h.New()));
            }
        }

        void ExpectError(Harness h, RequestCode request)
        {
            // WaitFor skips progress and other notices until the result arrives. The request code
            // ties the error to the request just posted, and the first description must not be
            // empty.
            NMResult result = h.WaitFor<NMResult>();
            Assert.Equal(request, result.Request);
            Assert.Equal(ResultCode.Error, result.Result);
            Assert.NotEmpty(result.Descriptions.Peek());
        }

        string PathOf(string name)
        {
            return Path.Combine(_folder, name);
        }

        static string CsvRow(byte[] bytes)
        {
            // Each byte becomes "0x" plus two upper-case hex digits, comma-joined with no trailing
            // comma, matching the "0x" and empty strings given to the CSV requests.
            return string.Join(",", bytes.Select(b => "0x" + b.ToString("X2")));
        }

        static void NewAsTheMenuDoes(Harness h)
        {
            // A menu New is followed by RMDataSaved; callers wait for the ImageAdd it produces
            // themselves.
            h.Post(new RMFileNew(h.Notices, Harness.Width, Harness.Height, 96F, 96F));
            h.Post(new RMDataSaved(h.Notices));
        }

        static uint AddImage(Harness h)
        {
            h.Post(new RMImageAdd(h.Notices, Harness.Width, Harness.Height, 96F, 96F));
            // Returns the ID of the first image in the add notice.
            return h.WaitFor<NMImageAdd>().ImageInfo[0].ImageID;
        }

        /// <summary>Paints {row, column, colour} dots and returns them by pixel index.</summary>
        static Dictionary<int, byte> Paint(Harness h, uint id, params int[][] dots)
        {
            var painted = new Dictionary<int, byte>();
            foreach (int[] dot in dots)
            {
                // Run also posts an RMDataDecide and waits for the status notice, so each dot is
                // committed before the next is painted.
                h.Run(new RMPaintDot(h.Notices, id, Harness.Width, Harness.Height, dot[0], dot[1], (byte)dot[2]), id);
                // A later dot on the same pixel replaces the earlier entry.
                painted[dot[0] * Columns + dot[1]] = (byte)dot[2];
            }
            return painted;
        }

        /// <summary>Waits until the worker has handled everything posted so far.</summary>
        static void Sync(Harness h, uint id)
        {
            // The view update comes after every request posted before the refresh, so reading it
            // means those are handled.
            h.Post(new RMViewRefresh(h.Notices, id, Harness.Width, Harness.Height));
            h.WaitFor<NMViewUpdate>();
        }
    }
}
