namespace Luminar.DAM.Core.Models
{
    public interface IDAMImageModel
    {
        bool IsVideo { get; }

        bool GetIsPathAccessible();
    }
}
