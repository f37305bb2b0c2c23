namespace Common.Core.Interfaces
{
    public interface IPropagateExceptionEventArgs<out T>
    {
        string FileName { get; }

        T Model { get; }
    }
}
