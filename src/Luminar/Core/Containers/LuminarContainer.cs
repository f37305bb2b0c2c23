/*
 * Extends the DAM container with a settable dispatcher for the UI.
 */
using Common.Infrastructure.ApplicationEnvironment;
using Luminar.DAM.Core.Containers;

namespace Luminar.Core.Containers
{
    public class LuminarContainer : DAMContainer
    {
        public IDispatcher UIDispatcher { get; set; }
    }
}
