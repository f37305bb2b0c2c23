using Prism.Commands;

namespace Common.Infrastructure.Mediators
{
    public static class MediatorCommandExtensions
    {
        /// <summary>
        /// A command for a view that runs the mediator command and asks it whether it can run.
        /// </summary>
        public static DelegateCommand ToDelegateCommand(this MediatorCommand command) => new DelegateCommand(command.Execute, command.CanExecute);
    }
}
