/*
 * Checks smaller UI pieces in isolation: the navigation factory's start-up, the single image
 * view's control settings, the brush view model's container registration, the plugin install
 * window, the preview look view model and the video view model. Each test builds its subject from
 * the private fakes at the end, which return fixed values, record what they receive, or throw
 * NotSupportedException for members a test must not reach. The class holds no fields, so tests
 * share no state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Common.Core.DataModels;
using Common.Core.Images.Base;
using Common.Core.Interfaces;
using Common.Core.Interfaces.ImageView;
using Common.GLImageView.ViewModels;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Images;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Interfaces.ViewModels;
using Common.Infrastructure.Mediators;
using Common.PresetsList.Models.Interfaces;
using Common.UI.Interfaces.MenuItems;
using Luminar.DAM.Core.Containers;
using Luminar.DAM.Core.Models;
using Luminar.DAM.Core.Storages;
using Luminar.DAM.Infrastructure.ViewModels.Locators;
using Luminar.UI.Helpers;
using Luminar.UI.Navigation;
using Luminar.UI.ViewModels.Plugin;
using Luminar.UI.ViewModels.Preview;
using Luminar.UI.ViewModels.Video;
using Prism.Events;
using Unity;
using Xunit;

namespace Luminar.UI.Tests
{
    public class NavigationPluginTests
    {
        [Fact]
        public void NavigationFactory_InitialisesTheViewModelsAndGivesTheGalleryStripe()
        {
            var locator = new FakeLocator();
            var factory = new Factory(locator);

            // The factory is expected to forward InitViewModels to the locator exactly once.
            factory.InitViewModels();

            Assert.Equal(1, locator.Inits);
            // Assert.Same shows the stripe view model is the locator's gallery object itself, not
            // a copy.
            Assert.Same(locator.Gallery, factory.GetStripeViewModel());
        }

        [Fact]
        public void SingleImageSettings_DoubleClickRunsTheGalleryCommandSetLater()
        {
            var toGallery = new MediatorCommand();
            // The command is wrapped before its actions are assigned, so the test shows the
            // wrapper reads ActionExecute and FunctionCanExecute at call time.
            var settings = ControlSettingsHelper.CreateSingleImageViewSettings(toGallery.ToDelegateCommand(), true);
            var runs = 0;
            toGallery.ActionExecute = () => runs++;
            toGallery.FunctionCanExecute = () => false;

            // Execute still runs the action although FunctionCanExecute returns false, so
            // execution is not gated by CanExecute here.
            settings.DoubleClickAction.Execute();

            Assert.Equal(1, runs);
            Assert.False(settings.DoubleClickAction.CanExecute());
            Assert.Equal(NavigationToViewEnum.SingleImageView, settings.ControlType);
            Assert.True(settings.IsCanZoomOnClick && settings.IsCanCompare && settings.IsCanQuickCompare);
        }

        [Fact]
        public void BrushRegistration_BothInterfacesResolveTheOneBrushViewModel()
        {
            // BaseViewModelsLocator itself cannot be loaded without WPF (its RegisterView constraints name UserControl).
            var container = new UnityContainer();
            // One registration call with two interfaces and the concrete type is expected to map
            // all three to a single shared instance.
            container.RegisterSingletons<IBrushViewModel, IBrushStateReporter, BrushViewModel>();

            var brush = container.Resolve<IBrushViewModel>();

            Assert.IsType<BrushViewModel>(brush);
            // Resolving through either interface or the class is expected to return the very same
            // object.
            Assert.Same(brush, container.Resolve<IBrushStateReporter>());
            Assert.Same(brush, container.Resolve<IBrushViewModel>());
            Assert.Same(brush, container.Resolve<BrushViewModel>());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void InstallWindow_ListsThePluginsThePluginManagerKnowsAndIgnoresActionsWithoutPlugin(bool managerHasList)
        {
            // Rows compare a manager whose Plugins is an empty list with one whose Plugins is
            // null.
            var manager = new PluginManager { Plugins = managerHasList ? new List<IPlugin>() : null };

            var viewModel = new InstallPluginViewModel(null, manager);
            // Executing the install action with no plugin is expected to do nothing, and must not
            // reach the fake manager, whose methods throw.
            viewModel.InstallActionCommand.Execute(null);

            // A plug-in item loads its picture through WPF, so only an empty list can be built here.
            Assert.Equal(managerHasList, viewModel.PluginCollection != null);
            // With a list the collection exists but is empty; without one it stays null.
            Assert.True(viewModel.PluginCollection == null || viewModel.PluginCollection.Count == 0);
        }

        [Fact]
        public void PreviewLook_ShowsTheNotifiersPreviewsWithDevelopLookSettingsUntilLeft()
        {
            var notifier = new Notifier();
            var imageView = new ImageViewModel();
            var viewModel = new PreviewLookImageViewModel(imageView, notifier, null);
            var first = new Image();

            // Navigating to the view is expected to load DevelopLook control settings into the
            // image view and subscribe to the notifier.
            viewModel.OnNavigateTo(null);
            // Captured before leaving, because OnNavigateFrom resets the image view's settings to
            // null.
            var settings = (ControlSettings)imageView.Settings;
            notifier.Send(first);
            viewModel.OnNavigateFrom();
            // After leaving, this preview has no subscriber, so it is expected never to reach the
            // image view.
            notifier.Send(new Image());

            Assert.Equal(NavigationToViewEnum.DevelopLook, settings.ControlType);
            Assert.Null(imageView.Settings);
            // The null entry comes after first, so it is set when leaving the view, clearing the
            // displayed preview.
            Assert.Equal(new IImage[] { first, null }, imageView.Previews);
            // Removing the only handler leaves the delegate null, showing the view model
            // unsubscribed.
            Assert.Null(notifier.Handlers);
        }

        [Fact]
        public void PreviewLook_WithoutNotifierFails()
        {
            // A null notifier is expected to be rejected in the constructor.
            Assert.Throws<ArgumentNullException>(() => new PreviewLookImageViewModel(new ImageViewModel(), null, null));
        }

        [Theory]
        [InlineData("/videos/clip.mp4")]
        [InlineData(null)]
        public void Video_PlaysTheSelectedModelsFile(string path)
        {
            // Rows cover a selected model with a path and no selection at all; the expected file
            // path is that path or null.
            var storage = new DAMStorage { SelectedModel = path == null ? null : new ImageModel(path) };

            Assert.Equal(path, new VideoViewModel(storage).VideoFilePath);
        }

        private sealed class Factory : BaseNavigationFactory
        {
            /// <summary>
            /// Supplies a fresh container and aggregator, leaving the other four dependencies null.
            /// </summary>
            public Factory(IViewModelsLocator locator)
                : base(locator, new DAMContainer(), new EventAggregator(), null, null, null, null)
            {
            }
        }

        /// <summary>
        /// Counts InitViewModels calls and hands out one fixed gallery object.
        /// </summary>
        private sealed class FakeLocator : IViewModelsLocator
        {
            public int Inits { get; private set; }
            public INotifyPropertyChanged Gallery { get; } = new Common.MVVM.ObservableItem();

            public void InitViewModels() => Inits++;

            public INotifyPropertyChanged GetGalleryViewModel() => Gallery;
        }

        /// <summary>
        /// Only Plugins is settable; every method throws, so any unplanned call fails the test.
        /// </summary>
        private sealed class PluginManager : IPluginManager
        {
            public bool IsPluginMode => false;
            public string ResultPath => null;
            public string LastSelectedExtraPsPluginTitle => null;
            public string LastSelectedExtraPsPluginPath => null;
            public IEnumerable<IPlugin> Plugins { get; set; }

            public void ImportImage(string filePath) => throw new NotSupportedException();
            public bool HandleNotInstalledPrimaryPlugin(string pluginTitle) => throw new NotSupportedException();
            public bool ApplyPsPlugin(string filePath, string pluginTitle, string pluginPath) => throw new NotSupportedException();
            public void CheckPluginsUpdate() => throw new NotSupportedException();
        }

        private sealed class Image : IImage
        {
            public IImageControl UniformImage => null;
        }

        /// <summary>
        /// Keeps the subscribed handlers in a public property so tests can see whether anything is
        /// still attached.
        /// </summary>
        private sealed class Notifier : ISinglePreviewNotifier
        {
            public Func<IImage, CancellationToken, Task> Handlers { get; private set; }

            public event Func<IImage, CancellationToken, Task> PreviewChangedAsync
            {
                add => Handlers += value;
                remove => Handlers -= value;
            }

            /// <summary>
            /// Waits on the handler's task so the preview is recorded before Send returns; with no
            /// handler attached it does nothing.
            /// </summary>
            public void Send(IImage image) => Handlers?.Invoke(image, CancellationToken.None).Wait();
        }

        /// <summary>
        /// Serves as its own view model, stores loaded settings until reset, and records every
        /// preview it is given, null included.
        /// </summary>
        private sealed class ImageViewModel : IImageView, IImageViewModel
        {
            public IImageViewModel ViewModel => this;
            public IZoomImageViewModel ZoomImageViewModel => null;
            public IControlSettings Settings { get; private set; }
            public List<IImage> Previews { get; } = new List<IImage>();

            public void LoadControlSettings(IControlSettings controlSettings) => Settings = controlSettings;

            public void ResetControlSettings() => Settings = null;

            public Task SetPreviewAsync(IImage image, CancellationToken token)
            {
                Previews.Add(image);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Reports itself as a video with an empty Guid and returns the path given to its
        /// constructor.
        /// </summary>
        private sealed class ImageModel : IDAMImageModel
        {
            private readonly string _path;

            public ImageModel(string path)
            {
                _path = path;
            }

            public Guid Guid => Guid.Empty;
            public bool IsVideo => true;

            public string GetImagePath() => _path;

            public bool GetIsPathAccessible() => true;
        }
    }
}
