/*
 * Contracts for the program's dialogs. They cover disposable file dialogs that return a
 * DialogResult, message boxes in several forms, and the overwrite question. IDialogCreator exposes
 * the shared boxes as properties and builds file dialogs through its Create methods. The example
 * app reaches CustomMessageBox and FileOverwriteDialog through it.
 */
using System;
using System.Threading.Tasks;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.DataModels.Dialogs;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Models;

namespace Common.Infrastructure.Interfaces.Dialogs
{
    public interface IDialog : IDisposable
    {
        string FileName { get; set; }

        DialogResult ShowDialog();
    }

    /// <summary>
    /// Adds multiple selection: the Multiselect switch and an array of file names.
    /// </summary>
    public interface IOpenDialog : IDialog
    {
        bool Multiselect { get; set; }
        string[] FileNames { get; }
    }

    public interface IMessageBox
    {
        DialogResult Show(string message);
        DialogResult Show(string message, string caption);
        DialogResult Show(string message, string caption, CustomMessageBoxButton button);
        DialogResult ShowWarning(string text, string caption);
        DialogResult ShowError(string text, string caption);
    }

    public interface ICustomMessageBox
    {
        DialogResult ShowDialog(MessageBoxInfo info);
    }

    /// <summary>
    /// Takes the file name and whether apply-to-all may be offered, and returns FileOverwriteEnum
    /// flags.
    /// </summary>
    public interface IFileOverwriteDialog
    {
        FileOverwriteEnum ShowDialog(string fileName, bool isApplyAllPossible);
    }

    public interface IUpdateWindowsDialog
    {
        bool TryShowDialog();
    }

    public interface ICatalogDialog
    {
        Task ShowCatalogNotFoundDialogAsync(string oldCatalogPath);
    }

    public interface IDialogCreator
    {
        IMessageBox MessageBox { get; }
        IFileOverwriteDialog FileOverwriteDialog { get; }
        IUpdateWindowsDialog UpdateWindowsDialog { get; }
        ICustomMessageBox CustomMessageBox { get; }

        IDialog CreateSaveFileDialog(string filter, string initialFileName, string initialDirectory);
        IDialog CreateLoadDialog(string filter);
        IOpenDialog CreateOpenFileDialogWithAdditionalExtensions(params string[] documentExtensions);
        IDialog CreateOpenFileDialog(string fileExtension);
        IOpenDialog CreateMultiFileDialog(string fileExtension);
        IDialog CreateOpenFileDialog();
        IOpenDialog CreateMultiOpenFileDialog(string extensionFilter);
        IOpenDialog CreateLutFileDialog();
        IDialog CreateOpenFileDialog(bool isTexture);

        /// <summary>
        /// Gets the dialog creator and a dispatcher as arguments, plus whether this is a
        /// reconnection.
        /// </summary>
        bool ShowConnectToDeviceDialog(IDeviceModel deviceModel, IDispatcher dispatcher, IDialogCreator dialogCreator, bool isReconnection);
        void ConnectionLostDialog();
    }
}
