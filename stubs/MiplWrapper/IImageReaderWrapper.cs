// Stand-in for MiplWrapper, the image engine's native library: its image file reader, registered by the program in IOContainer.
namespace MiplWrapper
{
    public interface IImageReaderWrapper
    {
    }
}
