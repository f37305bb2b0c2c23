/*
 * Gives the program's name as a string.
 */
namespace Common.Infrastructure.Interfaces
{
    public interface IApplicationInfo
    {
        string AppName { get; }
    }
}
