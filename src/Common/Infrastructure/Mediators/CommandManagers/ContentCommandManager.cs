/*
 * Groups three content mediator commands (quick compare, zoom in and zoom out), each created once
 * per manager.
 */
namespace Common.Infrastructure.Mediators.CommandManagers
{
    public class ContentCommandManager
    {
        public MediatorCommand QuickCompare { get; } = new MediatorCommand();
        public MediatorCommand ZoomIn { get; } = new MediatorCommand();
        public MediatorCommand ZoomOut { get; } = new MediatorCommand();
    }
}
