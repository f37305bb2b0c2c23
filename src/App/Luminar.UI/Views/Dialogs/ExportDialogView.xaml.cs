using Luminar.UI.Interfaces;
using System.Windows;

namespace Luminar.UI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ExportDialogView.xaml
    /// </summary>
    public partial class ExportDialogView : Window
    {
        #region Constructors

        public ExportDialogView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Public Methods

        public void ShowExportDialog()
        {
            Owner = Application.Current.MainWindow;
            ShowDialog();
        }

        #endregion Public Methods
    }
}
