/*
 * Empty base container; derived containers add their own members.
 */
namespace Luminar.DAM.Core.Containers
{
    public class DAMContainer
    {
    }
}
