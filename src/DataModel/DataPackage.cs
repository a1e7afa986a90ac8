/*
 * Holds the editor's shared drawing state: the overlay drawables, the main and sub color indexes,
 * the eraser size, the item managers for circle pixels, rect pixels and image data, the palette
 * and the setting objects. The constructor leaves every reference null except PixelSearchRange.
 * The owner must assign the three item managers before Clear or MakePixelSearchRange runs.
 * MakePixelSearchRange splits the circle-pixel list into contiguous ranges, at most one per
 * processor, and keeps them in PixelSearchRange.
 */
using System;
using System.Collections.Generic;

namespace RenveBex.DataModel
{
    internal class DataPackage
    {
        /// <summary>
        /// Target number of circle pixels per range. MakePixelSearchRange divides the pixel count
        /// by this value to choose how many ranges to make.
        /// </summary>
        private const double SEARCH_UNIT_THRESHOLD = 2000;

        public DrawBaseLine BaseLine { get; set; }

        public DrawGrid Grid { get; set; }

        public DrawPixelBack PixelBack { get; set; }

        public DrawPixelGuid PixelGuid { get; set; }

        public DrawRubberBand RubberBand { get; set; }

        public byte MainColorIndex { get; set; }

        public byte SubColorIndex { get; set; }

        public int EraserSize { get; set; }

        public ItemManager<DrawPixel> DrawCirclePixels { get; set; }

        public ItemManager<DrawPixel> DrawRectPixels { get; set; }

        public ItemManager<ImagePackage> ImageDatas { get; set; }

        public PaintPalette PaintPalette { get; set; }

        public SettingDesigner EnvDesigner { get; set; }

        public SettingPov EnvPov { get; set; }

        public SettingAnimation EnvAnimation { get; set; }

        public List<ListRange> PixelSearchRange { get; private set; }

        public DataPackage()
        {
            BaseLine = null;
            Grid = null;
            PixelBack = null;
            PixelGuid = null;
            RubberBand = null;
            MainColorIndex = 0;
            SubColorIndex = 0;
            EraserSize = 0;
            DrawCirclePixels = null;
            DrawRectPixels = null;
            ImageDatas = null;
            this.PaintPalette = null;
            EnvDesigner = null;
            EnvPov = null;
            EnvAnimation = null;
            PixelSearchRange = new List<ListRange>();
        }

        /// <summary>
        /// Empties the range list and the three item managers. None of them is checked for null, so
        /// all three must already be assigned.
        /// </summary>
        public void Clear()
        {
            PixelSearchRange.Clear();
            DrawCirclePixels.Clear();
            DrawRectPixels.Clear();
            ImageDatas.Clear();
        }

        /// <summary>
        /// Rebuilds PixelSearchRange as consecutive, non-overlapping ranges that together cover
        /// every circle pixel. With no circle pixels the list is left empty. The range count is
        /// Count / 2000 rounded with Math.Round (halves go to even), capped at
        /// Environment.ProcessorCount and raised to at least 1.
        /// </summary>
        public void MakePixelSearchRange()
        {
            PixelSearchRange.Clear();
            if (DrawCirclePixels.Count > 0)
            {
                // For 5000 pixels, 2.5 rounds to 2; with 8 processors that gives a unit of 2500
                // and the ranges (0, 2500) and (2500, 2500). For 500 pixels the rounding gives 0,
                // which the Max below raises to 1, giving the single range (0, 500).
                int range_count = (int)Math.Round(DrawCirclePixels.Count / SEARCH_UNIT_THRESHOLD);
                range_count = Math.Min(range_count, Environment.ProcessorCount);
                range_count = Math.Max(range_count, 1);
                double default_unit = DrawCirclePixels.Count / (double)range_count;

                int start_idx = 0;
                int seek_count = 0;
                PixelSearchRange.Capacity = range_count;
                for (int i = 1; i <= range_count; ++i)
                {
                    if (i == range_count)
                    {
                        // ラストまで
                        seek_count = DrawCirclePixels.Count - start_idx;
                    }
                    else
                    {
                        // Each boundary is the truncated multiple of the fractional unit, so range
                        // sizes differ by at most one. For 5001 pixels, three ranges of unit 1667
                        // give boundaries 1667 and 3334, and the final range takes the remaining
                        // 1667.
                        seek_count = (int)(default_unit * i) - start_idx;
                    }
                    PixelSearchRange.Add(new ListRange(start_idx, seek_count));
                    start_idx += seek_count;
                }
            }
        }
    }
}
