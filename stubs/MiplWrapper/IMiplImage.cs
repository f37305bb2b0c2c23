// Stand-in for MiplWrapper, the image engine's native library: an image that it has loaded.
namespace MiplWrapper
{
    public interface IMiplImage
    {
    }
}
