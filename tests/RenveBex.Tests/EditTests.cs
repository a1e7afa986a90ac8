/*
 * Tests undo, redo, copy, paste, delete, adding and removing images, rename and repeat count, all
 * through the request queue. Undo and Redo go through Step, which collects the notices a step
 * produced. That lets a test check for a redraw notice or the image sequence as well as the pixel
 * data queried through the harness. Undo history is shared by all images: live_id only chooses the
 * image for Step's marker copy, so undoing with the first image's id can revert a paste into the
 * second.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RenveBex.DataModel;
using RenveBex.Notice;
using RenveBex.Request;
using Xunit;

namespace RenveBex.Tests
{
    public class EditTests
    {
        [Fact]
        public void UndoRestoresPaintedPixelAndRedrawsIt()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                h.Run(new RMPaintDot(h.Notices, id, Harness.Width, Harness.Height, 12, 3, 7), id);
                List<NoticeMessage> seen = Undo(h, id);
                Assert.Equal(0, h.CM.GetPixelColorIndex(id, 12, 3));
                Assert.Contains(seen, n => n is NMViewUpdate && ((NMViewUpdate)n).ImageID == id);
                // After one paint and its undo, nothing is left to undo and IsUpdated is false
                // again.
                Assert.False(h.CM.CanUndo());
                Assert.True(h.CM.CanRedo());
                Assert.False(h.CM.IsUpdated());
            }
        }

        [Fact]
        public void RedoPaintsThePixelAgain()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                h.Run(new RMPaintDot(h.Notices, id, Harness.Width, Harness.Height, 12, 3, 7), id);
                Undo(h, id);
                List<NoticeMessage> seen = Redo(h, id);
                Assert.Equal(7, h.CM.GetPixelColorIndex(id, 12, 3));
                Assert.Contains(seen, n => n is NMViewUpdate && ((NMViewUpdate)n).ImageID == id);
                Assert.True(h.CM.CanUndo());
                Assert.False(h.CM.CanRedo());
            }
        }

        [Fact]
        public void CopyHandsTheWholeImageBack()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                h.Run(new RMPaintDot(h.Notices, id, Harness.Width, Harness.Height, 12, 3, 7), id);
                PaintPixels copied = Copy(h, id);
                Assert.Equal(h.CM.GetRowCount(), copied.RowCount);
                Assert.Equal(h.CM.GetColumnCount(), copied.ColumnCount);
                Assert.Equal(7, copied[12, 3]);
                // Copying adds nothing to the history that could be redone.
                Assert.False(h.CM.CanRedo());
            }
        }

        [Fact]
        public void PasteWritesIntoAnotherImageAndUndoes()
        {
            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint second = AddImage(h);
                h.Run(new RMPaintDot(h.Notices, first, Harness.Width, Harness.Height, 12, 3, 7), first);
                // The copied pixels take a round trip through the clipboard before the paste, as
                // the form's handlers would pass them.
                PaintPixels copied = ThroughClipboard(Copy(h, first));
                h.Run(new RMEditPastePixels(h.Notices, second, Harness.Width, Harness.Height, 0, 0, copied), second);
                Assert.Equal(7, h.CM.GetPixelColorIndex(second, 12, 3));
                // Undoing with the first image as the live id still reverts the paste into the
                // second image, while the dot in the first stays.
                Undo(h, first);
                Assert.Equal(0, h.CM.GetPixelColorIndex(second, 12, 3));
                Assert.Equal(7, h.CM.GetPixelColorIndex(first, 12, 3));
            }
        }

        [Fact]
        public void DeleteClearsToTheSubColourAndUndoes()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                h.Run(new RMPaintDot(h.Notices, id, Harness.Width, Harness.Height, 12, 3, 7), id);
                // No notice is awaited here. The delete posted next expects this sub colour to be
                // in effect when it runs.
                h.Post(new RMColorSub(h.Notices, 2));
                h.Run(new RMEditDeletePixels(h.Notices, id, Harness.Width, Harness.Height,
                    0, 0, h.CM.GetRowCount(), h.CM.GetColumnCount()), id);
                Assert.Equal(2, h.CM.GetPixelColorIndex(id, 12, 3));
                // Pixel 255,23 was never painted, so colour 2 there shows the whole area was
                // cleared, not just the dot.
                Assert.Equal(2, h.CM.GetPixelColorIndex(id, 255, 23));
                Undo(h, id);
                Assert.Equal(7, h.CM.GetPixelColorIndex(id, 12, 3));
                // Undo brings back both the painted 7 and the untouched 0.
                Assert.Equal(0, h.CM.GetPixelColorIndex(id, 255, 23));
            }
        }

        [Fact]
        public void AddAndRemoveOfImagesUndoAndRedo()
        {
            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint second = AddImage(h);
                Assert.Equal(new[] { first }, Sequence(Undo(h, first)));
                Assert.Equal(new[] { first, second }, Sequence(Redo(h, first)));
                h.Post(new RMImageRemove(h.Notices, first));
                h.WaitFor<NMImageRemove>();
                // The second image is the live id here because the first one was removed before
                // this undo and is restored only by it.
                Assert.Equal(new[] { first, second }, Sequence(Undo(h, second)));
                Assert.Equal(new[] { second }, Sequence(Redo(h, second)));
            }
        }

        [Fact]
        public void RenameAndRepeatCountUndoAndRedo()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                h.Post(new RMImageRename(h.Notices, id, "Star"));
                h.WaitFor<NMImageRename>();
                h.Post(new RMImageDuplicateCount(h.Notices, id, 5));
                h.WaitFor<NMImageDuplicateCount>();
                // Undo reverts the last change first: the repeat count goes back to 1 while the
                // name stays "Star". The next undo restores the name.
                Undo(h, id);
                Assert.Equal("Star", h.CM.GetImageName(id));
                Assert.Equal(1, h.CM.GetDuplicateCount(id));
                Undo(h, id);
                Assert.Equal("Image(1)", h.CM.GetImageName(id));
                // Two redos reapply rename and repeat count in their original order.
                Redo(h, id);
                Redo(h, id);
                Assert.Equal("Star", h.CM.GetImageName(id));
                Assert.Equal(5, h.CM.GetDuplicateCount(id));
            }
        }

        [Fact]
        public void RedoReappliesEachStepOfDifferentKinds()
        {
            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint second = AddImage(h);
                h.Run(new RMPaintDot(h.Notices, second, Harness.Width, Harness.Height, 12, 3, 7), second);
                h.Run(new RMPaintDot(h.Notices, first, Harness.Width, Harness.Height, 4, 4, 5), first);
                // After three undos the redos reapply one step at a time. By the second redo the
                // sequence holds both images and the second image's dot is back, but the first
                // image's dot returns only with the third.
                Undo(h, first);
                Undo(h, first);
                Undo(h, first);
                Redo(h, first);
                Assert.Equal(new[] { first, second }, Sequence(Redo(h, first)));
                Assert.Equal(7, h.CM.GetPixelColorIndex(second, 12, 3));
                Assert.Equal(0, h.CM.GetPixelColorIndex(first, 4, 4));
                Redo(h, first);
                Assert.Equal(5, h.CM.GetPixelColorIndex(first, 4, 4));
            }
        }

        /// <summary>
        /// live_id is used only by Step's marker copy. The tests pass an image that exists once the
        /// step is done.
        /// </summary>
        private static List<NoticeMessage> Undo(Harness h, uint live_id)
        {
            return Step(h, new RMEditUndo(h.Notices, uint.MaxValue, Harness.Width, Harness.Height), live_id);
        }

        private static List<NoticeMessage> Redo(Harness h, uint live_id)
        {
            return Step(h, new RMEditRedo(h.Notices, uint.MaxValue, Harness.Width, Harness.Height), live_id);
        }

        /// <summary>
        /// Single throws unless exactly one sequence notice was seen, so a step that sends none or
        /// several fails here.
        /// </summary>
        private static uint[] Sequence(List<NoticeMessage> seen)
        {
            return seen.OfType<NMImageSequence>().Single().Sequnece;
        }

        private static uint AddImage(Harness h)
        {
            h.Post(new RMImageAdd(h.Notices, Harness.Width, Harness.Height, 96F, 96F));
            // The id of the new image is read from the first entry of the add notice.
            return h.WaitFor<NMImageAdd>().ImageInfo[0].ImageID;
        }

        private static PaintPixels Copy(Harness h, uint id)
        {
            // Copies the whole image: from row 0 and column 0 over the current row and column
            // counts.
            h.Post(new RMEditCopyPixels(h.Notices, id, Harness.Width, Harness.Height,
                0, 0, h.CM.GetRowCount(), h.CM.GetColumnCount()));
            return h.WaitFor<NMEditCopyPixels>().Pixels;
        }

        /// <summary>
        /// Puts the pixels on the clipboard and reads them back under the same format, as the main
        /// form's copy notice and paste handler do.
        /// </summary>
        private static PaintPixels ThroughClipboard(PaintPixels pixels)
        {
            PaintPixels read = null;
            // Clipboard calls need a single-threaded apartment, so a new thread is set to STA and
            // joined before the result is read.
            Thread thread = new Thread(() =>
            {
                string key = typeof(PaintPixels).ToString();
                Clipboard.SetData(key, pixels);
                // read stays null if the format is not on the clipboard, and the paste would then
                // get null.
                if (Clipboard.ContainsData(key)) read = (PaintPixels)Clipboard.GetData(key);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return read;
        }

        /// <summary>
        /// Posts a request and then a copy of a live image, which the worker answers only after
        /// the request; returns every notice seen before that answer.
        /// </summary>
        private static List<NoticeMessage> Step(Harness h, RequestMessage request, uint live_id)
        {
            h.Post(request);
            // A one-pixel copy serves as a marker. Its answer tells that every notice from the
            // request before it has already been queued.
            h.Post(new RMEditCopyPixels(h.Notices, live_id, Harness.Width, Harness.Height, 0, 0, 1, 1));
            List<NoticeMessage> seen = new List<NoticeMessage>();
            Stopwatch watch = Stopwatch.StartNew();
            // Polls for up to 20 seconds, sleeping 5 ms whenever no notice is waiting, then throws
            // with the request's type name.
            while (watch.ElapsedMilliseconds < 20000)
            {
                NoticeMessage message = h.Notices.GetMessage();
                // The marker's own answer is not part of the returned list.
                if (message is NMEditCopyPixels) return seen;
                if (message == null) Thread.Sleep(5); else seen.Add(message);
            }
            throw new System.TimeoutException(request.GetType().Name);
        }
    }
}
