/*
 * Builds the list of plugins that can be installed for the view and flips each between installed
 * and uninstalled. On construction, Init asks an InstallPluginModel wrapping the plugin manager
 * for the plugins and wraps each one in a PluginItemViewModel that shares the dialog creator. The
 * single InstallActionCommand receives the clicked item and, judged by the item's IsInstalled
 * flag, calls either Uninstall or Install on it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Localizer.Helpers;
using Common.MVVM;
using Common.Plugin.Models;
using Prism.Commands;

namespace Luminar.UI.ViewModels.Plugin
{
    internal class InstallPluginViewModel : ObservableItem
    {
        private readonly IDialogCreator _dialogCreator;
        private readonly IPluginManager _pluginManager;
        private InstallPluginModel _installPluginModel;
        private bool _isPluginInstalled;
        private ObservableCollection<PluginItemViewModel> _pluginCollection;
        private DelegateCommand<PluginItemViewModel> _installActionCommand;

        public InstallPluginViewModel(IDialogCreator dialogCreator,
            IPluginManager pluginManager)
        {
            _dialogCreator = dialogCreator;
            _pluginManager = pluginManager;
            // Init reads both injected fields, so it must run after they are assigned.
            Init();
        }

        public string Title => "Install <AppName> as a plugin".Translate();
        public bool IsPluginInstalled { get => _isPluginInstalled; set => SetProperty(ref _isPluginInstalled, value); }
        public ObservableCollection<PluginItemViewModel> PluginCollection { get => _pluginCollection; set => SetProperty(ref _pluginCollection, value); }
        /// <summary>
        /// The command is created on first access and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public DelegateCommand<PluginItemViewModel> InstallActionCommand => _installActionCommand ?? (_installActionCommand = new DelegateCommand<PluginItemViewModel>(InstallActionCommandExecute));

        private void Init()
        {
            _installPluginModel = new InstallPluginModel(_pluginManager);
            IEnumerable<IPlugin> plugins = _installPluginModel.GetPlugins();

            // A null result leaves PluginCollection null rather than empty, so the view has no
            // collection to show.
            if (plugins == null)
            {
                return;
            }

            var pluginItemEnumerable = PluginItemViewModel.GenerateCollection(plugins, _dialogCreator);
            PluginCollection = new ObservableCollection<PluginItemViewModel>(pluginItemEnumerable);
        }

        private void InstallActionCommandExecute(PluginItemViewModel pluginItem)
        {
            // A null parameter, such as a command invoked without a bound item, is ignored.
            if (pluginItem is null)
            {
                return;
            }

            // IsInstalled holds the state the plugin reported after the last action, so each click
            // flips it: an installed item is uninstalled and any other item is installed.
            if (pluginItem.IsInstalled)
            {
                pluginItem.Uninstall();
                return;
            }

            pluginItem.Install();
        }
    }
}
