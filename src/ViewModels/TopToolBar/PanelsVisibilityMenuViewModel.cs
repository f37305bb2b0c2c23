/*
 * Drives a "Show" menu whose entries toggle the filmstrip, side panel and current-photo-actions
 * panels. The constructor subscribes to events on both toolbar models and then builds the four
 * menu items once. Clicking an item runs a command that asks the top toolbar model to toggle a
 * panel. The model reports the new visibility through its events, and those handlers set the
 * item's check mark. Whenever either model reports a module change, PanelsList is rebuilt from the
 * same item instances, so check states carry over between menus. Until that first module change,
 * PanelsList stays null.
 */
using Common.Infrastructure.Enums;
using Common.Localizer.Helpers;
using Common.MVVM;
using Common.UI.DataModels;
using Common.UI.Interfaces.MenuItems;
using Luminar.TopBar.Models;
using Luminar.UI.Models;
using Prism.Commands;
using System.Collections.ObjectModel;
using Unity;

namespace Luminar.UI.ViewModels.TopToolBar
{
    public class PanelsVisibilityMenuViewModel : ObservableItem
    {
        /// <summary>
        /// Supplies panel visibility events and module changes, and is the target of all three
        /// toggle commands.
        /// </summary>
        private readonly TopToolbarEnabledModel _topToolbarEnabledModel;
        /// <summary>
        /// Used only as a second source of module-change notifications.
        /// </summary>
        private readonly SettingsToolbarEnableModel _settingsToolbarEnableModel;

        /// <summary>
        /// Non-clickable header placed first in both menu variants.
        /// </summary>
        private ICommonMenuItem _showMenuItem;
        private ICommonMenuItem _stripePanelMenuItem;
        private ICommonMenuItem _rightPanelMenuItem;
        private ICommonMenuItem _imageAttributesMenuItem;

        private ObservableCollection<ICommonMenuItem> _panelsList;
        public ObservableCollection<ICommonMenuItem> PanelsList
        {
            get => _panelsList;
            set => SetProperty(ref _panelsList, value);
        }

        private DelegateCommand<ICommonMenuItem> _changeStripeVisibilityCommand;
        private DelegateCommand<ICommonMenuItem> _changeRightPanelVisibilityCommand;
        private DelegateCommand<ICommonMenuItem> _changeImageAttributesPanelVisibilityCommand;

        /// <summary>
        /// Each command is created on first access and cached, so menu items and bindings share one
        /// instance.
        /// </summary>
        public DelegateCommand<ICommonMenuItem> ChangeStripeVisibilityCommand => _changeStripeVisibilityCommand ?? (_changeStripeVisibilityCommand = new DelegateCommand<ICommonMenuItem>(ChangeStripeVisibilityCommandExecute));
        public DelegateCommand<ICommonMenuItem> ChangeRightPanelVisibilityCommand => _changeRightPanelVisibilityCommand ?? (_changeRightPanelVisibilityCommand = new DelegateCommand<ICommonMenuItem>(ChangeRightPanelVisibilityCommandExecute));
        public DelegateCommand<ICommonMenuItem> ChangeImageAttributesPanelVisibilityCommand => _changeImageAttributesPanelVisibilityCommand ?? (_changeImageAttributesPanelVisibilityCommand = new DelegateCommand<ICommonMenuItem>(ChangeImageAttributesPanelVisibilityCommandExecute));

        public PanelsVisibilityMenuViewModel(TopToolbarEnabledModel topToolbarEnableModel, SettingsToolbarEnableModel settingsToolbarEnableModel)
        {
            _topToolbarEnabledModel = topToolbarEnableModel;
            _settingsToolbarEnableModel = settingsToolbarEnableModel;
            Init();
        }

        private void Init()
        {
            // The left-panel event drives the filmstrip item, not a separately named left-panel
            // item.
            _topToolbarEnabledModel.LeftPanelVisibilityChangedAction += OnLeftPanelVisibilityChanged;
            _topToolbarEnabledModel.RightPanelVisibilityChangedAction += OnRightPanelVisibilityChanged;
            _topToolbarEnabledModel.ImageAttributesPanelVisibilityChangedAction += OnImageAttributesPanelVisibilityChanged;
            _topToolbarEnabledModel.ViewModuleChanged += OnModuleChanged;

            _settingsToolbarEnableModel.ViewModuleChanged += OnModuleChanged;

            // Runs after subscribing, yet the handlers dereference these item fields, so the items
            // must exist before any visibility or module event is raised.
            InitPanelsMenuItemsList();
        }

        private void InitPanelsMenuItemsList()
        {
            _showMenuItem = new HeaderMenuItem("SHOW".Translate());
            // Reading the command property here triggers its lazy creation.
            _stripePanelMenuItem = new SelectableMenuItem("Filmstrip".Translate(), ChangeStripeVisibilityCommand);
            _rightPanelMenuItem = new SelectableMenuItem("Side Panel".Translate(), ChangeRightPanelVisibilityCommand);
            _imageAttributesMenuItem = new SelectableMenuItem("Current Photo Actions".Translate(), ChangeImageAttributesPanelVisibilityCommand);
        }

        #region Commands

        /// <summary>
        /// The clicked item is ignored; the check mark changes only when the model raises
        /// LeftPanelVisibilityChangedAction back.
        /// </summary>
        private void ChangeStripeVisibilityCommandExecute(ICommonMenuItem menuItem)
        {
            _topToolbarEnabledModel.StripePanelIsVisibleChanged();
        }

        private void ChangeRightPanelVisibilityCommandExecute(ICommonMenuItem menuItem)
        {
            _topToolbarEnabledModel.RightPanelIsVisibleChanged();
        }

        private void ChangeImageAttributesPanelVisibilityCommandExecute(ICommonMenuItem menuItem)
        {
            _topToolbarEnabledModel.ImageAttributesPanelIsVisibleChanged();
        }
        #endregion

        private void OnLeftPanelVisibilityChanged(bool isVisible)
        {
            _stripePanelMenuItem.IsChecked = isVisible;
        }

        private void OnRightPanelVisibilityChanged(bool isVisible)
        {
            _rightPanelMenuItem.IsChecked = isVisible;
        }

        private void OnImageAttributesPanelVisibilityChanged(bool isVisible)
        {
            _imageAttributesMenuItem.IsChecked = isVisible;
        }

        /// <summary>
        /// Both models feed this handler, so a change reported by either one replaces the list.
        /// </summary>
        private void OnModuleChanged(NavigationToViewEnum view)
        {
            // Organize shows only the header and side panel; every other module, including
            // unlisted ones, gets the full four-item menu.
            if(view == NavigationToViewEnum.OrganizeModule)
            {
                PanelsList = GetGalleryPanelsVisibilityMenu();
                return;
            }
            PanelsList = GetSingleImagePanelsVisibilityMenu();
        }

        private ObservableCollection<ICommonMenuItem> GetGalleryPanelsVisibilityMenu()
        {
            // Returns a new collection each time, so a view bound to PanelsList sees a replaced
            // list rather than item-level changes.
            return new ObservableCollection<ICommonMenuItem>
            {
                _showMenuItem,
                _rightPanelMenuItem
            };
        }

        private ObservableCollection<ICommonMenuItem> GetSingleImagePanelsVisibilityMenu()
        {
            return new ObservableCollection<ICommonMenuItem>
            {
                _showMenuItem,
                _stripePanelMenuItem,
                _rightPanelMenuItem,
                _imageAttributesMenuItem
            };
        }
    }
}
