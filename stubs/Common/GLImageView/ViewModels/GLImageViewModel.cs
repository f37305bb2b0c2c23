// Stand-in for the renderer's GL image view model (Common.GLImageView, a native OpenGL renderer, which cannot be had
// here): it keeps the control settings of the module shown and the preview it was given, and its zoom part.
using System.Threading;
using System.Threading.Tasks;
using Common.Core.Interfaces.ImageView;
using Common.Infrastructure.Images;
using Common.MVVM;

namespace Common.GLImageView.ViewModels
{
    public class GLImageViewModel : ObservableItem, IImageViewModel
    {
        private ZoomImageViewModel _zoomImageViewModel;
        private IControlSettings _controlSettings;
        private IImage _preview;

        public IZoomImageViewModel ZoomImageViewModel => _zoomImageViewModel ??= new ZoomImageViewModel();

        public IControlSettings ControlSettings { get => _controlSettings; private set => SetProperty(ref _controlSettings, value); }

        public IImage Preview { get => _preview; private set => SetProperty(ref _preview, value); }

        public void LoadControlSettings(IControlSettings controlSettings) => ControlSettings = controlSettings;

        public void ResetControlSettings() => ControlSettings = null;

        public Task SetPreviewAsync(IImage image, CancellationToken token)
        {
            if (!token.IsCancellationRequested)
            {
                Preview = image;
            }

            return Task.CompletedTask;
        }
    }
}
