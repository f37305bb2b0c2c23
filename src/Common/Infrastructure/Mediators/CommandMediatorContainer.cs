/*
 * Single process-wide registry that hands out the common and DAM command containers by their
 * interface type. Each container is created once, so every caller asking for the same type gets
 * the same command objects.
 */
using System;
using System.Collections.Generic;
using Luminar.DAM.Core.Mediators;

namespace Common.Infrastructure.Mediators
{
    public sealed class CommandMediatorContainer
    {
        private readonly Dictionary<Type, object> _mediators = new Dictionary<Type, object>
        {
            { typeof(ICommonCommandMediatorContainer), new CommonCommandMediatorContainer() },
            { typeof(IDAMCommandMediatorContainer), new DAMCommandMediatorContainer() }
        };

        public static CommandMediatorContainer Instance { get; } = new CommandMediatorContainer();

        /// <summary>
        /// A type that is not registered throws KeyNotFoundException from the dictionary lookup.
        /// </summary>
        public T GetMediator<T>() => (T)_mediators[typeof(T)];
    }
}
