/*
 * Empty interface passed to the connect-to-device dialog.
 */
namespace Common.Infrastructure.ApplicationEnvironment
{
    public interface IDispatcher
    {
    }
}
