/*
 * Contract to initialise view models and to return the gallery's view model as a property-change
 * source.
 */
using System.ComponentModel;

namespace Luminar.DAM.Infrastructure.ViewModels.Locators
{
    public interface IViewModelsLocator
    {
        void InitViewModels();

        INotifyPropertyChanged GetGalleryViewModel();
    }
}
