/*
 * Groups six mediator commands for showing panels and toggling panel visibility. The properties
 * are read-only, so a handler attaches by setting the action on the existing command object rather
 * than replacing the command.
 */
namespace Common.Infrastructure.Mediators.CommandManagers
{
    public class PanelsVisibilityCommandManager
    {
        public MediatorCommand ShowLibrary { get; } = new MediatorCommand();
        public MediatorCommand ShowEdit { get; } = new MediatorCommand();
        public MediatorCommand ShowPresets { get; } = new MediatorCommand();
        public MediatorCommand ShowUserPresets { get; } = new MediatorCommand();
        public MediatorCommand PanelsVisibilityChange { get; } = new MediatorCommand();
        public MediatorCommand RightPanelVisibilityChange { get; } = new MediatorCommand();
    }
}
