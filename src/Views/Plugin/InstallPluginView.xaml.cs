/*
 * Plugin installation window that builds its own InstallPluginViewModel from the injected dialog
 * creator and plugin manager. It serves as an IPluginInstallView by opening itself modally, and
 * the OnClick handler simply closes it.
 */
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Interfaces.Plugin;
using System.Windows;
using System.Windows.Controls;
using Luminar.UI.ViewModels.Plugin;

namespace Luminar.UI.Views.Plugin
{
    /// <summary>
    /// Interaction logic for InstallPluginView.xaml
    /// </summary>
    public partial class InstallPluginView : Window, IPluginInstallView
    {
        public InstallPluginView(IDialogCreator dialogCreator, IPluginManager pluginManager)
        {
            InitializeComponent();
            LoadDataContext(dialogCreator, pluginManager);
        }

        private void LoadDataContext(IDialogCreator dialogCreator, IPluginManager pluginManager)
        {
            DataContext = new InstallPluginViewModel(dialogCreator, pluginManager);
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Explicit implementation maps the interface call onto WPF's modal ShowDialog and discards
        /// its bool? result.
        /// </summary>
        void IPluginInstallView.ShowDialog()
        {
            ShowDialog();
        }
    }
}
