/*
 * Routes user actions in the editor to two places: tool operations kept on a stack, and request
 * messages posted through the base class. AddCommand creates operations by code and starts each
 * one as it is pushed. Every mouse and key event goes only to the top operation, which is popped
 * once it reports IsContinue false after handling the event. Initialize pushes the Default
 * operation as the bottom entry, which CancelCommand keeps; until it runs, the stack is empty and
 * events are ignored. The file, edit, view, color, transform and image methods build requests from
 * the main form's drawing-area size and DPI or from the active view, then post them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using RenveBex.Forms;
using RenveBex.UserControls;
using RenveBex.Request;

namespace RenveBex.Operation
{
    internal class OperationManager : OperationBase
    {
        private MainForm Parent
        {
            get;
            set;
        }

        /// <summary>
        /// The first entry pushed (Default after Initialize) stays at the bottom. The last entry is
        /// the active operation that receives input.
        /// </summary>
        private List<Operation> CommandStack
        {
            get;
            set;
        }

        /// <summary>
        /// The base class receives the main form's request and notice queues. NoticeQueue is then
        /// handed to every request built below.
        /// </summary>
        public OperationManager(MainForm main_form)
            : base(main_form.CM.RequestQueue, main_form.NoticeQueue)
        {
            Parent = main_form;
            CommandStack = new List<Operation>();
        }

        public void Initialize()
        {
            AddCommand(OperationCode.Default);
        }

        /// <summary>
        /// Builds the operation for the code and pushes it; any code not in the switch, None
        /// included, throws ApplicationException. An exclusive operation first cancels everything
        /// above the bottom entry, so it sits directly on the base. A non-exclusive one stacks on
        /// the current top. Start runs after the push, so the new operation is already the active
        /// one.
        /// </summary>
        public void AddCommand(OperationCode operation)
        {
            Operation cmd = null;

            switch (operation)
            {
            case OperationCode.Default:
                cmd = new OpDefault(Parent);
                break;
            case OperationCode.Pencil:
                cmd = new OpPencil(Parent);
                break;
            case OperationCode.Line:
                cmd = new OpLine(Parent);
                break;
            case OperationCode.Eraser:
                cmd = new OpEraser(Parent);
                break;
            case OperationCode.Fill:
                cmd = new OpFill(Parent);
                break;
            default:
                throw new ApplicationException(
                    string.Format("存在しないOperation({0})が指定されました。", operation.ToString()));
            }
            
            if (cmd != null)
            {
                if (cmd.IsExclusive) CancelCommand();
                CommandStack.Add(cmd);
                cmd.Start();
            }
        }

        /// <summary>
        /// Removes every entry except index 0. With Count 3, last is 2 and RemoveRange(1, 2) drops
        /// indexes 1 and 2; with one entry or none, nothing changes.
        /// </summary>
        public void CancelCommand()
        {
            if (CommandStack.Count > 1)
            {
                int last = CommandStack.Count - 1;
                CommandStack.RemoveRange(1, last);
            }
        }

        /// <summary>
        /// Returns the top operation's code, or None when the stack is empty.
        /// </summary>
        public OperationCode GetActiveCommandCode()
        {
            OperationCode operation_code = OperationCode.None;
            if (CommandStack.Count > 0)
            {
                int curr = CommandStack.Count - 1;
                Operation op = CommandStack[curr];
                operation_code = op.OperationCode;
            }
            return operation_code;
        }

        /// <summary>
        /// Every input handler follows the same pattern. It forwards the event only to the top
        /// operation, then pops that operation if it finished, so the one below becomes active for
        /// the next event. An empty stack drops the event.
        /// </summary>
        public void MouseDown(ImageView sender, MouseEventArgs e)
        {
            if (CommandStack.Count > 0)
            {
                int curr = CommandStack.Count - 1;
                Operation op = CommandStack[curr];
                // The keyboard's state, since the view misses the key events that arrive while it
                // lacks focus.
                op.SetModifierKeys(Control.ModifierKeys);
                op.MouseDown(sender, e);
                if (!op.IsContinue) CommandStack.RemoveAt(curr);
            }
        }

        public void MouseUp(ImageView sender, MouseEventArgs e)
        {
            if (CommandStack.Count > 0)
            {
                int curr = CommandStack.Count - 1;
                Operation op = CommandStack[curr];
                op.MouseUp(sender, e);
                if (!op.IsContinue) CommandStack.RemoveAt(curr);
            }
        }

        public void MouseMove(ImageView sender, MouseEventArgs e)
        {
            if (CommandStack.Count > 0)
            {
                int curr = CommandStack.Count - 1;
                Operation op = CommandStack[curr];
                op.MouseMove(sender, e);
                if (!op.IsContinue) CommandStack.RemoveAt(curr);
            }
        }

        public void MouseLeave(ImageView sender, EventArgs e)
        {
            if (CommandStack.Count > 0)
            {
                int curr = CommandStack.Count - 1;
                Operation op = CommandStack[curr];
                op.MouseLeave(sender, e);
                if (!op.IsContinue) CommandStack.RemoveAt(curr);
            }
        }

        public void MouseWheel(ImageView sender, MouseEventArgs e)
        {
            if (CommandStack.Count > 0)
            {
                int curr = CommandStack.Count - 1;
                Operation op = CommandStack[curr];
                // As in MouseDown, the modifier state is refreshed before the wheel event. The
                // other handlers leave it unchanged here.
                op.SetModifierKeys(Control.ModifierKeys);
                op.MouseWheel(sender, e);
                if (!op.IsContinue) CommandStack.RemoveAt(curr);
            }
        }

        public void KeyDown(ImageView sender, KeyEventArgs e)
        {
            if (CommandStack.Count > 0)
            {
                int curr = CommandStack.Count - 1;
                Operation op = CommandStack[curr];
                op.KeyDown(sender, e);
                if (!op.IsContinue) CommandStack.RemoveAt(curr);
            }
        }

        public void KeyUp(ImageView sender, KeyEventArgs e)
        {
            if (CommandStack.Count > 0)
            {
                int curr = CommandStack.Count - 1;
                Operation op = CommandStack[curr];
                op.KeyUp(sender, e);
                if (!op.IsContinue) CommandStack.RemoveAt(curr);
            }
        }

        /// <summary>
        /// New, open and save each post an RMDataSaved request right after their main request. The
        /// import and export methods below post only their own request.
        /// </summary>
        public void FileNew()
        {
            RMFileNew req = new RMFileNew(
                NoticeQueue,
                Parent.DrawAreaWidth,
                Parent.DrawAreaHeight,
                Parent.DpiX,
                Parent.DpiY);

            PostRequest(req);
            PostRequest(new RMDataSaved(NoticeQueue));
        }

        public void FileOpen(string filename)
        {
            RMFileLoad req = new RMFileLoad(
                NoticeQueue,
                filename,
                Parent.DrawAreaWidth,
                Parent.DrawAreaHeight,
                Parent.DpiX,
                Parent.DpiY);

            PostRequest(req);
            PostRequest(new RMDataSaved(NoticeQueue));
        }

        public void FileSave(string filename, uint image_id)
        {
            PostRequest(new RMFileSave(NoticeQueue, filename, image_id));
            PostRequest(new RMDataSaved(NoticeQueue));
        }

        public void FileImportBin(string filename)
        {
            RMFileImportBin req = new RMFileImportBin(
                NoticeQueue,
                filename,
                Parent.DrawAreaWidth,
                Parent.DrawAreaHeight,
                Parent.DpiX,
                Parent.DpiY);

            PostRequest(req);
        }

        public void FileImportCsv(string filename, System.Text.Encoding encode, string prefix, string suffix)
        {
            RMFileImportCsv req = new RMFileImportCsv(
                NoticeQueue, 
                filename,
                encode,
                prefix,
                suffix,
                Parent.DrawAreaWidth,
                Parent.DrawAreaHeight,
                Parent.DpiX,
                Parent.DpiY);

            PostRequest(req);
        }

        public void FileExportBin(string filename)
        {
            RMFileExportBin req = new RMFileExportBin(NoticeQueue, filename);
            PostRequest(req);
        }

        public void FileExportCsv(string filename, System.Text.Encoding encode, string prefix, string suffix)
        {
            RMFileExportCsv req = new RMFileExportCsv(NoticeQueue, filename, encode, prefix, suffix);
            PostRequest(req);
        }

        /// <summary>
        /// Undo and redo pass uint.MaxValue in the image-id position, and they take the
        /// drawing-area size rather than a view's size.
        /// </summary>
        public void EditUndo()
        {
            RMEditUndo req = new RMEditUndo(
                NoticeQueue, 
                uint.MaxValue,
                Parent.DrawAreaWidth,
                Parent.DrawAreaHeight);

            PostRequest(req);
        }

        public void EditRedo()
        {
            RMEditRedo req = new RMEditRedo(
                NoticeQueue, 
                uint.MaxValue,
                Parent.DrawAreaWidth,
                Parent.DrawAreaHeight);

            PostRequest(req);
        }

        /// <summary>
        /// Copy posts only its request. Paste and delete also call DataDecide for the same image
        /// right after posting.
        /// </summary>
        public void EditCopy(uint image_id,
            int view_area_width,
            int view_area_height,
            int row, int column,
            int row_count, int column_count)
        {
            RMEditCopyPixels req = new RMEditCopyPixels(
                NoticeQueue,
                image_id,
                view_area_width,
                view_area_height,
                row, column,
                row_count, column_count);

            PostRequest(req);
        }

        public void EditPaste(uint image_id,
            int view_area_width,
            int view_area_height,
            int row, int column,
            DataModel.PaintPixels source)
        {
            RMEditPastePixels req = new RMEditPastePixels(
                NoticeQueue,
                image_id,
                view_area_width,
                view_area_height,
                row, column,
                source);

            PostRequest(req);
            DataDecide(image_id);
        }

        public void EditDelete(uint image_id,
            int view_area_width,
            int view_area_height,
            int row, int column,
            int row_count, int column_count)
        {
            RMEditDeletePixels req = new RMEditDeletePixels(
                NoticeQueue,
                image_id,
                view_area_width,
                view_area_height,
                row, column,
                row_count, column_count);

            PostRequest(req);
            DataDecide(image_id);
        }

        public void ViewSide(uint image_id,
            int view_area_width,
            int view_area_height,
            ViewPosition position)
        {
            RMViewPosition req = new RMViewPosition(
                NoticeQueue,
                image_id,
                view_area_width,
                view_area_height,
                position);

            PostRequest(req);
        }

        public void ViewLayout(uint image_id,
            int view_area_width,
            int view_area_height,
            LayoutCode layout)
        {
            RMViewLayout req = new RMViewLayout(
                NoticeQueue,
                image_id,
                view_area_width,
                view_area_height,
                layout);

            PostRequest(req);
        }

        /// <summary>
        /// Posts the main color request before the sub color request.
        /// </summary>
        public void PaintColorSelect(byte main_color, byte sub_color)
        {
            PostRequest(new RMColorMain(NoticeQueue, main_color));
            PostRequest(new RMColorSub(NoticeQueue, sub_color));
        }

        /// <summary>
        /// Returns without posting anything when no image view is active. Otherwise it takes the
        /// image ID and client size from the active view, posts the request and calls DataDecide
        /// for that image; TransformShift follows the same steps.
        /// </summary>
        public void TransformFlip(TransformDirection flip_direction)
        {
            ImageView view = Parent.GetActiveImageView();
            if (view == null) return;
            
            RMTransformFlip req = new RMTransformFlip(
                NoticeQueue, 
                view.ImageID,
                view.ViewArea.ClientSize.Width,
                view.ViewArea.ClientSize.Height,
                flip_direction);

            PostRequest(req);
            DataDecide(view.ImageID);
        }

        public void TransformShift(ShiftDirection direction)
        {
            ImageView view = Parent.GetActiveImageView();
            if (view == null) return;

            RMTransformShift req = new RMTransformShift(
                NoticeQueue,
                view.ImageID,
                view.ViewArea.ClientSize.Width,
                view.ViewArea.ClientSize.Height,
                direction);

            PostRequest(req);
            DataDecide(view.ImageID);
        }

        /// <summary>
        /// The new image is sized from the main form's drawing area and DPI, as in FileNew.
        /// </summary>
        public void ImageDataAdd()
        {
            PostRequest(new RMImageAdd(
                NoticeQueue, 
                Parent.DrawAreaWidth,
                Parent.DrawAreaHeight, 
                Parent.DpiX, 
                Parent.DpiY));
        }

        public void ImageDataRemove(uint image_id)
        {
            PostRequest(new RMImageRemove(NoticeQueue, image_id));
        }

        public void ImageDataRename(uint image_id, string image_name)
        {
            PostRequest(new RMImageRename(NoticeQueue, image_id, image_name));
        }

        public void ImageDataChangeDuplicateCount(uint image_id, int duplicate_count)
        {
            PostRequest(new RMImageDuplicateCount(NoticeQueue, image_id, duplicate_count));
        }

        public void ImageDataChangeSequence(uint[] sequence)
        {
            PostRequest(new RMImageSequence(NoticeQueue, sequence));
        }

        /// <summary>
        /// Posts a notice straight to the notice queue; unlike the other methods, no request is
        /// created.
        /// </summary>
        public void ImageDataShow(uint image_id)
        {
            NoticeQueue.Post(new RenveBex.Notice.NMImageShow(image_id));
        }

        public void CreateAnimationViewerData(int width, int height, int margin)
        {
            PostRequest(new RMAnimationData(NoticeQueue, width, height, margin));
        }
    }
}
