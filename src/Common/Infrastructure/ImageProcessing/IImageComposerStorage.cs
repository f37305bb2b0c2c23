namespace Common.Infrastructure.ImageProcessing
{
    public interface IImageComposerStorage
    {
        IImageComposer CurrentImageComposer { get; }
    }
}
