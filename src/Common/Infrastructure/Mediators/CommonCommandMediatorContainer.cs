using Common.Infrastructure.Mediators.CommandManagers;

namespace Common.Infrastructure.Mediators
{
    public interface ICommonCommandMediatorContainer
    {
        FilesCommandManager FilesCommands { get; }
    }

    public class CommonCommandMediatorContainer : ICommonCommandMediatorContainer
    {
        public FilesCommandManager FilesCommands { get; } = new FilesCommandManager();
    }
}
