// Stand-in for Common.Hand's HandView (the renderer's hand module, which cannot be had here): it shows the image view
// while it is loaded (one image view serves every module), with the cursor of the module's control settings, and
// runs their double-click action when it can run.
using System.Windows.Controls;
using System.Windows.Input;
using Common.Hand.ViewModels;

namespace Common.Hand.Views
{
    public class HandView : ContentControl
    {
        public HandView(HandViewModel viewModel)
        {
            DataContext = viewModel;
            Cursor = viewModel.ControlSettings.DynamicCursor?.Cursor as Cursor;
            Loaded += (sender, e) => Content = viewModel.ImageView;
            Unloaded += (sender, e) => Content = null;
            MouseDoubleClick += (sender, e) =>
            {
                if (viewModel.ControlSettings.DoubleClickAction?.CanExecute() == true)
                    viewModel.ControlSettings.DoubleClickAction.Execute();
            };
        }
    }
}
