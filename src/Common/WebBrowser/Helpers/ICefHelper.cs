/*
 * Contract with one call that deletes the browser's cookies apart from the group its name exempts.
 */
namespace Common.WebBrowser.Helpers
{
    public interface ICefHelper
    {
        void DeleteAllExceptEvderiaCookies();
    }
}
