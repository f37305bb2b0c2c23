using Luminar.DAM.Core.Models;

namespace Luminar.DAM.Core.Interfaces
{
    /// <summary>
    /// ExportDialog receives one and passes it on to its view model.
    /// </summary>
    public interface IImageComposerCreator
    {
        /// <summary>
        /// Makes a composer for the gallery image the current one in the image composer storage.
        /// </summary>
        void CreateComposerForGalleryImage(IDAMImageModel imageModel);
    }
}
