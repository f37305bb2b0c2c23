/*
 * Abstract base for the main content model. It declares events for right, stripe and attributes
 * panel visibility, for load-state changes, and for three kinds of failure that carry the image
 * model. It also exposes the image loader and a preview-load flag. It requires async calls for
 * tutorial images and for app arguments, the latter with and without an explicit collection. Two
 * methods remove image history, either the last step or all of it, reload, and return a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Core.Interfaces;
using Luminar.DAM.Core.Interfaces;

namespace Luminar.DAM.Core.Models.MainContent
{
    public abstract class BaseMainContentModel
    {
        public abstract event Action<bool> RightPanelVisibilityChanged;

        public abstract event Action<bool> StripePanelVisibilityChanged;

        public abstract event Action<bool> ImageAttributesPanelVisibilityChanged;

        public abstract event Action ImageLoadStateChanged;

        public abstract event Action<IPropagateExceptionEventArgs<IDAMImageModel>> ImageProcessingOperationFailed;

        public abstract event Action<IPropagateExceptionEventArgs<IDAMImageModel>> HistoryLoadFailed;

        public abstract event Action<IPropagateExceptionEventArgs<IDAMImageModel>> ImageLoadFailed;

        public abstract IImageLoader Loader { get; }

        public abstract bool IsPreviewLoadState { get; }

        public abstract Task TryAddTutorialImagesAsync();

        public abstract Task CheckAppArgsAsync();

        public abstract Task CheckAppArgsAsync(IReadOnlyCollection<string> arguments);

        public abstract bool RemoveLastStepAndReload(IDAMImageModel model);

        public abstract bool RemoveAllImageHistoryAndReload(IDAMImageModel model);
    }
}
