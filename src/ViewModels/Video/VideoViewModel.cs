/*
 * Exposes the file path of the storage's currently selected item for a video view. The path is
 * read once at construction and is null when nothing is selected; the navigation hooks leave it
 * unchanged.
 */
using Common.Core.Interfaces;
using Common.MVVM;
using Luminar.DAM.Core.Storages;
using Unity;

namespace Luminar.UI.ViewModels.Video
{
    public class VideoViewModel : ObservableItem, INavigateAware
    {
        private string _videoFilePath;
        public string VideoFilePath
        {
            get => _videoFilePath;
            set => SetProperty(ref _videoFilePath, value);
        }

        public VideoViewModel(DAMStorage damStorage)
        {
            VideoFilePath = damStorage.SelectedModel?.GetImagePath();
        }

        public void OnNavigateTo(IImageDocument document)
        {
        }

        public void OnNavigateFrom()
        {
        }
    }
}
