/*
 * Request tagged RequestCode.FileImportCsv that carries the parameters for a CSV import: the file
 * name and text encoding, prefix and suffix strings, the drawing-area size as ints, and horizontal
 * and vertical DPI as floats. The response manager passed in goes to the RequestMessage base
 * constructor, which stores it as ResponseManager. Every other value is set once here and is
 * read-only afterwards.
 */
using RenveBex.Notice;
using System.Text;

namespace RenveBex.Request
{
    class RMFileImportCsv : RequestMessage
    {
        public string FileName { get; private set; }
        public Encoding Encode { get; private set; }
        public string Prefix { get; private set; }
        public string Suffix { get; private set; }
        public int DrawAreaWidth { get; private set; }
        public int DrawAreaHeight { get; private set; }
        public float DpiX { get; private set; }
        public float DpiY { get; private set; }

        public RMFileImportCsv(MessageManager<NoticeMessage> response_manager,
            string filename, Encoding encode, string prefix, string suffix,
            int draw_area_width, int draw_area_height,
            float dpi_x, float dpi_y
            ) : base(response_manager)
        {
            Request = RequestCode.FileImportCsv;
            FileName = filename;
            Encode = encode;
            Prefix = prefix;
            Suffix = suffix;
            DrawAreaWidth = draw_area_width;
            DrawAreaHeight = draw_area_height;
            DpiX = dpi_x;
            DpiY = dpi_y;
        }
    }
}
