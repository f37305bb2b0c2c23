/*
 * Marker interface with no members, so implementers take on no contract through it.
 */
namespace Common.Infrastructure.Interfaces.ViewModels
{
    public interface IBrushViewModel
    {
    }
}
