/*
 * A single void call with no arguments; any outcome reaches callers by other means.
 */
namespace Luminar.DAM.Core.Interfaces
{
    public interface IImageLoader
    {
        void LoadImageFromSetting();
    }
}
