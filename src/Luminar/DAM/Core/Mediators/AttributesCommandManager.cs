/*
 * Holds the move-to-trash mediator command, created once per manager.
 */
using Common.Infrastructure.Mediators;

namespace Luminar.DAM.Core.Mediators
{
    public class AttributesCommandManager
    {
        public MediatorCommand MoveToTrash { get; } = new MediatorCommand();
    }
}
