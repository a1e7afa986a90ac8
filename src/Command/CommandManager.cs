/*
 * Runs client requests on one background worker thread and answers them with notices. The client
 * puts RequestMessage objects on RequestQueue, and the thread loop takes them one at a time. By
 * request code, it hands each one to the file, edit, view, paint, image or setting command, or to
 * a drawing helper, then posts results to the ResponseManager the request carried. All command
 * objects share the same DataManager and draw-engine dictionary, so each request sees the changes
 * made by earlier ones, in queue order. Callers construct the object, call Initialize for the
 * starting palette and colours, and then call Start; Stop ends the loop after the current request,
 * and Abort ends the thread at once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using RenveBex.Notice;
using RenveBex.Request;
using RenveBex.DataModel;
using RenveBex.DrawSystem;
using System.Threading;

namespace RenveBex.Command
{
    /// <summary>
    /// クライアントからの要求を実行し、クライアントへ通知を送信
    /// </summary>
    class CommandManager : CommandBase, IDisposable
    {
        /// <summary>作業スレッド</summary>
        private Thread _working_thread;

        /// <summary>キャンセルフラグ</summary>
        private volatile bool _is_continue;

        /// <summary>要求キュー</summary>
        public MessageManager<RequestMessage> RequestQueue { get; private set; }

        /// <summary>
        /// スレッド動作状態
        /// </summary>
        public bool IsAlive
        {
            // Reads the live state of the worker: false before Start, and false again once the
            // loop has returned or the thread has been aborted.
            get { return _working_thread.IsAlive; }
        }

        /// <summary>進捗度の数</summary>
        public int ProgressCount { get; private set; }

        /// <summary>進捗度の値</summary>
        private int _progress_value;

        /// <summary>
        /// 進捗度の値
        /// </summary>
        public int ProgressValue
        {
            // Backed by a plain field rather than an auto-property because the animation case
            // passes _progress_value by ref to CreateBitmapImages, and a property cannot be passed
            // by ref.
            get { return _progress_value; }
            private set { _progress_value = value; }
        }

        /// <summary>ファイルコマンド</summary>
        private CmdFile File { get; set; }

        /// <summary>編集コマンド</summary>
        private CmdEdit Edit { get; set; }

        /// <summary>表示コマンド</summary>
        private CmdView View { get; set; }

        /// <summary>描画コマンド</summary>
        private CmdPaint Paint { get; set; }

        /// <summary>イメージコマンド</summary>
        private CmdImage Image { get; set; }

        /// <summary>設定コマンド</summary>
        private CmdSetting Setting { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandManager()
        {
            // The data manager, queue and dictionary must exist before the command objects below
            // are built, since each command receives DM and DrawEngins in its constructor.
            DM = new DataManager();
            RequestQueue = new MessageManager<RequestMessage>();
            DrawEngins = new Dictionary<uint, DrawEngine>();

            // Every command gets the same DM and DrawEngins references, so a change made through
            // one command is visible to all the others; Dispose clears these shared objects for
            // all of them at once.
            File = new CmdFile(DM, DrawEngins);
            Edit = new CmdEdit(DM, DrawEngins);
            View = new CmdView(DM, DrawEngins);
            Paint = new CmdPaint(DM, DrawEngins);
            Image = new CmdImage(DM, DrawEngins);
            Setting = new CmdSetting(DM, DrawEngins);

            // The thread is only prepared here and runs ThreadFunction after Start; IsBackground
            // means it does not keep the process alive once the foreground threads end.
            _working_thread = new Thread(ThreadFunction);
            _working_thread.Name = "CommandThread";
            _working_thread.IsBackground = true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Clears the state shared by all commands, in this order: file messages, draw engines,
            // pending requests, then data. The worker thread itself is left as it is; its end is
            // governed by Stop or Abort.
            File.Descriptions.Clear();
            ClearDrawEngins();
            RequestQueue.Clear();
            DM.Clear();
        }

        /// <summary>
        /// 初期データ取得
        /// </summary>
        public void Initialize(out PaintPalette palette, out byte main_color, out byte sub_color)
        {
            // DM.Initialize has to run first, because the out values are read from DM.DataSet
            // right after it.
            DM.Initialize();

            palette = DM.DataSet.PaintPalette;
            main_color = DM.DataSet.MainColorIndex;
            sub_color = DM.DataSet.SubColorIndex;
        }

        /// <summary>
        /// スレッド開始
        /// </summary>
        public void Start()
        {
            // The flag is set before the thread starts, so the new thread's first loop check
            // already sees true. A second Start call throws, since a Thread can be started only
            // once.
            _is_continue = true;
            _working_thread.Start();
        }

        /// <summary>
        /// スレッド終了
        /// </summary>
        public void Stop()
        {
            // Only clears the flag. The loop ends after it finishes its current request or its
            // idle sleep, and this method returns without waiting for that.
            _is_continue = false;
        }

        /// <summary>
        /// 中断
        /// </summary>
        public void Abort()
        {
            if (_working_thread.IsAlive == true)
            {
                // Join blocks the caller until the aborted thread has actually ended, so once
                // Abort returns, no request is still being processed.
                _working_thread.Abort();
                _working_thread.Join();
            }
        }

        /// <summary>
        /// スレッド関数
        /// </summary>
        private void ThreadFunction()
        {
            // Each pass takes at most one request, handles it completely and then checks the flag
            // again, so requests run strictly in the order GetMessage returns them. A null result
            // is treated as an empty queue.
            while (true == _is_continue)
            {
                RequestMessage request_message = RequestQueue.GetMessage();

                if (request_message != null)
                {
                    // Every RequestCode value has a case here, with None as a no-op. The concrete
                    // request class is taken from the code through an as cast, so a message's
                    // Request value must match its class.
                    switch (request_message.Request)
                    {
                        case RequestCode.DataSaved:
                            {
                                // Marks the current data as saved; nothing is posted back to the
                                // client.
                                DM.SetSavePoint();
                            }
                            break;
                        case RequestCode.DataDecide:
                            {
                                RMDataDecide rm = request_message as RMDataDecide;

                                // Decide and Reject are each followed by a view-status notice,
                                // which carries the image's current position, scale factor and
                                // unit.
                                Decide(rm.ImageID);
                                NoticeViewStatus(rm.ResponseManager, rm.ImageID);
                            }
                            break;
                        case RequestCode.DataReject:
                            {
                                RMDataReject rm = request_message as RMDataReject;

                                Reject();
                                NoticeViewStatus(rm.ResponseManager, rm.ImageID);
                            }
                            break;
                        case RequestCode.PixelGuidShow:
                            {
                                RMPixelGuidShow rm = request_message as RMPixelGuidShow;

                                // Guide and rubber-band requests only change drawing state; none
                                // of these four cases posts a notice.
                                ShowPixelGuid(rm.ImageID, rm.BeginRow, rm.BeginColumn, rm.EndRow, rm.EndColumn);
                            }
                            break;
                        case RequestCode.PixelGuidHide:
                            {
                                HidePixelGuid();
                            }
                            break;
                        case RequestCode.RubberBandShow:
                            {
                                RMRubberBandShow rm = request_message as RMRubberBandShow;

                                ShowRubberBand(rm.BaseX, rm.BaseY, rm.CurrentX, rm.CurrentY);
                            }
                            break;
                        case RequestCode.RubberBandHide:
                            {
                                HideRubberBand();
                            }
                            break;
                        case RequestCode.FileNew:
                            {
                                // The queue's progress is reset before the progress notice is
                                // posted. This notice uses the default counter type, unlike the
                                // animation case, which marks its notice Private and uses this
                                // class's own counters.
                                RequestQueue.InitializeProgress();
                                request_message.ResponseManager.Post(new NMProgressShow(
                                    Resource.STATUS_PREPARING));

                                RMFileNew rm = request_message as RMFileNew;
                                ImageDataInfo[] info = null;

                                // An image-added notice is posted only when New succeeds; on
                                // failure nothing is posted, not even an error result.
                                if (Image.New(rm.DrawAreaWidth, rm.DrawAreaHeight, rm.DpiX, rm.DpiY, out info) == true)
                                {
                                    request_message.ResponseManager.Post(new NMImageAdd(info));
                                }
                            }
                            break;
                        case RequestCode.FileLoad:
                            {
                                RequestQueue.InitializeProgress();
                                request_message.ResponseManager.Post(new NMProgressShow(
                                    Resource.STATUS_LOADING));

                                RMFileLoad rm = request_message as RMFileLoad;
                                ImageDataInfo[] info = null;

                                bool ret = File.Load(
                                    rm.FileName, rm.DrawAreaWidth, rm.DrawAreaHeight, rm.DpiX, rm.DpiY, out info);

                                // Images are announced only on success, but the result below can
                                // still be posted on failure.
                                if (ret == true)
                                {
                                    request_message.ResponseManager.Post(new NMImageAdd(info));
                                }

                                // A result notice goes out only if File.Descriptions holds at
                                // least one message, with Error when the operation returned false
                                // and Normal otherwise. A failed load with no messages therefore
                                // posts nothing.
                                if (File.Descriptions.Count > 0)
                                {
                                    ResultCode result_code = ((ret == true) ? ResultCode.Normal : ResultCode.Error);
                                    request_message.ResponseManager.Post(new NMResult(rm.Request, result_code, File.Descriptions));
                                }
                            }
                            break;
                        case RequestCode.FileSave:
                            {
                                RMFileSave rm = request_message as RMFileSave;

                                // Saving posts no progress or image notice; only the result rule
                                // below applies.
                                bool ret = File.Save(rm.FileName, rm.ImageID);

                                if (File.Descriptions.Count > 0)
                                {
                                    ResultCode result_code = ((ret == true) ? ResultCode.Normal : ResultCode.Error);
                                    request_message.ResponseManager.Post(new NMResult(rm.Request, result_code, File.Descriptions));
                                }
                            }
                            break;
                        case RequestCode.FileImportBin:
                            {
                                // Follows the same sequence as FileLoad: reset progress, show
                                // loading, add images on success, then report any collected
                                // messages.
                                RequestQueue.InitializeProgress();
                                request_message.ResponseManager.Post(new NMProgressShow(
                                    Resource.STATUS_LOADING));

                                RMFileImportBin rm = request_message as RMFileImportBin;
                                ImageDataInfo[] info = null;

                                bool ret = File.ImportFromBin(
                                    rm.FileName, rm.DrawAreaWidth, rm.DrawAreaHeight, rm.DpiX, rm.DpiY, out info);

                                if (ret == true)
                                {
                                    request_message.ResponseManager.Post(new NMImageAdd(info));
                                }

                                if (File.Descriptions.Count > 0)
                                {
                                    ResultCode result_code = ((ret == true) ? ResultCode.Normal : ResultCode.Error);
                                    request_message.ResponseManager.Post(new NMResult(rm.Request, result_code, File.Descriptions));
                                }
                            }
                            break;
                        case RequestCode.FileImportCsv:
                            {
                                RequestQueue.InitializeProgress();
                                request_message.ResponseManager.Post(new NMProgressShow(
                                    Resource.STATUS_LOADING));

                                RMFileImportCsv rm = request_message as RMFileImportCsv;
                                ImageDataInfo[] info = null;

                                // The CSV import also needs the text encoding and the prefix and
                                // suffix that frame each value in the file.
                                bool ret = File.ImportFromCsv(
                                    rm.FileName, rm.Encode, rm.Prefix, rm.Suffix, rm.DrawAreaWidth,
                                    rm.DrawAreaHeight, rm.DpiX, rm.DpiY, out info);

                                if (ret == true)
                                {
                                    request_message.ResponseManager.Post(new NMImageAdd(info));
                                }

                                if (File.Descriptions.Count > 0)
                                {
                                    ResultCode result_code = ((ret == true) ? ResultCode.Normal : ResultCode.Error);
                                    request_message.ResponseManager.Post(new NMResult(rm.Request, result_code, File.Descriptions));
                                }
                            }
                            break;
                        case RequestCode.FileExportBin:
                            {
                                RMFileExportBin rm = request_message as RMFileExportBin;

                                // Exports post no progress notice and no image change, only a
                                // result when messages exist.
                                bool ret = File.ExportToBin(rm.FileName);

                                if (File.Descriptions.Count > 0)
                                {
                                    ResultCode result_code = ((ret == true) ? ResultCode.Normal : ResultCode.Error);
                                    request_message.ResponseManager.Post(new NMResult(rm.Request, result_code, File.Descriptions));
                                }
                            }
                            break;
                        case RequestCode.FileExportCsv:
                            {
                                RMFileExportCsv rm = request_message as RMFileExportCsv;

                                bool ret = File.ExportToCsv(rm.FileName, rm.Encode, rm.Prefix, rm.Suffix);

                                if (File.Descriptions.Count > 0)
                                {
                                    ResultCode result_code = ((ret == true) ? ResultCode.Normal : ResultCode.Error);
                                    request_message.ResponseManager.Post(new NMResult(rm.Request, result_code, File.Descriptions));
                                }
                            }
                            break;
                        case RequestCode.EditUndo:
                            {
                                // Undo returns uint.MaxValue when no image needs redrawing. The
                                // sequence notice is posted before that check, so the client
                                // always receives the current image order after an undo.
                                uint id = Edit.Undo();

                                RMEditUndo rm = request_message as RMEditUndo;

                                rm.ResponseManager.Post(
                                    new NMImageSequence(DM.DataSet.EnvAnimation.ImageSequence));

                                if (id != uint.MaxValue)
                                {
                                    // For a real ID, the image is rebuilt at the requested view
                                    // size before NMViewUpdate, so the update refers to the new
                                    // buffer; the status notice follows last.
                                    MakeImage(id, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                    rm.ResponseManager.Post(new NMViewUpdate(id));
                                    NoticeViewStatus(rm.ResponseManager, id);
                                }
                            }
                            break;
                        case RequestCode.EditRedo:
                            {
                                // Redo mirrors Undo, including the uint.MaxValue check and the
                                // unconditional sequence notice.
                                uint id = Edit.Redo();

                                RMEditRedo rm = request_message as RMEditRedo;

                                rm.ResponseManager.Post(
                                    new NMImageSequence(DM.DataSet.EnvAnimation.ImageSequence));

                                if (id != uint.MaxValue)
                                {
                                    MakeImage(id, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                    rm.ResponseManager.Post(new NMViewUpdate(id));
                                    NoticeViewStatus(rm.ResponseManager, id);
                                }
                            }
                            break;
                        case RequestCode.EditCopy:
                            {
                                RMEditCopyPixels rm = request_message as RMEditCopyPixels;
                                PaintPixels pixels = null;

                                // The copied pixels come back through the out value and are posted
                                // in whatever state CopyPixel left them.
                                Edit.CopyPixel(rm.ImageID, rm.Row, rm.Column, rm.RowCount, rm.ColumnCount, out pixels);

                                request_message.ResponseManager.Post(new NMEditCopyPixels(pixels));
                            }
                            break;
                        case RequestCode.EditPaste:
                            {
                                RMEditPastePixels rm = request_message as RMEditPastePixels;

                                // Paste and delete change data only and post no view update; to
                                // see the result, the client has to send a redraw or refresh
                                // request.
                                Edit.PastePixel(rm.ImageID, rm.Row, rm.Column, rm.Source);
                            }
                            break;
                        case RequestCode.EditDelete:
                            {
                                RMEditDeletePixels rm = request_message as RMEditDeletePixels;

                                Edit.DeletePixel(rm.ImageID, rm.Row, rm.Column, rm.RowCount, rm.ColumnCount);
                            }
                            break;
                        case RequestCode.ViewSide:
                            {
                                RMViewPosition rm = request_message as RMViewPosition;

                                // The five view commands only change view state and post nothing.
                                // A ViewRedraw or ViewRefresh has to follow for the client to get
                                // the new image.
                                View.Position(rm.ImageID, rm.Position);
                            }
                            break;
                        case RequestCode.ViewLayout:
                            {
                                RMViewLayout rm = request_message as RMViewLayout;

                                View.Layout(rm.ImageID, rm.Layout);
                            }
                            break;
                        case RequestCode.ViewMove:
                            {
                                RMViewMove rm = request_message as RMViewMove;

                                View.Move(rm.ImageID, rm.X, rm.Y);
                            }
                            break;
                        case RequestCode.ViewZoom:
                            {
                                RMViewZoom rm = request_message as RMViewZoom;

                                View.Zoom(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight, rm.Level);
                            }
                            break;
                        case RequestCode.ViewFit:
                            {
                                RMViewFit rm = request_message as RMViewFit;

                                View.Fit(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                            }
                            break;
                        case RequestCode.ViewRedraw:
                            {
                                RMViewRedraw rm = request_message as RMViewRedraw;

                                // Redraw rebuilds the figures first, then the image, and then
                                // notifies. Unlike ViewRefresh, it does not check that the ID
                                // exists.
                                DrawFigures(rm.ImageID);

                                MakeImage(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                rm.ResponseManager.Post(new NMViewUpdate(rm.ImageID));

                                NoticeViewStatus(rm.ResponseManager, rm.ImageID);
                            }
                            break;
                        case RequestCode.ViewRefresh:
                            {
                                RMViewRefresh rm = request_message as RMViewRefresh;

                                // Refresh skips images that are not in the data set, so a request
                                // for a removed image posts nothing.
                                if (DM.DataSet.ImageDatas.Contains(rm.ImageID) == true)
                                {
                                    MakeImage(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                    rm.ResponseManager.Post(new NMViewUpdate(rm.ImageID));

                                    NoticeViewStatus(rm.ResponseManager, rm.ImageID);
                                }
                            }
                            break;
                        case RequestCode.ViewStatus:
                            {
                                RMViewStatus rm = request_message as RMViewStatus;
                            }
                            break;
                        case RequestCode.ColorMain:
                            {
                                RMColorMain rm = request_message as RMColorMain;

                                // Colour choices are stored directly in the shared data set, with
                                // no notice back.
                                DM.DataSet.MainColorIndex = rm.ColorIndex;
                            }
                            break;
                        case RequestCode.ColorSub:
                            {
                                RMColorSub rm = request_message as RMColorSub;

                                DM.DataSet.SubColorIndex = rm.ColorIndex;
                            }
                            break;
                        case RequestCode.PaintDot:
                            {
                                RMPaintDot rm = request_message as RMPaintDot;
                                // Dots and fills always rebuild the image and post an update,
                                // whereas a line does so only when Line returns true.
                                Paint.Dot(rm.ImageID, rm.Row, rm.Column, rm.Color);

                                MakeImage(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                rm.ResponseManager.Post(new NMViewUpdate(rm.ImageID));
                            }
                            break;
                        case RequestCode.PaintLine:
                            {
                                RMPaintLine rm = request_message as RMPaintLine;
                                bool ret = Paint.Line(rm.ImageID, rm.X1, rm.Y1, rm.X2, rm.Y2, rm.Color);

                                if (ret == true)
                                {
                                    MakeImage(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                    rm.ResponseManager.Post(new NMViewUpdate(rm.ImageID));
                                }
                            }
                            break;
                        case RequestCode.PaintFill:
                            {
                                RMPaintFill rm = request_message as RMPaintFill;
                                Paint.Fill(rm.ImageID, rm.Row, rm.Column, rm.Color);

                                MakeImage(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                rm.ResponseManager.Post(new NMViewUpdate(rm.ImageID));
                            }
                            break;
                        case RequestCode.TransformFlip:
                            {
                                RMTransformFlip rm = request_message as RMTransformFlip;

                                // Only the two known directions change the image. NMViewUpdate is
                                // posted after either branch, and also when neither matches.
                                if (rm.FlipDirection == TransformDirection.Horizontal)
                                {
                                    Paint.FlipHorizontal(rm.ImageID);
                                    MakeImage(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                }
                                else if (rm.FlipDirection == TransformDirection.Vertical)
                                {
                                    Paint.FlipVertical(rm.ImageID);
                                    MakeImage(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                }

                                rm.ResponseManager.Post(new NMViewUpdate(rm.ImageID));
                            }
                            break;
                        case RequestCode.TransformShift:
                            {
                                RMTransformShift rm = request_message as RMTransformShift;

                                // Shifting always rebuilds the image and posts an update, without
                                // checking a result.
                                Paint.ShiftRow(rm.ImageID, rm.Direction);
                                MakeImage(rm.ImageID, rm.ViewAreaWidth, rm.ViewAreaHeight);
                                rm.ResponseManager.Post(new NMViewUpdate(rm.ImageID));
                            }
                            break;
                        case RequestCode.ImageAdd:
                            {
                                RMImageAdd rm = request_message as RMImageAdd;
                                ImageDataInfo[] info = null;

                                // Works like FileNew but calls Add and posts no progress notice.
                                if (Image.Add(rm.DrawAreaWidth, rm.DrawAreaHeight, rm.DpiX, rm.DpiY, out info) == true)
                                {
                                    request_message.ResponseManager.Post(new NMImageAdd(info));
                                }
                            }
                            break;
                        case RequestCode.ImageRemove:
                            {
                                RMImageRemove rm = request_message as RMImageRemove;

                                // The removal notice is posted only when Remove reports success.
                                if (Image.Remove(rm.ImageID) == true)
                                {
                                    request_message.ResponseManager.Post(new NMImageRemove(rm.ImageID));
                                }
                            }
                            break;
                        case RequestCode.ImageRename:
                            {
                                RMImageRename rm = request_message as RMImageRename;

                                // Rename, duplicate-count and sequence changes are echoed back
                                // with the requested values, without checking a result.
                                Image.Rename(rm.ImageID, rm.ImageName);
                                request_message.ResponseManager.Post(new NMImageRename(rm.ImageID, rm.ImageName));
                            }
                            break;
                        case RequestCode.ImageDuplicateCount:
                            {
                                RMImageDuplicateCount rm = request_message as RMImageDuplicateCount;

                                Image.ChangeDuplicateCount(rm.ImageID, rm.DuplicateCount);
                                request_message.ResponseManager.Post(
                                    new NMImageDuplicateCount(rm.ImageID, rm.DuplicateCount));
                            }
                            break;
                        case RequestCode.ImageSequence:
                            {
                                RMImageSequence rm = request_message as RMImageSequence;

                                Image.ChangeSequence(rm.Sequence);
                                request_message.ResponseManager.Post(
                                    new NMImageSequence(rm.Sequence));
                            }
                            break;
                        case RequestCode.BitmapImageCreate:
                            {
                                RMBitmapImage rm = request_message as RMBitmapImage;

                                // The bitmap is built on this thread and sent in the notice
                                // together with the image ID.
                                request_message.ResponseManager.Post(new NMBitmapImage(
                                    rm.ImageID, Image.CreateBitmapImage(rm.ImageID, rm.Width, rm.Height, rm.Margin)));
                            }
                            break;
                        case RequestCode.AnimationDataCreate:
                            {
                                // One unit per image in the sequence plus one more; for a sequence
                                // of 4 images the count is 5, and the counter starts at 0 of 5.
                                int count = DM.DataSet.EnvAnimation.ImageSequence.Length + 1;

                                // Both counters are set before the Private progress notice is
                                // posted, so anything reading ProgressCount and ProgressValue
                                // after that notice sees this request's values.
                                ProgressValue = 0;
                                ProgressCount = count;

                                request_message.ResponseManager.Post(new NMProgressShow(
                                    Resource.STATUS_PREPARING, ProgressCounterCode.Private));

                                RMAnimationData rm = request_message as RMAnimationData;

                                // CreateBitmapImages receives _progress_value by ref and may
                                // change it while it builds the images.
                                var images = Image.CreateBitmapImages(
                                    DM.DataSet.EnvAnimation.ImageSequence, rm.Width, rm.Height, rm.Margin, ref _progress_value);

                                var data = GetDuplicateCountArray();

                                // Forced to the full count after the duplicate-count array is
                                // built, whatever value the image build left, so the counter
                                // reaches ProgressCount only when both steps are done.
                                ProgressValue = count;

                                request_message.ResponseManager.Post(new NMAnimationData(images, data));
                            }
                            break;
                        case RequestCode.None:
                            {
                            }
                            break;
                    }

                    // 処理スレッドのスケジューリングを緩める(処理は継続)
                    Thread.Sleep(0);
                }
                else
                {
                    // 要求待ちは、鋭意スケジューリング待ち(処理が終了するまで継続)
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Builds a status notice for one image from its display settings (side position, scale
        /// factor and unit) plus four fixed values, and posts it to the given response queue. The
        /// ID must be present in ImageDatas.
        /// </summary>
        private void NoticeViewStatus(MessageManager<NoticeMessage> response, uint image_id)
        {
            var nm = new NMViewStatus(
                    image_id,
                    -1,
                    -1,
                    0,
                    0,
                    DM.DataSet.ImageDatas[image_id].EnvDisplay.Position,
                    DM.DataSet.ImageDatas[image_id].EnvDisplay.ScaleFactor,
                    DM.DataSet.ImageDatas[image_id].EnvDisplay.Unit);

            response.Post(nm);
        }
    }
}
