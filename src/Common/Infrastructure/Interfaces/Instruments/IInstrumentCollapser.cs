/*
 * Asynchronously collapses the instrument that was expanded last.
 */
using System.Threading.Tasks;

namespace Common.Infrastructure.Interfaces.Instruments
{
    public interface IInstrumentCollapser
    {
        Task CollapseLastExpandedAsync();
    }
}
