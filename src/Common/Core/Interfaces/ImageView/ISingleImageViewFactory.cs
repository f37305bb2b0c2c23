/*
 * Creates the image view used for a single image.
 */
namespace Common.Core.Interfaces.ImageView
{
    public interface ISingleImageViewFactory
    {
        IImageView GetSingleImageView();
    }
}
