/*
 * Declares no members; an implementer takes on only the type itself.
 */
namespace Luminar.DAM.Infrastructure.ViewModels.Instruments
{
    public interface IInstrument
    {
    }
}
