/*
 * Asynchronously adds an image as a named layer after a document's current layer.
 */
using System.Threading.Tasks;
using MiplWrapper;

namespace Common.Core.Interfaces
{
    public interface ILayersService
    {
        Task AddImageLayerAfterCurrentAsync(IDocument document, IMiplImage image, string layerName, string path);
    }
}
