/*
 * Defines the pixel-background figure: its constructor sets the PixelBack history and figure
 * codes, and its Make reports success without building any shape.
 */
namespace RenveBex.DataModel
{
    class DrawPixelBack : DrawFigure
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DrawPixelBack()
        {
            HistoryDataType = HistoryDataCode.DrawPixelBack;
            FigureType = FigureCode.PixelBack;
        }

        /// <summary>
        /// 作図
        /// </summary>
        public override bool Make()
        {
            return true;
        }
    }
}
