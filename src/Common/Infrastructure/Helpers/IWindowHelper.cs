/*
 * Raises ArgumentsReceived with a read-only collection of argument strings.
 */
using System;
using System.Collections.Generic;

namespace Common.Infrastructure.Helpers
{
    public interface IWindowHelper
    {
        event Action<IReadOnlyCollection<string>> ArgumentsReceived;
    }
}
