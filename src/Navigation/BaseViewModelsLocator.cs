/*
 * Base for view-model locators backed by a Unity container. The constructor registers the image
 * and brush view models as singletons, and subclasses supply the gallery, tool, account and video
 * view models. The RegisterView helpers pair a view type with a singleton view model through
 * Prism's ViewModelLocationProvider, so every instance of that view gets the same view model.
 * Subclasses announce a newly created develop view model through RaiseDevelopCreated.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Common.Core.Interfaces.ImageView;
using Common.GLImageView.ViewModels;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Interfaces.ViewModels;
using Common.MVVM;
using Luminar.DAM.Infrastructure.ViewModels.Instruments;
using Luminar.DAM.Infrastructure.ViewModels.Locators;
using Prism.Mvvm;
using Unity;

namespace Luminar.UI.Navigation
{
  public abstract class BaseViewModelsLocator : IViewModelsLocator
  {
    private readonly IUnityContainer _container;

    public event Action<IDevelopViewModel> DevelopCreated;

    protected BaseViewModelsLocator(IUnityContainer container)
    {
      _container = container;
      _container.RegisterSingleton<IImageViewModel, GLImageViewModel>();
      _container.RegisterSingletons<IBrushViewModel, IBrushStateReporter, BrushViewModel>();
    }

    /// <summary>
    /// Resolving here only forces the singleton image view model to be built early; the result is
    /// discarded.
    /// </summary>
    public virtual void InitViewModels() => _container.Resolve<IImageViewModel>();

    public abstract IInstrument GetInstrumentViewModel(FilterType instrumentType);


    public abstract INotifyPropertyChanged GetGalleryViewModel();

    public abstract INotifyPropertyChanged GetEraseViewModel();

    public abstract INotifyPropertyChanged GetCloneStampViewModel();

    public abstract INotifyPropertyChanged GetDodgeBurnViewModel();


    public abstract INotifyPropertyChanged GetMembershipPageViewModel();

    public abstract INotifyPropertyChanged GetReferralPageViewModel();

    public abstract INotifyPropertyChanged GetVideoViewModel();

    protected static void RegisterView<TView, TViewModel>(IUnityContainer container)
      where TView : UserControl
      where TViewModel : ObservableItem
    {
      container.RegisterSingleton<TViewModel>();
      // The factory resolves again each time a view is created, but the singleton registration
      // makes every call return the same instance.
      ViewModelLocationProvider.Register<TView>(() => container.Resolve<TViewModel>());
    }

    protected static void RegisterView<TView, TFromViewModel, TViewModel>(IUnityContainer container)
      where TView : UserControl
      where TFromViewModel : INotifyPropertyChanged
      where TViewModel : TFromViewModel
    {
      container.RegisterSingleton<TFromViewModel, TViewModel>();
      // Resolving by TFromViewModel returns the TViewModel singleton registered for it.
      ViewModelLocationProvider.Register<TView>(() => container.Resolve<TFromViewModel>());
    }

    protected void RaiseDevelopCreated(IDevelopViewModel developViewModel) => DevelopCreated?.Invoke(developViewModel);
  }
}
