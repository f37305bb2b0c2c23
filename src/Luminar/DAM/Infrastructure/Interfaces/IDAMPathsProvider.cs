/*
 * Declares no members, so a reference offers nothing beyond its type.
 */
namespace Luminar.DAM.Infrastructure.Interfaces
{
    public interface IDAMPathsProvider
    {
    }
}
