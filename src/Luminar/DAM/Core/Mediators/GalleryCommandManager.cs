/*
 * Gallery mediator commands for switching to the gallery view or the single-image view and for
 * resetting adjustments, each created once per manager.
 */
using Common.Infrastructure.Mediators;

namespace Luminar.DAM.Core.Mediators
{
    public class GalleryCommandManager
    {
        public MediatorCommand NavigateToGalleryView { get; } = new MediatorCommand();
        public MediatorCommand NavigateToSingleImageView { get; } = new MediatorCommand();
        public MediatorCommand ResetAdjustment { get; } = new MediatorCommand();
    }
}
