/*
 * Wraps one IPlugin for display as a name, an icon and the CanInstall and IsInstalled flags
 * queried from the plugin. The constructor is private, so instances come only from the static
 * GenerateCollection factory. After Install, Uninstall or a path chosen through the open-file
 * dialog, the flags are read again from the plugin, so the view shows what the plugin reports
 * rather than what was requested.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Logics.Loggers;
using Common.MVVM;
using Prism.Commands;
using System;

namespace Luminar.UI.ViewModels.Plugin
{
    internal class PluginItemViewModel : ObservableItem
    {
        /// <summary>
        /// Pack URI template for an icon inside the Common.Plugin assembly; {0} takes the plugin's
        /// class name, so a class named Foo maps to Resources/Foo.png.
        /// </summary>
        private const string _imageSourceConst = "pack://application:,,,/Common.Plugin;component/Resources/{0}.png";
        private readonly IPlugin _plugin;
        private bool _canInstall;
        private bool _isInstalled;
        private string _name;
        private BitmapImage _image;
        private readonly IDialog _dialog;
        private DelegateCommand _browseApplicationPathCommand;
        
        private PluginItemViewModel(IPlugin plugin, IDialogCreator dialogCreator)
        {
            _plugin = plugin;
            Name = _plugin.DisplayName;
            // The runtime type name is used, not DisplayName, so the resource file must be named
            // after the plugin class.
            Image = GetResourceByItemName(_plugin.GetType().Name);
            InitPluginVariableProperties();
            // One dialog is created per item and reused on every browse; ".exe" is passed to the
            // creator as the file filter.
            _dialog = dialogCreator.CreateOpenFileDialog(".exe");
        }

        private void InitPluginVariableProperties()
        {
            CanInstall = _plugin.CanInstall();
            IsInstalled = _plugin.IsInstalled();
        }

        public bool CanInstall { get => _canInstall; set => SetProperty(ref _canInstall, value); }
        public bool IsInstalled { get => _isInstalled; set => SetProperty(ref _isInstalled, value); }
        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public BitmapImage Image { get => _image; set => SetProperty(ref _image, value); }
        public DelegateCommand BrowseApplicationPathCommand => _browseApplicationPathCommand ?? (_browseApplicationPathCommand = new DelegateCommand(BrowseApplicationPathCommandExecute));

        internal void Uninstall()
        {
            _plugin.Uninstall();
            // The state is read back from the plugin rather than assumed, so an uninstall that
            // leaves the plugin installed keeps IsInstalled true.
            IsInstalled = _plugin.IsInstalled();
        }

        internal void Install()
        {
            _plugin.Install();
            IsInstalled = _plugin.IsInstalled();
        }

        internal static IEnumerable<PluginItemViewModel> GenerateCollection(IEnumerable<IPlugin> pluginCollection, IDialogCreator dialogCreator)
        {
            List<PluginItemViewModel> itemCollection = new List<PluginItemViewModel>();
            // A null source gives an empty list, not null.
            if (pluginCollection == null)
            {
                return itemCollection;
            }

            foreach (var plugin in pluginCollection)
            {
                itemCollection.Add(GenerateItem(plugin, dialogCreator));
            }

            return itemCollection;
        }

        private static PluginItemViewModel GenerateItem(IPlugin plugin, IDialogCreator dialogCreator)
        {
            return new PluginItemViewModel(plugin, dialogCreator);
        }

        private static BitmapImage GetResourceByItemName(string itemName)
        {
            string source = string.Format(_imageSourceConst, itemName);

            try
            {
                // Any exception thrown while building the image is logged as a warning and null is
                // returned, so a missing icon does not stop the item from being built.
                return new BitmapImage(new Uri(source, UriKind.Absolute));
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return null;
        }

        private void BrowseApplicationPathCommandExecute()
        {
            var dialogResult = _dialog.ShowDialog();

            // Only OK applies the path; a cancelled dialog leaves the path and both flags
            // unchanged.
            if (dialogResult == DialogResult.OK)
            {
                _plugin.SetApplicationPath(_dialog.FileName);
                // Both flags are read again because the new application path can change what the
                // plugin reports for CanInstall and IsInstalled.
                InitPluginVariableProperties();
            }
        }
    }
}
