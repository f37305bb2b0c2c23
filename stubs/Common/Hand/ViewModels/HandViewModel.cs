// Stand-in for Common.Hand's HandViewModel (the renderer's hand module, which cannot be had here): entering the module
// loads its control settings into the image view, leaving it resets them.
using Common.Core.DataModels;
using Common.Core.Images.Base;
using Common.Core.Interfaces;
using Common.Core.Interfaces.ImageView;
using Common.MVVM;
using Common.UI.Interfaces.MenuItems;

namespace Common.Hand.ViewModels
{
    public class HandViewModel : ObservableItem, INavigateAware
    {
        public HandViewModel(ILayersManager layersManager, IImageView imageView, ControlSettings controlSettings,
            IContextMenuItemsFactory menuItemsFactory)
        {
            ImageView = imageView;
            ControlSettings = controlSettings;
        }

        public IImageView ImageView { get; }

        public ControlSettings ControlSettings { get; }

        public void OnNavigateTo(IImageDocument document) => ImageView.ViewModel.LoadControlSettings(ControlSettings);

        public void OnNavigateFrom() => ImageView.ViewModel.ResetControlSettings();
    }
}
