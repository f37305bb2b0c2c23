/*
 * Contract for migrating a catalog asynchronously. The result pairs a migration status with the
 * path of the new catalog.
 */
using System.Threading.Tasks;
using Common.Infrastructure.Enums.Migration;

namespace Common.Infrastructure.Interfaces.Migration
{
    public interface IMigrator
    {
        Task<MigrationResult> MigrateCatalogAsync(string catalogPath);
    }

    public class MigrationResult
    {
        public MigrationStatus Status { get; set; }
        public string NewCatalogPath { get; set; }
    }
}
