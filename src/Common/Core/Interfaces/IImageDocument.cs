/*
 * Empty interface for the document passed on navigation and loading.
 */
namespace Common.Core.Interfaces
{
    public interface IImageDocument
    {
    }
}
