/*
 * Abstract base holding a catalog file filter and requiring a way to create a catalog path through
 * a folder dialog.
 */
namespace Luminar.DAM.Core.Managers
{
    public abstract class CatalogOperationsManager
    {
        public string LuminarCatalogFilter { get; set; }

        public abstract string CreateCatalogPathUsingDefaultFolderDialog();
    }
}
