/*
 * Checks the data core through its request queue. Creating a file gives one blank image, a row and
 * column pair survives conversion to a pixel centre and back under both layouts, and dot and line
 * painting set only the pixels they target. Each test builds its own Harness inside a using block,
 * so it is disposed even when an assertion fails.
 */
using RenveBex.Notice;
using RenveBex.Request;
using Xunit;

namespace RenveBex.Tests
{
    public class DataCoreTests
    {
        [Fact]
        public void FileNewGivesOneBlankImage()
        {
            using (Harness h = new Harness())
            {
                h.Post(new RMFileNew(h.Notices, Harness.Width, Harness.Height, 96F, 96F));
                // The progress notice is awaited before the image notice, so this test expects it
                // to arrive first.
                Assert.Equal(NoticeCode.ProgressShow, h.WaitFor<NMProgressShow>().Notice);
                NMImageAdd added = h.WaitFor<NMImageAdd>();
                Assert.Single(added.ImageInfo);
                Assert.Equal("Image(1)", added.ImageInfo[0].ImageName);
                uint id = added.ImageInfo[0].ImageID;
                // Colour index 0 is what every pixel of a new image holds. IsUpdated stays false,
                // so a fresh file counts as unmodified.
                Assert.Equal(0, h.CM.GetPixelColorIndex(id, 10, 5));
                Assert.False(h.CM.IsUpdated());
            }
        }

        [Theory]
        [InlineData(LayoutCode.Circle)]
        [InlineData(LayoutCode.Rectangle)]
        public void RowColumnRoundTripsThroughPixelCentre(LayoutCode layout)
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                h.Run(new RMViewLayout(h.Notices, id, Harness.Width, Harness.Height, layout), id);
                // Each cell is a row and column pair. It is turned into centre coordinates and
                // must come back as the same pair.
                foreach (int[] cell in new[] { new[] { 0, 0 }, new[] { 37, 11 }, new[] { 200, 23 } })
                {
                    double x, y;
                    Assert.True(h.CM.GetPixelCenterCoordinate(id, cell[0], cell[1], out x, out y));
                    int row, column;
                    Assert.True(h.CM.GetRowColumn(id, x, y, out row, out column));
                    Assert.Equal(cell, new[] { row, column });
                }
                int r, c;
                // A point far outside the drawing gives false instead of a clamped cell.
                Assert.False(h.CM.GetRowColumn(id, 100000, 100000, out r, out c));
            }
        }

        [Fact]
        public void PaintDotSetsThatPixel()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                h.Run(new RMPaintDot(h.Notices, id, Harness.Width, Harness.Height, 12, 3, 7), id);
                Assert.Equal(7, h.CM.GetPixelColorIndex(id, 12, 3));
                // The pixel next to it in the same row keeps colour 0, so the dot covers a single
                // pixel.
                Assert.Equal(0, h.CM.GetPixelColorIndex(id, 12, 4));
                // Painting marks the data as changed, unlike creating a file.
                Assert.True(h.CM.IsUpdated());
            }
        }

        [Fact]
        public void PaintLineSetsThePixelsBetweenTwoCentres()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                double x1, y1, x2, y2;
                // A radial line along row 5 from column 2 to column 9.
                h.CM.GetPixelCenterCoordinate(id, 5, 2, out x1, out y1);
                h.CM.GetPixelCenterCoordinate(id, 5, 9, out x2, out y2);
                h.Run(new RMPaintLine(h.Notices, id, Harness.Width, Harness.Height, x1, y1, x2, y2, 2), id);
                // Columns 2 through 9, ends included, must hold colour 2, and every other column
                // checked in that row must stay 0.
                for (int column = 0; column < 24; column++)
                {
                    bool inside = column >= 2 && column <= 9;
                    Assert.Equal(inside ? 2 : 0, h.CM.GetPixelColorIndex(id, 5, column));
                }
                // A quarter turn away nothing is painted.
                Assert.Equal(0, h.CM.GetPixelColorIndex(id, 69, 5));
            }
        }
    }
}
