/*
 * Shows live preview images in a shared image view while this view is navigated to, under
 * DevelopLook control settings. OnNavigateTo subscribes to the notifier's async preview event and
 * loads the settings into the image view. OnNavigateFrom reverses this: it resets the settings,
 * unsubscribes and clears the preview by passing null. Each OnNavigateTo adds the handler again,
 * so the calls are meant to come in pairs.
 */
using Common.Core.DataModels;
using Common.Core.Interfaces;
using Common.Core.Interfaces.ImageView;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Images;
using Common.MVVM;
using Common.PresetsList.Models.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Luminar.UI.ViewModels.Preview
{
    public class PreviewLookImageViewModel: ObservableItem, INavigateAware
    {
        private readonly IDispatcher _dispatcher;
        private readonly ISinglePreviewNotifier _previewNotifier;
        private readonly IControlSettings _controlSettings;

        /// <summary>
        /// Width and Height are read through to the zoom view model's control size on each access
        /// and are not cached.
        /// </summary>
        public double Width => ImageView.ViewModel.ZoomImageViewModel.ControlSize.Width;
        public double Height => ImageView.ViewModel.ZoomImageViewModel.ControlSize.Height;
        public IImageView ImageView { get; }

        public PreviewLookImageViewModel(IImageView imageView, ISinglePreviewNotifier previewNotifier, IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            // The settings object is built once and the same instance is loaded on every
            // navigation.
            _controlSettings = new ControlSettings()
            {
                ControlType = NavigationToViewEnum.DevelopLook
            };
            _previewNotifier = previewNotifier.OrThrowIfNull(nameof(previewNotifier));
            ImageView = imageView;
        }

        public void OnNavigateTo(IImageDocument document)
        {
            //subscribe
            _previewNotifier.PreviewChangedAsync += OnPreviewChangedAsync;
            ImageView.ViewModel.LoadControlSettings(_controlSettings);
        }

        public void OnNavigateFrom()
        {
            //unsubscribe
            ImageView.ViewModel.ResetControlSettings();
            _previewNotifier.PreviewChangedAsync -= OnPreviewChangedAsync;
            // This call is not awaited because OnNavigateFrom is synchronous; a null image clears
            // the preview.
            ImageView.ViewModel.SetPreviewAsync(null, CancellationToken.None).DontAwaitLogError();
        }

        private async Task OnPreviewChangedAsync(IImage image, CancellationToken token)
        {
            // The image and cancellation token from the notifier are passed on unchanged.
            await ImageView.ViewModel.SetPreviewAsync(image, token).FreeContext();
        }
    }
}
