using System.Collections.Generic;
using Common.Infrastructure.Interfaces.Plugin;

namespace Common.Plugin.Models
{
    /// <summary>
    /// The host programs' plug-ins that the install window lists: the ones the plug-in manager knows.
    /// </summary>
    public class InstallPluginModel
    {
        private readonly IPluginManager _pluginManager;

        public InstallPluginModel(IPluginManager pluginManager)
        {
            _pluginManager = pluginManager;
        }

        public IEnumerable<IPlugin> GetPlugins() => _pluginManager.Plugins;
    }
}
