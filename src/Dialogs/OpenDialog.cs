/*
 * Adapts a WinForms OpenFileDialog to the shared open-dialog interface, passing it to the Dialog
 * base and keeping a typed reference so multi-selection and chosen file names read straight
 * through.
 */
using Common.Infrastructure.Interfaces.Dialogs;
using System.Windows.Forms;

namespace Luminar.UI.Dialogs
{
    internal class OpenDialog : Dialog, IOpenDialog
    {
        private readonly OpenFileDialog _dialog;

        public OpenDialog(OpenFileDialog dialog) : base(dialog)
        {
            _dialog = dialog;
        }

        public bool Multiselect
        {
            get { return _dialog.Multiselect; }
            set { _dialog.Multiselect = value; }
        }

        public string[] FileNames
        {
            get { return _dialog.FileNames; }
        }        
    }
}
