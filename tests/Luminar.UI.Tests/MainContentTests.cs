/*
 * Tests the main content view model's wiring: how it follows navigation and panel models through
 * their events, which side and bottom panels it shows per panel mode, when it offers the Nps
 * rating prompt, and what it starts during Init. A private MainContent subclass feeds the test
 * instance's fakes into BaseMainContentViewModel, with a single Model object filling most
 * interface slots. The fakes expose methods that raise their events directly, so each test drives
 * the view model by firing events and then reads its properties. Calls and navigation entries are
 * appended to string lists whose joined order the assertions compare.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Common.Core.Document;
using Common.Core.Interfaces;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Helpers;
using Common.Infrastructure.Interfaces.Models;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Web.Helpers;
using Luminar.DAM.Core.Interfaces;
using Luminar.DAM.Core.Interfaces.Managers;
using Luminar.DAM.Core.Interfaces.Tutorial;
using Luminar.DAM.Core.Models;
using Luminar.DAM.Core.Models.MainContent;
using Luminar.DAM.Core.Settings;
using Luminar.UI.ViewModels.BottomPanel;
using Luminar.UI.ViewModels.MainContent;
using Prism.Events;
using Xunit;
using static Common.Infrastructure.Enums.NavigationToViewRightPanelEnum;

namespace Luminar.UI.Tests
{
    /// <summary>
    /// xUnit creates a fresh instance for every test, so every fake and the aggregator below start
    /// empty for each test.
    /// </summary>
    public class MainContentTests
    {
        /// <summary>
        /// A private aggregator, so events published here reach only this test's view model.
        /// </summary>
        private readonly EventAggregator _events = new EventAggregator();
        private readonly Model _model = new Model();
        private readonly Navigation _navigation = new Navigation();
        private readonly Panel _right = new Panel();
        private readonly Panel _layers = new Panel();
        /// <summary>
        /// Tests set its ShowNps before Init and read its Votes after rating.
        /// </summary>
        private readonly EvderiaAPIHelper _nps = new EvderiaAPIHelper();
        /// <summary>
        /// Receives the "in" and "out" entries that View records write when navigated to and from.
        /// </summary>
        private readonly List<string> _log = new List<string>();

        /// <summary>
        /// Tests that need IsPluginMode or ShowNps set them before calling this, so those values
        /// are in place during construction and Init.
        /// </summary>
        private async Task<MainContent> InitAsync()
        {
            // the program's image settings view model, left empty: its constructor would take over the toolbar tests' zoom commands
            var viewModel = new MainContent(this, (ImageSettingsViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ImageSettingsViewModel)));
            // Awaited here so that every event fired afterwards meets a fully initialised view
            // model.
            await viewModel.Init();
            return viewModel;
        }

        /// <summary>
        /// Every page shares _log, so entering and leaving across all panels is recorded in one
        /// ordered list.
        /// </summary>
        private IView Page(string name) => new View(name, _log);

        /// <summary>
        /// Mode is set before publishing, so any IsCurrentMode query made while the event is
        /// handled sees the new mode.
        /// </summary>
        private void PanelMode(NavigationToViewRightPanelEnum mode)
        {
            _right.Mode = mode;
            _events.GetEvent<NavigationToModuleRightPanelEvent>().Publish(mode);
        }

        [Fact]
        public async Task Views_FollowTheNavigationModels_OldViewLeftNewEntered()
        {
            var viewModel = await InitAsync();
            _navigation.Show("gallery");
            _navigation.Stripe("strip");
            _right.Show(Page("edit"));
            _layers.Show(Page("layers"));
            // The web view is a logged page, unlike the plain strings used for the main view and
            // stripe.
            _navigation.Web(Page("web"));
            // Replacing the right panel view is expected to leave the web view first, then leave
            // edit and enter presets.
            _right.Show(Page("presets"));
            _navigation.Web(Page("web2"));
            // Changing the main view is expected to leave the current web view (web2) and clear
            // WebView to null.
            _navigation.Show("single");

            // Trace: edit, layers and web are entered; presets logs out web, out edit, in presets;
            // web2 is entered; showing single logs out web2.
            Assert.Equal("in edit,in layers,in web,out web,out edit,in presets,in web2,out web2", string.Join(",", _log));
            Assert.Equal(("single", "strip", null), (viewModel.CurrentView, viewModel.StripeViewModel, viewModel.WebView));
            // The casts to View give access to Name to identify which page each panel ended on.
            Assert.Equal(("presets", "layers"), (((View)viewModel.RightPanelCurrentView).Name, ((View)viewModel.LeftPanelCurrentView).Name));
        }

        /// <summary>
        /// Rows give the mode, the visibility flag sent and the expected right, layers and catalog
        /// panels: Edit shows right and layers, Presets right only, Library right and catalog, and
        /// a hidden flag hides all three.
        /// </summary>
        [Theory]
        [InlineData(Edit, true, true, true, false)]
        [InlineData(Presets, true, true, false, false)]
        [InlineData(Library, true, false, false, true)]
        [InlineData(Edit, false, false, false, false)]
        public async Task SidePanels_ShowAsThePanelModeSays(NavigationToViewRightPanelEnum mode, bool shown, bool right, bool layers, bool catalog)
        {
            var viewModel = await InitAsync();
            // The mode is set without publishing, so the visibility events below are handled with
            // Mode already set to the row's mode.
            _right.Mode = mode;
            _model.RightPanel(shown);
            // The stripe panel is expected to follow its flag directly, whatever the mode.
            _model.StripePanel(shown);

            Assert.Equal((right, layers, catalog, shown), (viewModel.RightPanelIsVisible, viewModel.LayersPanelIsVisible,
                viewModel.CatalogPanelIsVisible, viewModel.StripePanelIsVisible));
        }

        /// <summary>
        /// Rows give mode, plugin mode, the attributes flag sent and expected attributes and bottom
        /// visibility: in Library the bottom panel follows the attributes panel, plugin mode hides
        /// both, and Edit shows the bottom panel even when attributes are hidden.
        /// </summary>
        [Theory]
        [InlineData(Library, false, true, true, true)]
        [InlineData(Library, true, true, false, false)]
        [InlineData(Library, false, false, false, false)]
        [InlineData(Edit, false, false, false, true)]
        public async Task ImageAttributesAndBottomPanels_ShowAsThePanelModeAndPluginModeSay(NavigationToViewRightPanelEnum mode, bool pluginMode,
            bool shown, bool attributes, bool bottom)
        {
            // Set before InitAsync so the view model observes plugin mode from the start.
            _model.IsPluginMode = pluginMode;
            var viewModel = await InitAsync();
            _right.Mode = mode;
            _model.AttributesPanel(shown);

            Assert.Equal((attributes, bottom), (viewModel.ImageAttributesPanelVisible, viewModel.BottomPanelIsVisible));
        }

        [Theory]
        [InlineData(NavigationToViewEnum.Settings, false)]
        [InlineData(NavigationToViewEnum.Culling, false)]
        [InlineData(NavigationToViewEnum.ViewGallery, true)]
        public async Task EditModeShowsTheBottomPanel_SettingsAndCullingHideIt(NavigationToViewEnum module, bool bottom)
        {
            var viewModel = await InitAsync();
            _model.AttributesPanel(true);
            // Entering Edit is expected to hide the attributes panel even though it was just
            // shown, while keeping the bottom panel visible.
            PanelMode(Edit);
            Assert.Equal((false, true), (viewModel.ImageAttributesPanelVisible, viewModel.BottomPanelIsVisible));

            // Settings and Culling are expected to hide the bottom panel, while ViewGallery leaves
            // it shown.
            _events.GetEvent<NavigationToModuleEvent>().Publish(module);
            Assert.Equal(bottom, viewModel.BottomPanelIsVisible);
        }

        [Fact]
        public async Task Nps_AppearsOnceInEdit_RatingIsSentAndThanked_CloseHidesIt()
        {
            _nps.ShowNps = true;
            var viewModel = await InitAsync();
            // The prompt is expected to stay hidden in Library and appear on entering Edit.
            PanelMode(Library);
            Assert.False(viewModel.IsNpsVisible);
            PanelMode(Edit);
            Assert.True(viewModel.IsNpsVisible);

            // A null rating is expected to be ignored: no vote is sent and no thanks shown.
            viewModel.SetRatingCommand.Execute(null);
            Assert.Equal((0, false), (_nps.Votes.Count, viewModel.IsNpsThankYouVisible));
            // The rating 9 is expected as the first recorded vote, with the thank-you then shown.
            viewModel.SetRatingCommand.Execute(9);
            Assert.Equal((9, true), (_nps.Votes[0], viewModel.IsNpsThankYouVisible));

            viewModel.NpsCloseCommand.Execute();
            // Leaving and re-entering Edit after closing shows the prompt does not return and the
            // thank-you is reset.
            PanelMode(Library);
            PanelMode(Edit);
            Assert.Equal((false, false), (viewModel.IsNpsVisible, viewModel.IsNpsThankYouVisible));
        }

        /// <summary>
        /// Rows cover the service not asking, and the service asking while analytics are disabled;
        /// both keep the prompt hidden.
        /// </summary>
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public async Task Nps_StaysHidden_WhenTheServiceDoesNotAskOrAnalyticsAreDisabled(bool showNps, bool analyticsDisabled)
        {
            (_nps.ShowNps, _model.IsAnalyticsDisabled) = (showNps, analyticsDisabled);
            var viewModel = await InitAsync();
            PanelMode(Edit);
            Assert.False(viewModel.IsNpsVisible);
        }

        /// <summary>
        /// Rows give plugin mode and the expected joined model calls: outside plugin mode the
        /// arguments are passed on and the settings load is recorded, inside it neither happens.
        /// </summary>
        [Theory]
        [InlineData(false, "args a.jpg,load from settings")]
        [InlineData(true, "")]
        public async Task TutorialAndOpeningImages_OnlyOutsidePluginMode_SearchAlways(bool pluginMode, string calls)
        {
            _model.IsPluginMode = pluginMode;
            var viewModel = await InitAsync();
            // Raises ArgumentsReceived with one file name, recorded as "args a.jpg" by
            // CheckAppArgsAsync(arguments).
            _model.Arguments("a.jpg");
            viewModel.LoadImageFromSettings();

            Assert.Equal(calls, string.Join(",", _model.Calls));
            // A tutorial view model is expected only outside plugin mode, while search exists in
            // both.
            Assert.Equal((!pluginMode, true), (viewModel.TutorialViewModel != null, viewModel.SearchViewModel != null));
        }

        [Fact]
        public async Task ImageLoadState_SetsManipulationAndStripe_ActivatedViewShowsTheFirstViews()
        {
            var viewModel = await InitAsync();
            _model.IsPreview = true;
            // With a preview load state reported, image manipulation is expected to be disabled.
            _model.LoadState();
            Assert.False(viewModel.IsManipulationEnabled);

            // Shares the navigation call list with the right panel, so SetSettingsView entries
            // interleave with navigation calls in one ordered record.
            _right.Calls = _navigation.Calls;
            viewModel.SetActivatedView();
            // Expected order: init view models, stripe visibility, settings view on the right
            // panel, then the first activated view.
            Assert.Equal("init,stripe,settings view,first view", string.Join(",", _navigation.Calls));
        }

        /// <summary>
        /// Passes null for the third slot and the test's fakes elsewhere, the Model fake filling
        /// seven of the slots.
        /// </summary>
        private sealed class MainContent : BaseMainContentViewModel
        {
            public MainContent(MainContentTests tests, ImageSettingsViewModel imageSettings)
                : base(tests._model, tests._navigation, null, imageSettings, tests._right, tests._layers, tests._model, tests._model, tests._model,
                    tests._model, tests._model, tests._events, tests._nps, tests._model)
            {
            }
        }

        /// <summary>
        /// Logs "in" plus its name when navigated to and "out" plus its name when navigated from.
        /// </summary>
        private sealed record View(string Name, List<string> Log) : IView
        {
            public Task OnNavigateToAsync() { Log.Add("in " + Name); return Task.CompletedTask; }
            public void OnNavigateFrom() => Log.Add("out " + Name);
        }

        /// <summary>
        /// One class serves both the right and layers panels; Mode starts at Library, and Calls
        /// stays null unless a test shares a list, so SetSettingsView records nothing otherwise.
        /// </summary>
        private sealed class Panel : IRightPanelNavigationModel, ILayersPanelNavigationModel
        {
            /// <summary>
            /// The no-op initial handler lets Show raise the event even before anything subscribes.
            /// </summary>
            public event Action<IView> CurrentViewChanged = _ => { };
            public NavigationToViewRightPanelEnum Mode { get; set; } = Library;
            public List<string> Calls { get; set; }

            public void Show(IView view) => CurrentViewChanged(view);
            public bool IsCurrentMode(NavigationToViewRightPanelEnum mode) => Mode == mode;
            public void SetSettingsView() => Calls?.Add("settings view");
        }

        /// <summary>
        /// Show, Stripe and Web raise the matching change events, while the set-up methods append
        /// their names to Calls for order checks.
        /// </summary>
        private sealed class Navigation : INavigationModel
        {
            public event Action<object> CurrentViewChanged = _ => { };
            public event Action<object> CurrentStripeViewModelChanged = _ => { };
            public event Action<IView> WebViewChanged = _ => { };
            public List<string> Calls { get; } = new List<string>();

            public void Show(object view) => CurrentViewChanged(view);
            public void Stripe(object viewModel) => CurrentStripeViewModelChanged(viewModel);
            public void Web(IView view) => WebViewChanged(view);
            public void InitViewModels() => Calls.Add("init");
            public void SetFirstActivatedView() => Calls.Add("first view");
            public Task ShowActivationViewAsync() => null;
            public void ChangePanelVisibilityOnModuleChanged() => Calls.Add("stripe");
            public void Close() => Calls.Add("close");
        }

        /// <summary>
        /// Implements the base model and every helper interface the view model needs, so one object
        /// gathers every call and flag.
        /// </summary>
        private sealed class Model : BaseMainContentModel, IImageLoader, IDocumentStateReporter, IWindowHelper, IPluginHelper, IInstallerSettings,
            ISearchManager, ITutorialService
        {
            /// <summary>
            /// Overridden events start with no-op handlers so the raising methods below can fire
            /// them without subscribers.
            /// </summary>
            public override event Action<bool> RightPanelVisibilityChanged = _ => { };
            public override event Action<bool> StripePanelVisibilityChanged = _ => { };
            public override event Action<bool> ImageAttributesPanelVisibilityChanged = _ => { };
            public override event Action ImageLoadStateChanged = () => { };
            /// <summary>
            /// Empty accessors discard subscriptions, so these failure events never reach the view
            /// model.
            /// </summary>
            public override event Action<IPropagateExceptionEventArgs<IDAMImageModel>> ImageProcessingOperationFailed { add { } remove { } }
            public override event Action<IPropagateExceptionEventArgs<IDAMImageModel>> HistoryLoadFailed { add { } remove { } }
            public override event Action<IPropagateExceptionEventArgs<IDAMImageModel>> ImageLoadFailed { add { } remove { } }
            public event Action<Task<IImageDocument>> NewLoadStarted { add { } remove { } }
            public event Action<IReadOnlyCollection<string>> ArgumentsReceived = _ => { };

            public List<string> Calls { get; } = new List<string>();
            public bool IsPluginMode { get; set; }
            public bool IsAnalyticsDisabled { get; set; }
            public bool IsPreview { get; set; }
            /// <summary>
            /// Lets tests switch the preview load state through the settable IsPreview.
            /// </summary>
            public override bool IsPreviewLoadState => IsPreview;
            /// <summary>
            /// Returns itself so loader calls land in this object's Calls.
            /// </summary>
            public override IImageLoader Loader => this;
            public bool IsExternalEditor => false;
            public bool IsExportCompleted { get; set; }

            public void RightPanel(bool isVisible) => RightPanelVisibilityChanged(isVisible);
            public void StripePanel(bool isVisible) => StripePanelVisibilityChanged(isVisible);
            public void AttributesPanel(bool isVisible) => ImageAttributesPanelVisibilityChanged(isVisible);
            public void LoadState() => ImageLoadStateChanged();
            public void Arguments(params string[] arguments) => ArgumentsReceived(arguments);
            /// <summary>
            /// Recorded as "load from settings", which the plugin-mode test expects only outside
            /// plugin mode.
            /// </summary>
            public void LoadImageFromSetting() => Calls.Add("load from settings");
            public bool IsPhotoshopPlugin() => false;
            public override Task TryAddTutorialImagesAsync() => null;
            public override Task CheckAppArgsAsync() => null;

            /// <summary>
            /// Records the arguments joined by spaces, e.g. one argument a.jpg becomes "args
            /// a.jpg".
            /// </summary>
            public override Task CheckAppArgsAsync(IReadOnlyCollection<string> arguments)
            {
                Calls.Add("args " + string.Join(" ", arguments));
                return Task.CompletedTask;
            }

            public override bool RemoveLastStepAndReload(IDAMImageModel model) => false;
            public override bool RemoveAllImageHistoryAndReload(IDAMImageModel model) => false;
        }
    }
}
