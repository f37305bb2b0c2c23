/*
 * Adapts a WinForms FileDialog to IDialog by forwarding FileName and ShowDialog. Disposing the
 * adapter disposes the wrapped dialog.
 */
using System.Windows.Forms;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Interfaces.Dialogs;
using DialogResult = Common.Infrastructure.Enums.Dialogs.DialogResult;

namespace Luminar.UI.Dialogs
{
    internal class Dialog : IDialog
    {
        private readonly FileDialog _dialog;

        public Dialog(FileDialog dialog)
        {
            _dialog = dialog;
        }

        public void Dispose()
        {
            _dialog.Dispose();
        }

        public string FileName
        {
            get { return _dialog.FileName; }
            set { _dialog.FileName = value; }
        }

        public DialogResult ShowDialog()
        {
            // The cast converts by numeric value, so the WinForms and common DialogResult enums
            // must share values.
            return (DialogResult)_dialog.ShowDialog();
        }
    }
}
