/*
 * Tells whether the current node is the trash node.
 */
namespace Common.Core.Interfaces
{
    public interface INodeNavigator
    {
        bool IsCurrentNodeTrash { get; }
    }
}
