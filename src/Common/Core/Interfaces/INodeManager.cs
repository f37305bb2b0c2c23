/*
 * Gives the navigator that tells whether the current node is trash.
 */
namespace Common.Core.Interfaces
{
    public interface INodeManager
    {
        INodeNavigator NodeNavigator { get; }
    }
}
