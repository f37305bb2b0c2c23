namespace Luminar.UI.Interfaces
{
    public interface ITopToolbarViewModel
    {
    }
}
