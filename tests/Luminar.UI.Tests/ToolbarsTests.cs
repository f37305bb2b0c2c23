/*
 * Tests that drive the top toolbar, image settings, panels menu, zoom menus, bottom panel and
 * history view models through commands, property setters and Prism events, then check the calls
 * and flags left behind. Each test gets a new EventAggregator and Fake. The constructor registers
 * the Fake as SettingsProvider.DAMSettings and navigates to the library view, so every test starts
 * there. The Fake implements every service interface the view models are built with and records
 * calls as strings in one queue. Tests compare that queue, joined with commas, against an expected
 * string.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Core.Interfaces;
using Common.Core.Models.History;
using Common.Infrastructure.DataModels;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events;
using Common.Infrastructure.Events.LicenseEvents;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Events.WebEvents;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.Interfaces.Instruments;
using Common.Infrastructure.Interfaces.Managers;
using Common.Infrastructure.Interfaces.Models;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Mediators;
using Common.UI.DataModels;
using Common.Web.Interfaces;
using Luminar.DAM.Core.DAMEvents;
using Luminar.DAM.Core.Enums;
using Luminar.DAM.Core.Interfaces;
using Luminar.DAM.Core.Managers;
using Luminar.DAM.Core.Mediators;
using Luminar.DAM.Core.Settings;
using Luminar.DAM.Core.Storages;
using Luminar.UI.ViewModels;
using Luminar.UI.ViewModels.BottomPanel;
using Luminar.UI.ViewModels.TopToolBar;
using Luminar5.Core.Templates.UserTemplates;
using Prism.Events;
using Xunit;
using static Common.Infrastructure.Enums.NavigationToViewEnum;
using static Luminar.DAM.Core.Enums.PreferredItemHeightEnum;

namespace Luminar.UI.Tests
{
    public class ToolbarsTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test case, so this aggregator and its
        /// subscriptions belong to one test only.
        /// </summary>
        private readonly EventAggregator _events = new EventAggregator();
        /// <summary>
        /// One object is passed for every service parameter, so its Calls queue is the single
        /// ordered trace that assertions read.
        /// </summary>
        private readonly Fake _services = new Fake();

        public ToolbarsTests()
        {
            // The provider slot is static, so each test's constructor reassigns it; otherwise it
            // would still hold the previous test's Fake.
            SettingsProvider.DAMSettings = _services;
            Navigate(ViewLibrary);
        }

        /// <summary>
        /// Both properties resolve the mediator through CommandMediatorContainer.Instance on every
        /// access. Tests assign ActionExecute or FunctionCanExecute on these commands to log or
        /// gate what the view models trigger.
        /// </summary>
        private static ICommonCommandMediatorContainer Commands => CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>();
        private static GalleryCommandManager Gallery => CommandMediatorContainer.Instance.GetMediator<IDAMCommandMediatorContainer>().GalleryCommands;
        /// <summary>
        /// Joins the queue in enqueue order; for example, Log("library") then Log("gallery") yields
        /// "library,gallery".
        /// </summary>
        private string Calls => string.Join(",", _services.Calls);

        /// <summary>
        /// The Fake fills every service slot, three parameters get null, the storage is a new
        /// DAMStorage and navigation uses the NavigationManager singleton.
        /// </summary>
        private TopToolbarViewModelBase TopToolbar() => new TopToolbarViewModelBase(_services, _services, null, null, NavigationManager.Instance, _events,
            _services, _services, _services, _services, _services, _services, null, new DAMStorage(), _services, _services, _services);

        /// <summary>
        /// Built with the same Fake and aggregator as the toolbar, so both view models see the same
        /// scale, composer and events.
        /// </summary>
        private ImageSettingsViewModel ImageSettings() =>
            new ImageSettingsViewModel(_events, _services, null, _services, _services, NavigationManager.Instance, _services, null, _services, _services, null, _services);

        // the program publishes its navigation on its one aggregator, which it also hands to the view models
        private void Navigate(NavigationToViewEnum view)
        {
            EventContainer.EventInstance.EventAggregator.GetEvent<NavigationToModuleEvent>().Publish(view);
            // The test's aggregator is a different object from EventContainer's, so the navigation
            // must be published on both to reach subscribers on either.
            _events.GetEvent<NavigationToModuleEvent>().Publish(view);
        }

        /// <summary>
        /// TEvent must be a PubSubEvent&lt;T&gt; with a parameterless constructor, as GetEvent
        /// requires; for example, Publish&lt;SearchDialogVisibilityChanged, bool&gt;(true).
        /// </summary>
        private void Publish<TEvent, T>(T payload) where TEvent : PubSubEvent<T>, new() => _events.GetEvent<TEvent>().Publish(payload);

        /// <summary>
        /// Writes into the same queue the Fake uses, so command delegates and service calls
        /// interleave in one trace.
        /// </summary>
        private void Log(string call) => _services.Calls.Enqueue(call);

        private void PublishSteps(params string[] ids)
        {
            // PublishSteps("c", "b", "a") publishes three Step objects in that order as the step
            // list.
            Publish<HistoryEvents.StepsListChanged, IEnumerable<IHistoryStepInfo>>(ids.Select(id => new Step { Guid = id }).ToList());
            // The first id becomes the current step; an empty ids array throws here.
            Publish<HistoryEvents.CurrentStepChanged, string>(ids[0]);
        }

        [Fact]
        public void TopToolbar_ButtonsRunTheirCommands_ShareSurveyPurchase_PluginApplyAndCancel()
        {
            // ShowEdit is gated to false, which the final assertion reads back as
            // DevelopCommand.CanExecute() being false.
            Commands.PanelsVisibilityCommands.ShowLibrary.ActionExecute = () => Log("library");
            Commands.PanelsVisibilityCommands.ShowEdit.FunctionCanExecute = () => false;
            Gallery.NavigateToGalleryView.ActionExecute = () => Log("gallery");
            Commands.FilesCommands.Close.ActionExecute = () => Log("close");
            // Logging the payload makes the share popup opening and closing appear as "share True"
            // and "share False".
            _events.GetEvent<SharePopupVisibilityChanged>().Subscribe(isOpen => Log("share " + isOpen));
            _events.GetEvent<ShowPurchase>().Subscribe(() => Log("purchase"));
            _events.GetEvent<ShowSurvey>().Subscribe(() => Log("survey"));
            // Plugin mode is set before construction; the expected trace shows Apply running
            // collapse, export, close and Cancel running collapse, close.
            _services.IsPluginMode = true;
            var toolbar = TopToolbar();
            // At this point IsSurveyCompleted is still false and LaunchNumber is 2.
            Assert.True(toolbar.IsSurveyVisible);

            toolbar.LibraryCommand.Execute();
            toolbar.GalleryCommand.Execute();
            toolbar.IsShareChecked = true;
            toolbar.ShareCommand.Execute();
            // Publishing false afterwards is why IsShareChecked is expected to be false at the
            // end.
            Publish<SharePopupVisibilityChanged, bool>(false);
            toolbar.PurchaseCommand.Execute();
            toolbar.SurveyCommand.Execute();
            // Sets IsSurveyCompleted and raises Success; the final tuple then expects
            // IsSurveyVisible to be false.
            _services.SurveyDone();
            toolbar.ApplyCommand.Execute();
            toolbar.CancelCommand.Execute();

            // The trace has one entry per action in order: library, gallery, the two share states,
            // purchase, survey, then Apply's three entries and Cancel's two.
            Assert.Equal("library,gallery,share True,share False,purchase,survey,collapse,export,close,collapse,close", Calls);
            // The Fake never sets IsExportCompleted itself, so the expected true has to come from
            // the toolbar during Apply.
            Assert.Equal((false, false, false, true), (toolbar.DevelopCommand.CanExecute(), toolbar.IsShareChecked, toolbar.IsSurveyVisible, _services.IsExportCompleted));
        }

        [Theory]
        [InlineData(ViewManageAccount)]
        [InlineData(ViewOffline)]
        [InlineData(ViewTrialExpired)]
        public void TopToolbar_LicenceViewsBlockTheLicenceBoundButtonsUntilTrialChanged(NavigationToViewEnum view)
        {
            var toolbar = TopToolbar();
            // Four enabled flags followed by IsBlockedByLicense, so "True,True,True,True,False"
            // means all enabled and not blocked.
            Func<string> enabled = () => string.Join(",", toolbar.IsDevelopButtonEnabled, toolbar.IsLibraryModeEnabled,
                toolbar.IsCatalogNavigationEnabled, toolbar.IsRightPanelModeButtonsEnabled, toolbar.IsBlockedByLicense);
            // In the gallery, the Fake's default TopBarEnabledIn returns true for every view, so
            // every flag starts enabled.
            Navigate(ViewGallery);
            Assert.Equal("True,True,True,True,False", enabled());

            // Each licence view is expected to turn all four flags off, set blocked and show the
            // purchase button.
            Navigate(view);
            Assert.Equal(("False,False,False,False,True", true), (enabled(), toolbar.PurchaseVisible));
            // TrialChanged has no payload. The view stays the licence view, yet the enabled state
            // is expected to come back.
            _events.GetEvent<TrialChanged>().Publish();

            Assert.Equal("True,True,True,True,False", enabled());
        }

        [Theory]
        [InlineData(ViewGallery, true)]
        [InlineData(EditModule, false)]
        public void TopToolbar_ButtonsFollowTheEnabledModelAndTheModuleShown(NavigationToViewEnum view, bool expected)
        {
            // The Fake's SetState copies this predicate's result into all eight top-bar flags, so
            // in EditModule every one of them is false.
            _services.TopBarEnabledIn = module => module != EditModule;
            var toolbar = TopToolbar();

            Navigate(view);

            // All seven values must equal expected. In the gallery, the panels menu holds exactly
            // two entries; in EditModule every flag is false and the count is not two.
            Assert.All(new[] { toolbar.IsGalleryButtonChecked, toolbar.ZoomIsVisible, toolbar.IsGallerySingleButtonsEnabled, toolbar.IsDevelopButtonEnabled,
                toolbar.PanelsViewButtonIsVisible, toolbar.ShareCommand.CanExecute(), toolbar.PanelsVisibilityMenuViewModel.PanelsList.Count == 2 }, x => Assert.Equal(expected, x));
        }

        [Fact]
        public void Onboarding_DisablesTheToolbarButtonsAndQuickCompareUntilItEndsInTheSameModule()
        {
            // Sets a current composer; the bottom panel test shows QuickCompare cannot execute
            // without one.
            _services.CurrentImageComposer = _services;
            var toolbar = TopToolbar();
            var settings = ImageSettings();
            toolbar.SetOnboardingView(true);
            settings.SetOnboardingView(true);
            // With onboarding on, develop, share and quick compare must all be off; a single true
            // fails the combined check.
            Assert.False(toolbar.IsDevelopButtonEnabled || toolbar.ShareCommand.CanExecute() || settings.QuickCompareCommand.CanExecute(true));

            // Onboarding ends while still in the library view set by the constructor, so the same
            // module's buttons are expected back.
            toolbar.SetOnboardingView(false);
            settings.SetOnboardingView(false);

            Assert.True(toolbar.IsDevelopButtonEnabled && toolbar.ShareCommand.CanExecute() && settings.QuickCompareCommand.CanExecute(true));
        }

        [Fact]
        public void PanelsMenu_ListsThePanelsOfTheModuleAndEachItemTogglesItsPanelAndFollowsIt()
        {
            var menu = TopToolbar().PanelsVisibilityMenuViewModel;
            // Only stripe visibility is logged, so the right panel event later adds nothing to the
            // trace.
            _events.GetEvent<PanelsVisibilityEvents.StripePanelVisibilityChanged>().Subscribe(isVisible => Log("filmstrip " + isVisible));
            Navigate(ViewSingleImage);
            // Entries are either SelectableMenuItem or HeaderMenuItem: the header "SHOW" falls
            // through to the cast, and any other type would throw.
            Assert.Equal("SHOW,Filmstrip,Side Panel,Current Photo Actions", string.Join(",", menu.PanelsList.Select(x => (x as SelectableMenuItem)?.Header ?? ((HeaderMenuItem)x).Header)));
            var filmstrip = (SelectableMenuItem)menu.PanelsList[1];

            // The item is passed as its own command parameter. The first run shows the filmstrip
            // and checks the item; the second hides and unchecks it.
            filmstrip.Command.Execute(filmstrip);
            Assert.True(filmstrip.IsChecked);
            filmstrip.Command.Execute(filmstrip);
            // Expected to check entry 2, "Side Panel", from the event alone.
            Publish<PanelsVisibilityEvents.RightPanelVisibilityChanged, bool>(true);

            Assert.Equal(("filmstrip True,filmstrip False", false, true), (Calls, filmstrip.IsChecked, menu.PanelsList[2].IsChecked));
        }

        [Fact]
        public void ImageZoom_ChoosingAndSteppingZoomAndTheMenuFollowsTheScale()
        {
            var settings = ImageSettings();
            var zoom = (ZoomMenuValuesViewModel)settings.ZoomMenuViewModel;
            // Index 1 has an empty name, which shows as two adjacent commas.
            Assert.Equal("Fit to Screen,,25%,50%,100%,200%,300%,600%,1200%", string.Join(",", zoom.ZoomMenuItemsList.Select(x => x.Name)));

            // Index 5 is "200%". ZoomCommand applies it, then ZoomInCommand steps to the next
            // value, "300%", so Scale becomes 3.0.
            zoom.ZoomMenuItemSelected = zoom.ZoomMenuItemsList[5];
            settings.ZoomCommand.Execute();
            settings.ZoomInCommand.Execute();
            Assert.Equal((3.0, "300%", "300%"), (_services.Scale, zoom.ZoomMenuItemSelected.Name, zoom.ZoomValueStr));
            // Raises FitToScreenScaleChanged with 0.4. Choosing "Fit to Screen" then reaches the
            // Fake's FitToScreen, which calls SetScale(0.4), so the value reads "40%" while the
            // name stays.
            _services.Fit(0.4);
            zoom.ZoomMenuItemSelected = zoom.ZoomMenuItemsList[0];
            settings.ZoomCommand.Execute();

            Assert.Equal((0.4, "Fit to Screen", "40%"), (_services.Scale, zoom.ZoomMenuItemSelected.Name, zoom.ZoomValueStr));
        }

        /// <summary>
        /// 12.0 is the top menu value 1200%, so zoom in is off; 0.25 is the lowest, 25%, so zoom
        /// out is off. Disabled zoom, the gallery and the raw module turn both off.
        /// </summary>
        [Theory]
        [InlineData(EditModule, true, 1.0, true, true)]
        [InlineData(EditModule, true, 12.0, false, true)]
        [InlineData(EditModule, true, 0.25, true, false)]
        [InlineData(EditModule, false, 1.0, false, false)]
        [InlineData(ViewGallery, true, 1.0, false, false)]
        [InlineData(RawModule, true, 1.0, false, false)]
        public void ImageZoom_InAndOutOnlyWhereTheModuleAndTheScaleAllow(NavigationToViewEnum view, bool isZoomEnabled, double scale, bool canIn, bool canOut)
        {
            var settings = ImageSettings();
            Navigate(view);
            Publish<TopToolbarEnabledEvents.ZoomEnabled, bool>(isZoomEnabled);
            // The scale is raised last, after navigation and the enable event, so both CanExecute
            // results see all three inputs.
            _services.SetScale(scale);

            Assert.Equal((canIn, canOut), (settings.ZoomInCommand.CanExecute(), settings.ZoomOutCommand.CanExecute()));
        }

        [Fact]
        public void GallerySize_ChoosingResizesTheItemsAndTheNextStepStartsFromTheSizeChosen()
        {
            var toolbar = TopToolbar();
            var sizes = (ZoomGalleryMenuValuesViewModel)toolbar.ZoomMenuViewModel;
            // The trailing token is ZoomValueStr, which shows "Medium", the Fake's starting
            // height.
            Assert.Equal("Small,Medium,Large,Largest Medium", string.Join(",", sizes.ZoomMenuItemsList.Select(x => x.Name)) + " " + sizes.ZoomValueStr);

            // Applying Small logs "size Small"; ZoomIn then steps one size up, logging "size
            // Medium".
            sizes.ZoomMenuItemSelected = sizes.ZoomMenuItemsList[0];
            toolbar.ZoomCommand.Execute();
            toolbar.ZoomInCommand.Execute();

            // The overridden setter only logs, so Medium holds whether the toolbar writes the
            // property or the Fake keeps its default.
            Assert.Equal(("size Small,size Medium", Medium, "Medium"), (Calls, _services.SelectedGalleryItemHeight, sizes.ZoomValueStr));
        }

        [Theory]
        [InlineData(ViewGallery, Small, false, true, false)]
        [InlineData(ViewGallery, Large, false, true, true)]
        [InlineData(ViewGallery, Largest, false, false, true)]
        [InlineData(ViewGallery, Large, true, false, false)]
        [InlineData(ViewSingleImage, Large, false, false, false)]
        public void GallerySize_StepsStopAtTheEndsOnlyInTheGalleryWithoutSearch(NavigationToViewEnum view, PreferredItemHeightEnum size, bool isSearchOpen, bool canIn, bool canOut)
        {
            // Set before construction. Small blocks zoom out, Largest blocks zoom in and Large
            // allows both; an open search or the single-image view blocks both.
            _services.SelectedGalleryItemHeight = size;
            var toolbar = TopToolbar();
            Navigate(view);
            Publish<SearchDialogVisibilityChanged, bool>(isSearchOpen);

            Assert.Equal((canIn, canOut), (toolbar.ZoomInCommand.CanExecute(), toolbar.ZoomOutCommand.CanExecute()));
        }

        [Fact]
        public void BottomPanel_QuickCompareRevertResetAndSaveAsPresetOnlyWhenAllowed()
        {
            Gallery.ResetAdjustment.ActionExecute = () => Log("reset");
            // Reset can execute until "reset" has been logged once, so its CanExecute turns false
            // right after the first run.
            Gallery.ResetAdjustment.FunctionCanExecute = () => !_services.Calls.Contains("reset");
            Commands.PanelsVisibilityCommands.ShowUserPresets.ActionExecute = () => Log("user presets");
            var settings = ImageSettings();
            // Used through ICommand, so the calls take the null parameter that interface requires.
            ICommand saveAsPreset = settings.SaveAsPresetCommand;
            // No composer has been set yet, so neither quick compare nor save-as-preset may
            // execute.
            Assert.False(settings.QuickCompareCommand.CanExecute(true) || saveAsPreset.CanExecute(null));
            _services.CurrentImageComposer = _services;

            // The expected "original True" comes from here and "original False" from the content
            // command run two lines later.
            settings.QuickCompareCommand.Execute(true);
            Assert.True(settings.IsQuickCompare);
            Commands.ContentCommands.QuickCompare.Execute();
            // Disabling quick compare must also clear IsQuickCompare and block save-as-preset.
            Publish<TopToolbarEnabledEvents.QuickCompareEnabled, bool>(false);
            Assert.False(settings.IsQuickCompare || settings.QuickCompareCommand.CanExecute(true) || saveAsPreset.CanExecute(null));
            PublishSteps("c", "b", "a");
            // Reverting is expected to select "a", the last id published, and then to disable
            // itself.
            settings.RevertToOriginalCommand.Execute();
            Assert.Equal(("a", false), (settings.HistoryStepsViewModel.SelectedHistoryStep.Guid, settings.RevertToOriginalCommand.CanExecute()));
            // Expected to produce "reset", after which the FunctionCanExecute gate above reports
            // false.
            settings.RevertToOriginalNewCommand.Execute();
            Assert.False(settings.RevertToOriginalNewCommand.CanExecute());
            // Makes HasChangesExceptPreset true before saving, so the save can show user presets
            // and create "My Preset".
            _services.HasChanges = true;
            saveAsPreset.Execute(null);

            // Polls up to 5000 ms for the fifth entry, so entries queued after Execute returns
            // still count; on timeout SpinUntil returns false and the assertion fails.
            Assert.True(SpinWait.SpinUntil(() => _services.Calls.Count == 5, 5000));
            Assert.Equal("original True,original False,reset,user presets,template My Preset", Calls);
        }

        [Fact]
        public void HistorySteps_FollowTheEvents_ChoosingAStepRunsItsCommand_UndoRedoSaveAsTheServiceSays()
        {
            // The Log method group is assigned directly, so the step id passed to the command is
            // what gets queued.
            Commands.HistoryCommands.HistoryStep.ActionExecute = Log;
            var history = new HistoryStepsViewModel(_events, _services);
            PublishSteps("c", "b", "a");
            // The list keeps the published order, and the selection follows CurrentStepChanged to
            // "c".
            Assert.Equal(("c,b,a", "c"), (string.Join(",", history.HistoryStepsList.Select(x => x.Guid)), history.SelectedHistoryStep.Guid));

            history.SelectedHistoryStep = history.HistoryStepsList[1];
            history.HistoryStepCommand.Execute();
            history.SelectedHistoryStep = history.HistoryStepsList[0];
            // Re-running the already current step "c" is expected to log nothing, leaving only "b"
            // in the trace.
            history.HistoryStepCommand.Execute();

            var historyCommands = Commands.HistoryCommands;
            // Undo true and Redo false match the Fake's CanUndo and CanRedo.
            Assert.Equal(("b", true, false, true), (Calls, historyCommands.Undo.CanExecute(), historyCommands.Redo.CanExecute(),
                Commands.FilesCommands.Save.CanExecute()));
        }

        /// <summary>
        /// Carries only the Guid string, which PublishSteps fills with each id.
        /// </summary>
        private sealed class Step : IHistoryStepInfo
        {
            public string Guid { get; set; }
        }

        // the services that the Luminar program hands in
        private sealed class Fake : PreferredItemHeightManager, IPluginHelper, IRenderManager, INodeManager, INodeNavigator, IRightPanelNavigationModel, ISettingsButtonsStateManager,
            ITopBarButtonsStateManager, IInstrumentCollapser, IDAMStateSettings, IDAMSettings, INewHistoryService, ISurveyWebClient, IImageComposerStorage,
            IImageComposer, ITemplatesCreator
        {
            /// <summary>
            /// Concurrent queue, so entries from any thread keep a single enqueue order.
            /// </summary>
            public ConcurrentQueue<string> Calls { get; } = new ConcurrentQueue<string>();
            /// <summary>
            /// The default allows every view; the enabled-model test overrides it per module.
            /// </summary>
            public Func<NavigationToViewEnum, bool> TopBarEnabledIn { get; set; } = _ => true;
            public bool IsPluginMode { get; set; }
            public bool IsExternalEditor => false;
            public bool IsExportCompleted { get; set; }
            public Guid ImageGuid => Guid.Empty;
            /// <summary>
            /// Scale starts at 1, and the fit-to-screen scale at 0.37 until Fit changes it.
            /// </summary>
            public double Scale { get; private set; } = 1;
            public double FitToScreenScale { get; private set; } = 0.37;
            public PreferredItemHeightEnum SelectedGalleryItemHeight { get; set; } = Medium;
            public string LastCatalogPath { get; set; }
            public int LaunchNumber => 2;
            public bool IsSurveyCompleted { get; private set; }
            public NavigationToViewEnum SelectedViewMode => ViewGallery;
            public NavigationToViewRightPanelEnum SelectedRightPanelView => NavigationToViewRightPanelEnum.Library;
            public IImageComposer CurrentImageComposer { get; set; }
            public bool HasChanges { get; set; }
            public INodeNavigator NodeNavigator => this;
            public bool IsCurrentNodeTrash => false;

            public event Action<double> ScaleChanged;
            public event Action<double> FitToScreenScaleChanged;
            public event Action Success;
            /// <summary>
            /// Empty accessors make subscribing a no-op, so these three events never fire.
            /// </summary>
            public event Action<bool> ComposerInit { add { } remove { } }
            public event Action<Common.ImageProcessing.Primitives.ICommonImageInfo> ExportRequested { add { } remove { } }
            public event Action<IView> CurrentViewChanged { add { } remove { } }

            /// <summary>
            /// Updates before raising, so handlers that read Scale see the new value; with no
            /// subscriber, the null-conditional skips the call.
            /// </summary>
            public void SetScale(double scale) { Scale = scale; ScaleChanged?.Invoke(scale); }
            public void Fit(double scale) { FitToScreenScale = scale; FitToScreenScaleChanged?.Invoke(scale); }
            public void FitToScreen() => SetScale(FitToScreenScale);
            public void ShowOriginal(bool isVisible) => Calls.Enqueue("original " + isVisible);
            /// <summary>
            /// Returns an already completed task, so awaiting callers continue immediately after
            /// the entry is queued.
            /// </summary>
            public Task ExportToPluginAsync() => Done("export");
            public Task CollapseLastExpandedAsync() => Done("collapse");
            public void CreateTemplate(string name) => Calls.Enqueue("template " + name);
            /// <summary>
            /// Does not call the base implementation; it only records the size requested.
            /// </summary>
            public override void SetPreferredItemHeight(PreferredItemHeightEnum preferredItemHeight) => Calls.Enqueue("size " + preferredItemHeight);
            public void SurveyDone() { IsSurveyCompleted = true; Success?.Invoke(); }
            /// <summary>
            /// Zoom and quick compare are enabled in every view, whatever the arguments.
            /// </summary>
            public void SetState(NavigationToViewEnum view, SettingsButtonsState state, bool isPhotoshopPlugin) => state.IsEnabledZoom = state.IsEnabledQuickCompare = true;
            /// <summary>
            /// One predicate result feeds all eight flags, so a module is either fully enabled or
            /// fully disabled.
            /// </summary>
            public void SetState(NavigationToViewEnum view, TopBarButtonsState state, bool isPluginMode) =>
                state.IsEnabledLibrary = state.IsEnabledDevelop = state.IsEnabledCatalogNavigation = state.IsEnabledRightPanelModeButtons =
                    state.IsEnabledAdjusters = state.IsEnabledShare = state.IsEnabledApplyCancel = state.IsVisiblePanelsViewButton = TopBarEnabledIn(view);
            public bool IsPhotoshopPlugin() => false;
            public bool IsCurrentMode(NavigationToViewRightPanelEnum mode) => false;
            public void SetSettingsView() { }
            public bool CanUndo() => true;
            public bool CanRedo() => false;
            public bool HasChangesExceptPreset() => HasChanges;
            public void GenerateDataForExport(Common.ImageProcessing.Primitives.IntSize size) { }

            /// <summary>
            /// Shared by both async members: queues the name, then returns Task.CompletedTask.
            /// </summary>
            private Task Done(string call)
            {
                Calls.Enqueue(call);
                return Task.CompletedTask;
            }
        }
    }
}
