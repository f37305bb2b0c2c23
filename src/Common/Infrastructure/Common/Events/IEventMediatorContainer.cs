/*
 * Empty interface; implementing it adds no members.
 */
namespace Common.Infrastructure.Common.Events
{
    public interface IEventMediatorContainer
    {
    }
}
