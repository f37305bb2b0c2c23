namespace Common.Infrastructure.Mediators.CommandManagers
{
    public class FilesCommandManager
    {
        public MediatorCommand Save { get; } = new MediatorCommand();
    }
}
