/*
 * Contract for managing plug-ins. It reports plug-in mode, the result path, the last extra plug-in
 * chosen and the known plug-ins. It also imports an image, handles a primary plug-in that is not
 * installed, applies a plug-in to a file, and checks for plug-in updates.
 */
using System.Collections.Generic;

namespace Common.Infrastructure.Interfaces.Plugin
{
    public interface IPluginManager
    {
        bool IsPluginMode { get; }
        string ResultPath { get; }
        string LastSelectedExtraPsPluginTitle { get; }
        string LastSelectedExtraPsPluginPath { get; }
        IEnumerable<IPlugin> Plugins { get; }

        void ImportImage(string filePath);
        bool HandleNotInstalledPrimaryPlugin(string pluginTitle);
        bool ApplyPsPlugin(string filePath, string pluginTitle, string pluginPath);
        void CheckPluginsUpdate();
    }
}
