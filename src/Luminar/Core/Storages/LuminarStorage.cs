/*
 * Class with no members, so it carries no state.
 */
namespace Luminar.Core.Storages
{
    public class LuminarStorage
    {
    }
}
