/*
 * Holds the current image composer and raises ComposerInit with a flag.
 */
using System;

namespace Common.Infrastructure.ImageProcessing
{
    public interface IImageComposerStorage
    {
        event Action<bool> ComposerInit;

        IImageComposer CurrentImageComposer { get; }
    }
}
