/*
 * Groups undo and redo mediator commands with a history-step command that hands a string to its
 * handler.
 */
namespace Common.Infrastructure.Mediators.CommandManagers
{
    public class HistoryCommandManager
    {
        public MediatorCommand Undo { get; } = new MediatorCommand();
        public MediatorCommand Redo { get; } = new MediatorCommand();
        public MediatorCommand<string> HistoryStep { get; } = new MediatorCommand<string>();
    }
}
