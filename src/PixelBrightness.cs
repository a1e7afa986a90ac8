/*
 * Bit flags for the three LED sources. Each combination is an OR of Left 1, Right 2 and Center 4,
 * so Mix is 5 and White is 7.
 */
namespace RenveBex
{
    /// <summary>
    /// LEDの発光の組み合わせを表すピクセル値(Digital8パレットの色番号)
    /// </summary>
    static class PixelBrightness
    {
        public const byte Left = 1;
        public const byte Right = 2;
        public const byte Center = 4;
        public const byte Mix = Left | Center;
        public const byte RightMix = Right | Left;
        public const byte RightCenterMix = Right | Center;
        public const byte White = Left | Right | Center;
    }
}
