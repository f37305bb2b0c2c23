/*
 * Shows a custom message box and turns its WPF result into the common DialogResult. Each
 * ShowDialog call builds a fresh view, subscribes the static close handler, then shows the view.
 * The handler writes a static field that ShowDialog reads once the view call returns. Because the
 * view and result are static, all instances share them.
 */
using System;
using System.Windows;
using Common.Infrastructure.DataModels.Dialogs;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Logics.Loggers;
using Luminar.UI.Interfaces;
using Luminar.UI.Views.Dialogs;

namespace Luminar.UI.Dialogs
{
    public class CustomMessageBox : ICustomMessageBox
    {
        /// <summary>
        /// Static, so it is shared by every CustomMessageBox instance and replaced on each call.
        /// </summary>
        private static ICustomMessageBoxView _dialogView;
        /// <summary>
        /// Written by the close handler and returned by ShowDialog. It holds only the most recent
        /// result.
        /// </summary>
        private static DialogResult _dialogResult;

        public DialogResult ShowDialog(MessageBoxInfo info)
        {
            InitializeDialog();
            _dialogView.ShowDialog(info);
            return _dialogResult;
        }

        private static void InitializeDialog()
        {
            Window owner = Application.Current.MainWindow;
            _dialogView = new CustomMessageBoxView();
            // Subscribed before the view is shown, so the result is set by the time ShowDialog
            // returns.
            _dialogView.MessageBoxClosed += OnMessageDialogClosed;

            try
            {
                // Centres on the main window only when one exists and is visible. Otherwise
                // placement is manual. Failures while setting the owner are logged, and the dialog
                // is still shown.
                if (owner != null && owner.IsVisible)
                {
                    _dialogView.Owner = owner;
                    _dialogView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
                else
                {
                    _dialogView.WindowStartupLocation = WindowStartupLocation.Manual;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        private static void OnMessageDialogClosed(object sender, MessageBoxResult result)
        {
            // Reset to None first, so any WPF result not listed below, such as None, maps to None.
            _dialogResult = DialogResult.None;
            switch (result)
            {
                case MessageBoxResult.Yes:
                    _dialogResult = DialogResult.Yes;
                    break;
                case MessageBoxResult.OK:
                    _dialogResult = DialogResult.OK;
                    break;
                case MessageBoxResult.No:
                    _dialogResult = DialogResult.No;
                    break;
                case MessageBoxResult.Cancel:
                    _dialogResult = DialogResult.Cancel;
                    break;
            }
        }
    }
}
