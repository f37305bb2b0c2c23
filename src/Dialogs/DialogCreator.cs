/*
 * Central factory for the dialogs used across the UI. File dialogs are built by FileDialogHelper
 * and wrapped in Dialog, or in OpenDialog where an IOpenDialog is returned. The connect-to-device
 * and connection-lost windows are tracked in fields, so each kind has at most one open window: a
 * new request closes the previous one first. Each window's view model asks for closing through
 * CloseRequest, and the handler closes whatever window the field holds.
 */
using System.Windows.Forms;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Dialogs;
using Luminar.UI.ViewModels.Dialogs.Export;
using Luminar.UI.Views.Dialogs;

namespace Luminar.UI.Dialogs
{
    public class DialogCreator : IDialogCreator
    {
        /// <summary>
        /// Static, so every DialogCreator exposes the same CustomMessageBox object through the
        /// property below.
        /// </summary>
        private static ICustomMessageBox _customMessageBox = new CustomMessageBox();
        private ConnectToDeviceView _connectToDeviceDialog;
        private ConnectionLostView _connectionLostView;
        /// <summary>
        /// Unlike CustomMessageBox, these three are created anew for each DialogCreator instance.
        /// </summary>
        public IMessageBox MessageBox { get; } = new MessageBox();
        public IFileOverwriteDialog FileOverwriteDialog { get; } = new FileOverwriteDialog();       
        public IUpdateWindowsDialog UpdateWindowsDialog { get; } = new UpdateWindowsDialog();
        public ICustomMessageBox CustomMessageBox { get; } = _customMessageBox;

        public IDialog CreateSaveFileDialog(string filter, string initialFileName, string initialDirectory)
        {
            return new Dialog(FileDialogHelper.CreateSaveFileDialog(filter, initialFileName, initialDirectory));
        }

        public IDialog CreateLoadDialog(string filter)
        {
            return new Dialog(FileDialogHelper.CreateLoadDialog(filter));
        }

        public IOpenDialog CreateOpenFileDialogWithAdditionalExtensions(params string[] documentExtensions)
        {
            return new OpenDialog(FileDialogHelper.CreateOpenFileDialogWithAdditionalExtensions(documentExtensions));
        }

        public IDialog CreateOpenFileDialog(string fileExtension)
        {
            return new Dialog(FileDialogHelper.CreateOpenFileDialog(fileExtension));
        }

        public IOpenDialog CreateMultiFileDialog(string fileExtension)
        {
            return new OpenDialog(FileDialogHelper.CreateMultiFileDialog(fileExtension));
        }

        /// <summary>
        /// Passes false, so it is the non-texture image filter that the bool overload uses by
        /// default.
        /// </summary>
        public IDialog CreateOpenFileDialog()
        {
            return new Dialog(FileDialogHelper.CreateOpenFileDialog(false));
        }

        public IOpenDialog CreateMultiOpenFileDialog(string extensionFilter)
        {
            return new OpenDialog(FileDialogHelper.CreateMultiOpenFileDialog(extensionFilter));
        }

        public IOpenDialog CreateLutFileDialog()
        {
            return new OpenDialog(FileDialogHelper.CreateLutFileDialog());
        }

        /// <summary>
        /// Unlike the parameterless overload, this wraps the dialog in OpenDialog even though it is
        /// returned as IDialog.
        /// </summary>
        public IDialog CreateOpenFileDialog(bool isTexture)
        {
            return new OpenDialog(FileDialogHelper.CreateOpenFileDialog(isTexture));
        }

        /// <summary>
        /// Closes any window left from an earlier call, wires the new view model, and shows the
        /// window modally.
        /// </summary>
        public bool ShowConnectToDeviceDialog(Common.Infrastructure.Models.IDeviceModel deviceModel,
            Common.Infrastructure.ApplicationEnvironment.IDispatcher dispatcher, IDialogCreator dialogCreator, bool isReconnection)
        {
            if (_connectToDeviceDialog != null)
            {
                _connectToDeviceDialog.Close();
                _connectToDeviceDialog = null;
            }

            var viewModel = new ConnectToDeviceViewModel(deviceModel, dispatcher, dialogCreator, isReconnection);
            _connectToDeviceDialog = new ConnectToDeviceView
            {
                DataContext = viewModel
            };

            // The window's Closed event notifies the view model, and the view model's CloseRequest
            // closes the window, so either side can end the dialog.
            _connectToDeviceDialog.Closed += viewModel.DialogClosed;
            viewModel.CloseRequest += OnCloseConnectToDeviceDialog;
            // Init runs after the close wiring and before the window is shown, so events it raises
            // are already handled.
            viewModel.Init();

            _connectToDeviceDialog.ShowDialog();

            // Returns true regardless of how the dialog ended.
            return true;
        }

        /// <summary>
        /// Same single-window pattern as the device dialog, without a Closed hook or an Init call.
        /// </summary>
        public void ConnectionLostDialog()
        {
            if (_connectionLostView != null)
            {
                _connectionLostView.Close();
                _connectionLostView = null;
            }

            var viewModel = new ConnectionLostViewModel();
            _connectionLostView = new ConnectionLostView
            {
                DataContext = viewModel
            };

            viewModel.CloseRequest += OnCloseConnectionLostDialog;
            _connectionLostView.ShowDialog();
        }

        private void OnCloseConnectToDeviceDialog()
        {
            _connectToDeviceDialog.Close();
        }

        private void OnCloseConnectionLostDialog()
        {
            _connectionLostView.Close();
        }
    }
}
