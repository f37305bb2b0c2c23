/*
 * Interface with no members; it imposes nothing on implementers.
 */
namespace Luminar.DAM.Core.Interfaces.Managers
{
    public interface ISearchManager
    {
    }
}
