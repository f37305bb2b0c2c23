/*
 * Contract that reports whether a network connection is available.
 */
namespace Common.Web.Interfaces
{
    public interface ISpecialWebHelper
    {
        bool IsNetworkAvailable();
    }
}
