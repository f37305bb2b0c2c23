using System.Windows;

namespace Luminar.UI.Views.Dialogs
{
    /// <summary>
    ///     Interaction logic for ConnectionLostView.xaml
    /// </summary>
    public partial class ConnectionLostView : Window
    {
        /// <summary>
        /// Only loads the XAML; this dialog has no code-side state.
        /// </summary>
        public ConnectionLostView()
        {
            InitializeComponent();
        }
    }
}
