/*
 * Gets the document navigated to, and a call when navigated away.
 */
namespace Common.Core.Interfaces
{
    public interface INavigateAware
    {
        void OnNavigateTo(IImageDocument document);

        void OnNavigateFrom();
    }
}
