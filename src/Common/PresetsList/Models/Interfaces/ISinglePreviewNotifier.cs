/*
 * Contract raising an asynchronous event that hands its handlers a new preview image and a
 * cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Infrastructure.Images;

namespace Common.PresetsList.Models.Interfaces
{
    public interface ISinglePreviewNotifier
    {
        event Func<IImage, CancellationToken, Task> PreviewChangedAsync;
    }
}
