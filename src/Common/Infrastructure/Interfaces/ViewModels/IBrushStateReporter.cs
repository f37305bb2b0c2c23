/*
 * Interface with no members; implementing it adds no obligations.
 */
namespace Common.Infrastructure.Interfaces.ViewModels
{
    public interface IBrushStateReporter
    {
    }
}
