using System;
using System.Collections.Generic;

namespace Common.Infrastructure.Mediators
{
    public sealed class CommandMediatorContainer
    {
        private readonly Dictionary<Type, object> _mediators = new Dictionary<Type, object>
        {
            { typeof(ICommonCommandMediatorContainer), new CommonCommandMediatorContainer() }
        };

        public static CommandMediatorContainer Instance { get; } = new CommandMediatorContainer();

        public T GetMediator<T>() => (T)_mediators[typeof(T)];
    }
}
