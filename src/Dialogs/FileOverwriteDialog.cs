/*
 * Asks the user whether to replace an existing file. The window runs through Dispatcher.Invoke on
 * the application dispatcher, so a caller on another thread blocks until the user answers. The
 * view model's OnDialogResult stores the answer in a captured local and closes the window. The
 * method returns that local after the call.
 */
using System;
using System.Windows;
using Common.Core.Containers;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Localizer.Helpers;
using Luminar.UI.ViewModels.Dialogs;
using Luminar.UI.Views.Dialogs;

namespace Luminar.UI.Dialogs
{
    public class FileOverwriteDialog : IFileOverwriteDialog
    {
        public FileOverwriteEnum ShowDialog(string fileName, bool isApplyAllPossible)
        {
            Uri appIcon = Common.Core.Containers.AppStorages.AppSettings.AppIconUri;
            // If the window closes without OnDialogResult firing, the result stays Cancel.
            FileOverwriteEnum result = FileOverwriteEnum.Cancel;
            Application.Current.Dispatcher.Invoke(() =>
            {
                FileOverwriteViewModel context = new FileOverwriteViewModel(appIcon)
                {
                    Message = string.Format(TranslatorExtension.Translate("\"{0}\" already exists. Do you want to replace it?"), fileName),
                    IsApplyAllVisible = isApplyAllPossible
                };
                FileOverwriteDialogView view = new FileOverwriteDialogView();
                view.DataContext = context;
                // Owned by the main window and topmost, so the dialog stays above the application.
                view.Owner = Application.Current.MainWindow;
                view.Topmost = true;
                // Records the answer before closing, so the value is set by the time ShowDialog
                // returns.
                context.OnDialogResult += (FileOverwriteEnum r) =>
                {
                    result = r;
                    view.Close();
                };
                view.ShowDialog();
            });
            return result;
        }
    }
}
