using System;

namespace Common.Infrastructure.Mediators
{
    /// <summary>
    /// A command that one part of the program runs and another part handles by setting its action.
    /// </summary>
    public class MediatorCommand
    {
        public Action ActionExecute { get; set; }

        public Func<bool> FunctionCanExecute { get; set; }

        public void Execute() => ActionExecute?.Invoke();

        public bool CanExecute() => FunctionCanExecute?.Invoke() ?? true;
    }
}
