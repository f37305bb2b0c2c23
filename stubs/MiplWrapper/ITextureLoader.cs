// Stand-in for MiplWrapper, the image engine's native library: loads an image file through a reader; registered by the
// program in IOContainer.
namespace MiplWrapper
{
    public interface ITextureLoader
    {
        IMiplImage LoadImage(IImageReaderWrapper imageReader, string path);
    }
}
