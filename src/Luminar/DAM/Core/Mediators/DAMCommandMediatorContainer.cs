/*
 * Holds the gallery and attributes command managers, each created once per container; the shared
 * registry holds one such container.
 */
namespace Luminar.DAM.Core.Mediators
{
    public class DAMCommandMediatorContainer : IDAMCommandMediatorContainer
    {
        public GalleryCommandManager GalleryCommands { get; } = new GalleryCommandManager();
        public AttributesCommandManager AttributesCommands { get; } = new AttributesCommandManager();
    }
}
