/*
 * Modal export dialog owned by the main window. Typed text in numeric fields is routed to the
 * ExportDialogViewModel's PreviewTextInputCommand.
 */
using Luminar.UI.Interfaces;
using Luminar.UI.ViewModels;
using System.Windows;
using System.Windows.Input;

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

        /// <summary>
        /// If DataContext is not an ExportDialogViewModel, the input passes through unfiltered.
        /// </summary>
        private void OnNumberPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            (DataContext as ExportDialogViewModel)?.PreviewTextInputCommand.Execute(e);
        }
    }
}
