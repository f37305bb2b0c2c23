using System.Windows;

namespace Luminar.UI.Views.Dialogs
{
    /// <summary>
    ///     Interaction logic for ConnectToDeviceView.xaml
    /// </summary>
    public partial class ConnectToDeviceView : Window
    {
        /// <summary>
        /// Only loads the XAML; this dialog has no code-side state.
        /// </summary>
        public ConnectToDeviceView()
        {
            InitializeComponent();
        }
    }
}
