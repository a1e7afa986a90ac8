/*
 * Notice message tagged with the color palette code, carrying a palette and its main and sub color
 * indices.
 */
using RenveBex.DataModel;

namespace RenveBex.Notice {
  class NMColorPalette : NoticeMessage {
    public PaintPalette Palette { get; private set; }
    public byte MainColorIndex { get; private set; }
    public byte SubColorIndex { get; private set; }
    public NMColorPalette(PaintPalette palette, byte main_color_index, byte sub_color_index) {
      // Properties are only set here, so each notice stays fixed once built.
      Notice = NoticeCode.ColorPalette;
      Palette = palette;
      MainColorIndex = main_color_index;
      SubColorIndex = sub_color_index;
    }
  }
}
