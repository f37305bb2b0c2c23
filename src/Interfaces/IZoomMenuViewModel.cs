/*
 * Exposes zoom display strings and three zoom commands, each split into an Execute method and a
 * CanExecute predicate for command binding.
 */
namespace Luminar.UI.Interfaces
{
    public interface IZoomMenuViewModel
    {
        string ZoomValueStr { get; }
        string ToolTipText { get; }

        void ZoomCommandExecute();
        bool ZoomCommandCanExecute();

        void ZoomOutCommandExecute();
        bool ZoomOutCommandCanExecute();

        void ZoomInCommandExecute();
        bool ZoomInCommandCanExecute();
    }
}
