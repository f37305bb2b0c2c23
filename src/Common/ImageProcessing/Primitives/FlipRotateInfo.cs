namespace Common.ImageProcessing.Primitives
{
    /// <summary>
    /// How the image is flipped and rotated; given by the program's export information and handed on to the exporter.
    /// </summary>
    public class FlipRotateInfo
    {
    }
}
