/*
 * Tells whether an undo, or a redo, is possible right now.
 */
namespace Common.Core.Models.History
{
    public interface INewHistoryService
    {
        bool CanUndo();
        bool CanRedo();
    }
}
