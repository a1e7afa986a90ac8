/*
 * Read-only notice tagged NoticeCode.ViewStatus that bundles one snapshot of a view's state for an
 * image: row and column, an X/Y position, the view position, scale factor and display unit. All
 * values are fixed by the constructor, and the private setters keep receivers from altering them.
 */
namespace RenveBex.Notice
{
    class NMViewStatus : NoticeMessage
    {
        public uint ImageID { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public ViewPosition Position { get; private set; }
        public double ScaleFactor { get; private set; }
        public DisplayUnit Unit { get; private set; }

        public NMViewStatus(uint image_id, int row, int column,
            double x, double y, ViewPosition position, double scale_factor,
            DisplayUnit unit)
        {
            Notice = NoticeCode.ViewStatus;
            ImageID = image_id;
            Row = row;
            Column = column;
            X = x;
            Y = y;
            Position = position;
            ScaleFactor = scale_factor;
            Unit = unit;
        }
    }
}
