/*
 * Offers four thumbnail sizes for the gallery and lets the toolbar pick one, step up or step down,
 * reporting the chosen PreferredItemHeightEnum through the Zoom event. The first selection matches
 * the height in the settings passed to the constructor. Later steps read the current height from
 * the static SettingsProvider.DAMSettings, not from the selected item, so stepping depends on that
 * setting being updated by whoever handles Zoom. The commands are enabled only while the gallery
 * module is current and the search dialog, tracked through an event-aggregator subscription, is
 * hidden.
 */
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using Common.Infrastructure.Utils;
using Common.Localizer.Helpers;
using Common.MVVM;
using Luminar.DAM.Core.DAMEvents;
using Luminar.DAM.Core.Enums;
using Luminar.DAM.Core.Interfaces;
using Luminar.DAM.Core.Settings;
using Luminar.UI.Interfaces;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Luminar.UI.ViewModels.TopToolBar
{
    /// <summary>
    /// Pairs a translated label with a height value; equality is not overridden, so the view model
    /// compares items by instance.
    /// </summary>
    public class ZoomGalleryMenuItem
    {
        public string Name { get; set; }
        public PreferredItemHeightEnum PreferredItemHeight { get; set; }
    }

    public class ZoomGalleryMenuValuesViewModel : ObservableItem, IZoomMenuViewModel
    {
        /// <summary>
        /// Raised with the chosen height; subscribers are responsible for applying it.
        /// </summary>
        public event Action<PreferredItemHeightEnum> Zoom;

        private ObservableCollection<ZoomGalleryMenuItem> _zoomMenuItemsList;
        private ZoomGalleryMenuItem _zoomMenuItemSelected;
        private string _zoomValueStr;
        /// <summary>
        /// Set from SearchDialogVisibilityChanged; it only gates the commands and does not raise a
        /// change notification.
        /// </summary>
        private bool _isSearchVisible;

        public string ToolTipText => "Thumbnail size".Translate();
        public ObservableCollection<ZoomGalleryMenuItem> ZoomMenuItemsList { get => _zoomMenuItemsList; set => SetProperty(ref _zoomMenuItemsList, value); }
        public ZoomGalleryMenuItem ZoomMenuItemSelected { get => _zoomMenuItemSelected; set => SetProperty(ref _zoomMenuItemSelected, value); }
        public string ZoomValueStr { get => _zoomValueStr; set => SetProperty(ref _zoomValueStr, value); }

        public ZoomGalleryMenuValuesViewModel(IDAMStateSettings settings, IEventAggregator eventAggregator)
        {
            Init(settings, eventAggregator);
        }

        private void Init(IDAMStateSettings settings, IEventAggregator eventAggregator)
        {
            InitZoomMenuItemsList();

            // If the stored height matches none of the four items, the selection and ZoomValueStr
            // are left null.
            var selected = ZoomMenuItemsList.FirstOrDefault(x => x.PreferredItemHeight == settings.SelectedGalleryItemHeight);

            ZoomMenuItemSelected = selected;
            ZoomValueStr = ZoomMenuItemSelected?.Name;

            eventAggregator
                .GetEvent<SearchDialogVisibilityChanged>()
                .Subscribe(OnSearchDialogVisibilityChanged, ThreadOption.UIThread, false);
        }

        public void ZoomCommandExecute()
        {
            // Nothing is raised for a null selection, for example when no item matched the
            // computed height.
            if (ZoomMenuItemSelected != null)
            {
                Zoom?.Invoke(ZoomMenuItemSelected.PreferredItemHeight);
                // The label shown in the toolbar changes only here and during Init, after the Zoom
                // event has been raised.
                ZoomValueStr = ZoomMenuItemSelected.Name;
            }
        }

        public void ZoomInCommandExecute()
        {
            // The next step comes from the stored setting: if the setting holds Small, GetNext
            // looks up the item for the height after Small, whatever item is selected now.
            ZoomMenuItemSelected = GetNext();
            ZoomCommandExecute();
        }

        public void ZoomOutCommandExecute()
        {
            ZoomMenuItemSelected = GetPrevious();
            ZoomCommandExecute();
        }

        public bool ZoomCommandCanExecute()
        {
            return IsInGalleryMode() && !_isSearchVisible;
        }

        public bool ZoomOutCommandCanExecute()
        {
            // Because items are compared by instance, stepping down is disabled when the item
            // found for the previous height is the one already selected.
            return ZoomMenuItemSelected != GetPrevious() &&
                ZoomCommandCanExecute();
        }

        public bool ZoomInCommandCanExecute()
        {
            return ZoomMenuItemSelected != GetNext() &&
                ZoomCommandCanExecute();
        }

        private void OnSearchDialogVisibilityChanged(bool isVisible)
        {
            _isSearchVisible = isVisible;
        }

        private ZoomGalleryMenuItem GetNext()
        {
            var nextValue = SettingsProvider.DAMSettings.SelectedGalleryItemHeight.GetNext();

            return ZoomMenuItemsList.FirstOrDefault(x => x.PreferredItemHeight == nextValue);
        }

        private ZoomGalleryMenuItem GetPrevious()
        {
            var previousValue =
                SettingsProvider.DAMSettings.SelectedGalleryItemHeight.GetPrevious();

            return ZoomMenuItemsList.FirstOrDefault(x => x.PreferredItemHeight == previousValue);
        }

        private void InitZoomMenuItemsList()
        {
            // Lookups match the enum value rather than the position, so the list order affects
            // only how the menu is shown.
            var collection = new List<ZoomGalleryMenuItem>()
            {
                new ZoomGalleryMenuItem()
                {
                    Name = "Small".Translate(),
                    PreferredItemHeight = PreferredItemHeightEnum.Small
                },
                new ZoomGalleryMenuItem()
                {
                    Name = "Medium".Translate(),
                    PreferredItemHeight = PreferredItemHeightEnum.Medium
                },
                new ZoomGalleryMenuItem()
                {
                    Name = "Large".Translate(),
                    PreferredItemHeight = PreferredItemHeightEnum.Large
                },
                new ZoomGalleryMenuItem()
                {
                    Name = "Largest".Translate(),
                    PreferredItemHeight = PreferredItemHeightEnum.Largest
                }
            };
            ZoomMenuItemsList = new ObservableCollection<ZoomGalleryMenuItem>(collection);
        }

        private static bool IsInGalleryMode()
        {
            // The gallery check reads the NavigationManager singleton, so it reflects the module
            // that is current when the command state is queried.
            return NavigationManager.Instance.IsCurrentModule(Common.Infrastructure.Enums.NavigationToViewEnum.GalleryDAM);
        }
    }
}
