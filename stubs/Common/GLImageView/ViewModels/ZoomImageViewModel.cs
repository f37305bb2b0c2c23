// Stand-in for the zoom part of the renderer's GL image view model (Common.GLImageView): the size of the control
// that shows the image, which the image view sets.
using System.Windows;
using Common.Core.Interfaces.ImageView;
using Common.MVVM;

namespace Common.GLImageView.ViewModels
{
    public class ZoomImageViewModel : ObservableItem, IZoomImageViewModel
    {
        private Size _controlSize;

        public Size ControlSize { get => _controlSize; set => SetProperty(ref _controlSize, value); }
    }
}
