namespace Common.Infrastructure.ImageProcessing
{
    public interface IImageComposer
    {
        bool HasChangesExceptPreset();
    }
}
