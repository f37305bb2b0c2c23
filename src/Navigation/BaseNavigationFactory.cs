/*
 * Supplies the views and view models that navigation switches between. A login view is built fresh
 * on each call, while the trial and password-change views are created on first request and reused
 * after that. The single-image and picker modules each keep one hand view model, built on first
 * use with its own control settings, but wrap it in a new HandView on every call; _handModule
 * tracks only the latest of these. Image views come from the injected factory on each call.
 */
using System.ComponentModel;
using System.Windows;
using Common.Core.DataModels;
using Common.Core.Images.Base;
using Common.Core.Interfaces;
using Common.Core.Interfaces.ImageView;
using Common.Infrastructure.Mediators;
using Common.PresetsList.Models.Interfaces;
using Common.UI.Interfaces.MenuItems;
using Luminar.Core.Containers;
using Luminar.DAM.Core.Containers;
using Luminar.DAM.Core.Mediators;
using Luminar.DAM.Infrastructure.ViewModels.Locators;
using Luminar.UI.Helpers;
using Luminar.UI.Views;
using Luminar.UI.Views.Preview;
using Luminar.UI.Views.Trial;
using Prism.Events;

namespace Luminar.UI.Navigation
{
  public abstract class BaseNavigationFactory
  {
    private readonly IViewModelsLocator _viewModelsLocator;
    private readonly DAMContainer _container;
    protected readonly IEventAggregator _eventAggregator;
    private readonly ISinglePreviewNotifier _previewNotifier;
    private ActivationWebView _activationView;
    private ChangePasswordView _passwordNotificationView;
    private Common.Hand.ViewModels.HandViewModel _handViewModel;
    private readonly ILayersManager _layersManager;
    private readonly IContextMenuItemsFactory _imageMenuItemsFactory;
    private readonly ISingleImageViewFactory _singleImageViewFactory;
    private Common.Hand.Views.HandView _handModule;
    private Common.Hand.ViewModels.HandViewModel _pickerViewModel;

    protected BaseNavigationFactory(IViewModelsLocator viewModelsLocator,
      DAMContainer container,
      IEventAggregator eventAggregator,
      ISinglePreviewNotifier previewNotifier,
      ILayersManager layersManager,
      IContextMenuItemsFactory imageMenuItemsFactory,
      ISingleImageViewFactory singleImageViewFactory)
    {
      _viewModelsLocator = viewModelsLocator;
      _container = container;
      _eventAggregator = eventAggregator;
      _previewNotifier = previewNotifier;
      _layersManager = layersManager;
      _imageMenuItemsFactory = imageMenuItemsFactory;
      _singleImageViewFactory = singleImageViewFactory;
    }

    public void InitViewModels() => _viewModelsLocator.InitViewModels();

    public INotifyPropertyChanged GetStripeViewModel() => _viewModelsLocator.GetGalleryViewModel();

    protected IImageView GetImageView() => _singleImageViewFactory.GetSingleImageView();

    /// <summary>
    /// The container must be a LuminarContainer, or the cast throws InvalidCastException; its UI
    /// dispatcher is passed to the preview view.
    /// </summary>
    protected PreviewLookImageView GetPreviewLookImageView() => new PreviewLookImageView(
      GetImageView(),
      _previewNotifier,
      ((LuminarContainer)_container).UIDispatcher);

    protected FrameworkElement GetTrialView() => _activationView ??= new ActivationWebView();

    protected FrameworkElement GetLoginView() => new LoginView();

    protected FrameworkElement GetPasswordNotificationView() => _passwordNotificationView ??= new ChangePasswordView();

    protected FrameworkElement GetSingleImageViewModule()
    {
      if (_handViewModel == null)
      {
        // The single-image settings carry the gallery navigation command from the DAM mediator, so
        // the module can lead back to the gallery view.
        ControlSettings controlSettings = ControlSettingsHelper.CreateSingleImageViewSettings(
          CommandMediatorContainer.Instance.GetMediator<IDAMCommandMediatorContainer>().GalleryCommands.NavigateToGalleryView.ToDelegateCommand(), true);
        // Created once and kept, so later calls reuse this view model together with the image view
        // fetched here.
        _handViewModel = new Common.Hand.ViewModels.HandViewModel(_layersManager, GetImageView(), controlSettings, _imageMenuItemsFactory);
      }

      // A new view is made on each call even though its view model is reused.
      _handModule = new Common.Hand.Views.HandView(_handViewModel);
      return _handModule;
    }

    protected FrameworkElement GetPickerModule()
    {
      if (_pickerViewModel == null)
      {
        ControlSettings controlSettings = ControlSettingsHelper.CreatePickerSettings();
        // Kept apart from the single-image view model, so the picker and single-image modules do
        // not share one view model.
        _pickerViewModel = new Common.Hand.ViewModels.HandViewModel(_layersManager, GetImageView(), controlSettings, _imageMenuItemsFactory);
      }

      _handModule = new Common.Hand.Views.HandView(_pickerViewModel);
      return _handModule;
    }
  }
}
