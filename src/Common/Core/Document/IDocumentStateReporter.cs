/*
 * Raises NewLoadStarted with the task that loads an image document.
 */
using System;
using System.Threading.Tasks;
using Common.Core.Interfaces;

namespace Common.Core.Document
{
    public interface IDocumentStateReporter
    {
        event Action<Task<IImageDocument>> NewLoadStarted;
    }
}
