using System.Windows.Controls;

namespace Luminar.UI.Views.Trial
{
    /// <summary>
    /// Interaction logic for ActivationWebView.xaml
    /// </summary>
    public partial class ActivationWebView : UserControl
    {
        public ActivationWebView()
        {
            // Loads the XAML; the DataContext is not set here.
            InitializeComponent();
        }
    }
}
