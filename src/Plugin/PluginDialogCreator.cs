/*
 * Shows the plugin install window as a modal dialog after asking the plugin manager to check for
 * plugin updates; the window gets the dialog creator and the plugin manager, and the call blocks
 * until the window closes.
 */
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Interfaces.Plugin;
using Luminar.UI.Views.Plugin;

namespace Luminar.UI.Plugin
{
  public class PluginDialogCreator : IPluginDialogCreator
  {
    private readonly IPluginManager _pluginManager;
    private readonly IDialogCreator _dialogCreator;

    public PluginDialogCreator(IPluginManager pluginManager, IDialogCreator dialogCreator)
    {
      _pluginManager = pluginManager;
      _dialogCreator = dialogCreator;
    }

    public void ShowInstallWindow()
    {
      _pluginManager.CheckPluginsUpdate();
      var installView = new InstallPluginView(_dialogCreator, _pluginManager);
      installView.ShowDialog();
    }
  }
}
