/*
 * Exposes its cursor as an IDisposable; ControlSettings can take one.
 */
using System;

namespace Common.Infrastructure.Interfaces.Cursors
{
    public interface IDynamicCursor
    {
        IDisposable Cursor { get; }
    }
}
