namespace Common.ImageProcessing.Primitives
{
    /// <summary>
    /// The rendered image that an image composer hands over for export.
    /// </summary>
    public interface ICommonImageInfo
    {
    }
}
