/*
 * An image exposes its uniform image as an otherwise empty control interface.
 */
namespace Common.Infrastructure.Images
{
    public interface IImageControl
    {
    }

    public interface IImage
    {
        IImageControl UniformImage { get; }
    }
}
