using System.Windows;

namespace Luminar.UI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for CatalogWasNotFoundView.xaml
    /// </summary>
    internal partial class CatalogWasNotFoundView : Window
    {
        /// <summary>
        /// Builds the window from its XAML; no other setup is done here.
        /// </summary>
        public CatalogWasNotFoundView()
        {
            InitializeComponent();
        }
    }
}
