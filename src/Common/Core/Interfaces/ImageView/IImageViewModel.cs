/*
 * Image view model: loads or resets control settings, sets a preview asynchronously with
 * cancellation, and exposes its zoom view model.
 */
using System.Threading;
using System.Threading.Tasks;
using Common.Infrastructure.Images;

namespace Common.Core.Interfaces.ImageView
{
    public interface IImageViewModel
    {
        IZoomImageViewModel ZoomImageViewModel { get; }

        void LoadControlSettings(IControlSettings controlSettings);

        void ResetControlSettings();

        Task SetPreviewAsync(IImage image, CancellationToken token);
    }
}
