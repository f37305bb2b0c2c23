/*
 * An image view exposing the view model that drives it.
 */
namespace Common.Core.Interfaces.ImageView
{
    public interface IImageView
    {
        IImageViewModel ViewModel { get; }
    }
}
