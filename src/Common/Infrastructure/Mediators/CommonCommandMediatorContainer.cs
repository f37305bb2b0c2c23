/*
 * Bundles the files, panel-visibility, content and history command managers behind an interface,
 * each created once per container. The shared registry holds one such container, so every caller
 * going through it sets and runs the same command objects.
 */
using Common.Infrastructure.Mediators.CommandManagers;

namespace Common.Infrastructure.Mediators
{
    public interface ICommonCommandMediatorContainer
    {
        FilesCommandManager FilesCommands { get; }
        PanelsVisibilityCommandManager PanelsVisibilityCommands { get; }
        ContentCommandManager ContentCommands { get; }
        HistoryCommandManager HistoryCommands { get; }
    }

    public class CommonCommandMediatorContainer : ICommonCommandMediatorContainer
    {
        public FilesCommandManager FilesCommands { get; } = new FilesCommandManager();
        public PanelsVisibilityCommandManager PanelsVisibilityCommands { get; } = new PanelsVisibilityCommandManager();
        public ContentCommandManager ContentCommands { get; } = new ContentCommandManager();
        public HistoryCommandManager HistoryCommands { get; } = new HistoryCommandManager();
    }
}
