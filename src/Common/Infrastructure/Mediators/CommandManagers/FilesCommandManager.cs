/*
 * Groups the save and close mediator commands, each created once per manager instance.
 */
namespace Common.Infrastructure.Mediators.CommandManagers
{
    public class FilesCommandManager
    {
        public MediatorCommand Save { get; } = new MediatorCommand();
        public MediatorCommand Close { get; } = new MediatorCommand();
    }
}
