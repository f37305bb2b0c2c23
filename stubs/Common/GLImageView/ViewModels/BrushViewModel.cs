// Stand-in for the renderer's brush view model (Common.GLImageView, the native renderer's brush, which cannot be had
// here): the one object behind both brush interfaces that the view-model locator registers.
using Common.Infrastructure.Interfaces.ViewModels;
using Common.MVVM;

namespace Common.GLImageView.ViewModels
{
    public class BrushViewModel : ObservableItem, IBrushViewModel, IBrushStateReporter
    {
    }
}
