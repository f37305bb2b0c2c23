using System;

namespace Common.Infrastructure.Mediators
{
    /// <summary>
    /// A mediator command that hands a value to its handler.
    /// </summary>
    public class MediatorCommand<T>
    {
        public Action<T> ActionExecute { get; set; }

        public void Execute(T parameter) => ActionExecute?.Invoke(parameter);
    }
}
