/*
 * Interface with no members; it imposes nothing on implementers.
 */
namespace Common.Infrastructure.Interfaces.ViewModels
{
    public interface IToolBarViewModel
    {
    }
}
