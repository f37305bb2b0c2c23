/*
 * Trial user control bound to whatever ObservableItem view model the caller supplies.
 */
using Common.MVVM;
using System.Windows.Controls;

namespace Luminar.UI.Views.Trial
{
    public partial class TrialView : UserControl
    {
        public TrialView(ObservableItem viewModel)
        {
            InitializeComponent();

            DataContext = viewModel;
        }
    }
}
