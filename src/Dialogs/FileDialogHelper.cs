/*
 * Builds preconfigured WinForms open and save dialogs. Every open dialog here adds extensions,
 * requires the file to exist, and starts with an empty directory and file name. They differ only
 * in filter source and Multiselect. The save dialog takes its filter, file name and directory from
 * the caller. FileDialogHelper also joins extensions into a filter entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Common.Files.Helpers;

namespace Luminar.UI.Dialogs
{
    public static class FileDialogHelper
    {
        /// <summary>
        /// Uses the caller's filter string unchanged and allows one file.
        /// </summary>
        public static OpenFileDialog CreateLoadDialog(string extensionFilter)
        {
            var fileDialog = new OpenFileDialog
            {
                AddExtension = true,
                Filter = extensionFilter,
                InitialDirectory = string.Empty,
                FileName = string.Empty,
                CheckFileExists = true,
                Multiselect = false
            };

            return fileDialog;
        }

        /// <summary>
        /// The filter comes from ImageFileTypes. isTexture selects the texture variant.
        /// </summary>
        public static OpenFileDialog CreateOpenFileDialog(bool isTexture = false)
        {
            var fileDialog = new OpenFileDialog
            {
                AddExtension = true,
                Filter = ImageFileTypes.GetExtensionFilterForOpenFileDialog(isTexture),
                InitialDirectory = string.Empty,
                FileName = string.Empty,
                CheckFileExists = true,
                Multiselect = false
            };

            return fileDialog;
        }

        /// <summary>
        /// Asks ImageFileTypes for the non-texture filter with the document extensions added. The
        /// second argument is true.
        /// </summary>
        public static OpenFileDialog CreateOpenFileDialogWithAdditionalExtensions(params string[] documentExtensions)
        {
            var fileDialog = new OpenFileDialog
            {
                AddExtension = true,
                Filter = ImageFileTypes.GetExtensionFilterForOpenFileDialog(false, true, documentExtensions),
                InitialDirectory = string.Empty,
                FileName = string.Empty,
                CheckFileExists = true,
                Multiselect = false
            };

            return fileDialog;
        }

        /// <summary>
        /// The only multi-select dialog here with a fixed filter. It accepts colour lookup files.
        /// </summary>
        public static OpenFileDialog CreateLutFileDialog()
        {
            var fileDialog = new OpenFileDialog
            {
                AddExtension = true,
                Filter = "All |*.cube;*.look;*.3dl;*.csp|cube |*.cube|look|*.look|3dl|*.3dl|csp|*.csp",
                InitialDirectory = string.Empty,
                FileName = string.Empty,
                CheckFileExists = true,
                Multiselect = true
            };

            return fileDialog;
        }

        /// <summary>
        /// Treats the pack extension like any single extension filter.
        /// </summary>
        public static OpenFileDialog CreateGroupPresetOpenFileDialog(string packExtension)
        {
            return CreateOpenFileDialog(packExtension);
        }

        public static OpenFileDialog CreateOpenFileDialog(string fileExtension)
        {
            var fileDialog = new OpenFileDialog
            {
                AddExtension = true,
                Filter = ImageFileTypes.GetExtensionFilterForOpenFileDialog(fileExtension),
                InitialDirectory = string.Empty,
                FileName = string.Empty,
                CheckFileExists = true,
                Multiselect = false
            };

            return fileDialog;
        }

        /// <summary>
        /// Same filter as the single-extension open dialog, but with multi-select.
        /// </summary>
        public static OpenFileDialog CreateMultiFileDialog(string fileExtension)
        {
            var fileDialog = new OpenFileDialog
            {
                AddExtension = true,
                Filter = ImageFileTypes.GetExtensionFilterForOpenFileDialog(fileExtension),
                InitialDirectory = string.Empty,
                FileName = string.Empty,
                CheckFileExists = true,
                Multiselect = true
            };

            return fileDialog;
        }

        /// <summary>
        /// Caller-supplied filter as in CreateLoadDialog, but with multi-select.
        /// </summary>
        public static OpenFileDialog CreateMultiOpenFileDialog(string extensionFilter)
        {
            var fileDialog = new OpenFileDialog
            {
                AddExtension = true,
                Filter = extensionFilter,
                InitialDirectory = string.Empty,
                FileName = string.Empty,
                CheckFileExists = true,
                Multiselect = true
            };

            return fileDialog;
        }

        /// <summary>
        /// Extensions are expected to include the dot. For example, "Images" with ".jpg" and ".png"
        /// gives "Images|*.jpg;*.png". An empty list gives "Images|*".
        /// </summary>
        public static string GetMultiExtensionsFilter(string filterName, IEnumerable<string> extensions)
        {
            return $"{filterName}|*{string.Join(";*", extensions)}";
        }

        /// <summary>
        /// Empty strings are the defaults. The save dialog sets only these three properties.
        /// </summary>
        public static SaveFileDialog CreateSaveFileDialog(string filter, string initialFileName = "", string initialDirectory = "")
        {
            var fileDialog = new SaveFileDialog
            {
                Filter = filter,
                InitialDirectory = initialDirectory,
                FileName = initialFileName,
            };

            return fileDialog;
        }
    }
}
