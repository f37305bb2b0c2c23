/*
 * Lets the user pick a replacement catalog when the previous one cannot be found, then migrates
 * the pick and saves it as the last used catalog. The view model does the picking. Its
 * CatalogFilePath is read only after the modal dialog call returns. The chosen path goes through
 * the migrator, and the migration status decides the next step: save the migrated path, save the
 * chosen path, or show the dialog again. Cancelling with no path ends the application.
 */
using System.Threading.Tasks;
using Common.Infrastructure.Enums.Migration;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Interfaces.Migration;
using Common.Infrastructure.Logics;
using Luminar.DAM.Core.Managers;
using Luminar.DAM.Core.Settings;
using Luminar.DAM.Infrastructure.Interfaces;
using Luminar.UI.ViewModels.Dialogs;
using Luminar.UI.Views.Dialogs;

namespace Luminar.UI.Dialogs
{
    public class CatalogDialog : ICatalogDialog
    {
        private readonly IDAMSettings _settings;
        private readonly IMigrator _migrator;
        private readonly IDAMPathsProvider _pathsProvider;
        private readonly CatalogOperationsManager _catalogOperationsManager;
        private readonly IDialogCreator _dialogCreator;
        private readonly IApplicationInfo _applicationInfo;

        public CatalogDialog(IDAMSettings settings, IMigrator migrator, IDAMPathsProvider pathsProvider,
            CatalogOperationsManager catalogOperationsManager, IDialogCreator dialogCreator, IApplicationInfo applicationInfo)
        {
            _settings = settings;
            _migrator = migrator;
            _pathsProvider = pathsProvider;
            _catalogOperationsManager = catalogOperationsManager;
            _dialogCreator = dialogCreator;
            _applicationInfo = applicationInfo;
        }

        /// <summary>
        /// Re-shows itself by recursion until a usable catalog is picked or the user cancels. Every
        /// retry is built from the same oldCatalogPath.
        /// </summary>
        public async Task ShowCatalogNotFoundDialogAsync(string oldCatalogPath)
        {
            var catalogWasNotFoundViewModel = new CatalogWasNotFoundViewModel(_catalogOperationsManager, oldCatalogPath, _dialogCreator, _applicationInfo);
            var catalogWasNotFoundView = new CatalogWasNotFoundView {DataContext = catalogWasNotFoundViewModel};
            catalogWasNotFoundView.ShowDialog();
            string catalogPath = catalogWasNotFoundViewModel.CatalogFilePath;
            // A null or empty path means no catalog was chosen, so the else branch force-exits
            // instead of saving settings.
            if (!string.IsNullOrEmpty(catalogPath))
            {
                var result = await _migrator.MigrateCatalogAsync(catalogPath);

                switch (result.Status)
                {
                    // NotOld and Failed both restart the whole dialog. The return skips the
                    // settings write, so a rejected path is never stored.
                    case MigrationStatus.NotOld:
                    case MigrationStatus.Failed:
                        await ShowCatalogNotFoundDialogAsync(oldCatalogPath);
                        return;
                    case MigrationStatus.Success:
                       // On success the migrated catalog replaces the picked file. Any other
                       // status keeps the path the user picked.
                       catalogPath = result.NewCatalogPath;
                        break;
                }

                _settings.LastCatalogPath = catalogPath;
            }
            else
            {
                ApplicationHelper.ForceExit();
            }
        }
    }
}
