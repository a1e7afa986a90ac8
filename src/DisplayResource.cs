/*
 * Declares enums and delegates shared across the program: request and notice codes for the command
 * thread, figure and history kinds, drawing and progress callbacks, and view, paint and transform
 * options. Enum members get implicit values from 0 in declaration order, so inserting a member
 * renumbers every member after it.
 */
namespace RenveBex
{
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down
    }

    public enum DisplayUnit
    {
        Millimeter,
        Inch
    }

    /// <summary>
    /// Both callbacks draw onto a Graphics supplied by the caller: the first for a figure chosen by
    /// ID, the second for the image buffer at a given opacity.
    /// </summary>
    public delegate void DrawGuidFigure(uint id, System.Drawing.Graphics g);
    public delegate void DrawImageBuffer(double opacity, System.Drawing.Graphics g);


    public enum FigureCode
    {
        None,
        Line,
        Arc,
        Ellipse,
        Composite,
        BaseLine,
        GridLine,
        PixelBack,
        PixelGuid,
        RubberBand,
        CirclePixel,
        RectPixel
    }

    /// <summary>
    /// 進捗度の取得
    /// </summary>
    public delegate void GetProgress(ProgressCounterCode counter_type, out int count, out int value);

    public enum HistoryDataCode
    {
        None,
        DrawLine,
        DrawBaseLine,
        DrawGridLine,
        DrawPixelBack,
        DrawCirclePixel,
        DrawRectPixel,
        DrawSketch,
        PaintPixel,
        PaintPalette,
        EnvDesigner,
        EnvDisplay,
        EnvPov,
        EnvAnimation,
        ImageData,
        CirclePixelList,
        RectPixelList,
        SketchList,
        ImageDataList
    }

    public enum LayoutCode
    {
        None,
        Circle,
        Rectangle,
    }

    internal enum NoticeCode
    {
        Result,
        ProgressShow,
        ImageAdd,
        ImageRemove,
        ImageRename,
        ImageDuplicateCount,
        ImageSequence,
        ImageShow,
        BitmapImageCreate,
        AnimationDataCreate,
        EditCopyPixel,
        ViewUpdate,
        ViewStatus,
        ColorPalette,
    }

    public enum OperationCode
    {
        None,
        Default,
        Pencil,
        Eraser,
        Line,
        Fill,
    }

    public enum PaletteCode
    {
        None,
        Mono,
        Digital8
    }

    /// <summary>
    /// In the command thread, only the animation request names a counter type, Private, and it
    /// pairs it with that class's own count and value.
    /// </summary>
    public enum ProgressCounterCode
    {
        None,
        Request,
        Private
    }

    /// <summary>
    /// The command thread's dispatch switch has a case for each member, and None does nothing
    /// there.
    /// </summary>
    internal enum RequestCode
    {
        None,
        ImageAdd,
        ImageRemove,
        ImageRename,
        ImageDuplicateCount,
        ImageSequence,
        BitmapImageCreate,
        AnimationDataCreate,
        PixelGuidShow,
        PixelGuidHide,
        RubberBandShow,
        RubberBandHide,
        DataDecide,
        DataReject,
        DataSaved,
        FileNew,
        FileLoad,
        FileSave,
        FileImportBin,
        FileImportCsv,
        FileExportBin,
        FileExportCsv,
        EditUndo,
        EditRedo,
        EditCopy,
        EditPaste,
        EditDelete,
        ViewSide,
        ViewLayout,
        ViewMove,
        ViewZoom,
        ViewFit,
        ViewRedraw,
        ViewRefresh,
        ViewStatus,
        PaintDot,
        PaintLine,
        PaintFill,
        TransformFlip,
        TransformShift,
        ColorMain,
        ColorSub
    }

    /// <summary>
    /// The file cases of the command thread choose only Normal or Error, based on an operation's
    /// boolean result.
    /// </summary>
    public enum ResultCode
    {
        Normal,
        Warning,
        Error
    }

    public enum RubberBandFigureCode
    {
        Line,
        Rectangle
    }

    public enum ShiftDirection
    {
        Forward,
        Backward,
        Inside,
        Outside
    }

    public enum TransformDirection
    {
        Horizontal,
        Vertical,
    }

    public enum ViewPosition
    {
        None,
        RightSide,
        LeftSide
    }
}
