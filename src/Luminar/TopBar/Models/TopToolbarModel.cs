/*
 * Connects the top toolbar's actions to the rest of the program. ShowPopup publishes the share
 * popup's visibility on the aggregator, and this model's own subscription calls PopupShareClosed
 * when a hidden state arrives. A zoom change is first stored in the DAM settings and then handed
 * to the height manager. ExportToPlugin awaits the render manager and then calls ExportFinished.
 * Both callbacks are single settable actions, so each holds one listener at a time.
 */
using System;
using Common.Core.Interfaces;
using Common.Core.Models.History;
using Common.Files.Models.LuminarProject;
using Common.Infrastructure.Events;
using Luminar.Core.Storages;
using Luminar.DAM.Core.Enums;
using Luminar.DAM.Core.Managers;
using Luminar.DAM.Core.Settings;
using Prism.Events;

namespace Luminar.TopBar.Models
{
    /// <summary>
    /// What the top toolbar's buttons do: the share popup, the gallery's thumbnail size and the export to the plug-in.
    /// </summary>
    public class TopToolbarModel
    {
        private readonly IRenderManager _renderManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly PreferredItemHeightManager _preferredItemHeightManager;

        public TopToolbarModel(IRenderManager renderManager, LuminarDeserializeSpecific deserializeSpecific, LuminarStorage luminarStorage,
            IEventAggregator eventAggregator, PreferredItemHeightManager preferredItemHeightManager, INewHistoryService historyService)
        {
            _renderManager = renderManager;
            _eventAggregator = eventAggregator;
            _preferredItemHeightManager = preferredItemHeightManager;
            // Subscribed on the UI thread, so ShowPopup(false) from any publisher makes
            // PopupShareClosed run on the UI thread.
            _eventAggregator.GetEvent<SharePopupVisibilityChanged>().Subscribe(OnSharePopupVisibilityChanged, ThreadOption.UIThread);
        }

        public Action PopupShareClosed { get; set; }

        public Action ExportFinished { get; set; }

        public void ShowPopup(bool isVisible)
        {
            _eventAggregator.GetEvent<SharePopupVisibilityChanged>().Publish(isVisible);
        }

        /// <summary>
        /// SettingsProvider.DAMSettings must be set before this runs, or the first assignment
        /// throws a NullReferenceException and the height manager is never called.
        /// </summary>
        public void GalleryZoomValueChange(PreferredItemHeightEnum preferredItemHeight)
        {
            // the next zoom step starts from the size chosen
            SettingsProvider.DAMSettings.SelectedGalleryItemHeight = preferredItemHeight;
            _preferredItemHeightManager.SetPreferredItemHeight(preferredItemHeight);
        }

        /// <summary>
        /// Callers cannot await this async void method, and ExportFinished runs only if the export
        /// task completes without throwing.
        /// </summary>
        public async void ExportToPlugin()
        {
            await _renderManager.ExportToPluginAsync();
            ExportFinished?.Invoke();
        }

        private void OnSharePopupVisibilityChanged(bool isVisible)
        {
            // Only a hidden state matters here; publishing true leads to no callback.
            if (!isVisible)
            {
                PopupShareClosed?.Invoke();
            }
        }
    }
}
