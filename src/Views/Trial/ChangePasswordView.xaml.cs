using System.Windows.Controls;

namespace Luminar.UI.Views.Trial
{
    /// <summary>
    ///     Interaction logic for ChangePasswordView.xaml
    /// </summary>
    public partial class ChangePasswordView : UserControl
    {
        public ChangePasswordView()
        {
            // Loads the XAML; the DataContext is not set here.
            InitializeComponent();
        }
    }
}
