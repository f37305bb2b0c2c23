/*
 * Event data carrying a file name and a model of type T.
 */
namespace Common.Core.Interfaces
{
    public interface IPropagateExceptionEventArgs<T>
    {
        string FileName { get; }

        T Model { get; }
    }
}
