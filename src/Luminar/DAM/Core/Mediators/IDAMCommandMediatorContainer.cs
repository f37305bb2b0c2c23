/*
 * Interface under which the registry hands out the gallery and attributes command managers.
 */
namespace Luminar.DAM.Core.Mediators
{
    public interface IDAMCommandMediatorContainer
    {
        GalleryCommandManager GalleryCommands { get; }
        AttributesCommandManager AttributesCommands { get; }
    }
}
