/*
 * Immutable integer width and height, set only by the constructor; the default is 0 by 0.
 */
namespace Common.ImageProcessing.Primitives
{
    public struct IntSize
    {
        public IntSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
    }
}
