/*
 * Interface with no members, so implementers take on no contract.
 */
namespace Luminar.DAM.Core.Interfaces.Tutorial
{
    public interface ITutorialService
    {
    }
}
