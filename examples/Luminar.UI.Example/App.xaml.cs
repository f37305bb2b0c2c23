/*
 * Demo start-up: opens an empty 800 by 600 window, then asks two questions through a
 * DialogCreator. The first uses the yes/no/cancel message box and the second the file-overwrite
 * dialog. It prints both answers to the console and shuts the application down.
 */
using System;
using System.Windows;
using Common.Infrastructure.DataModels.Dialogs;
using Common.Infrastructure.Enums.Dialogs;
using Luminar.UI.Dialogs;

namespace Luminar.UI.Example
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            new Window { Title = "Luminar", Width = 800, Height = 600 }.Show();

            var dialogCreator = new DialogCreator();

            DialogResult answer = dialogCreator.CustomMessageBox.ShowDialog(new MessageBoxInfo(
                "Do you want to keep the edits made to this photo?", "Luminar", CustomMessageBoxButton.YesNoCancel));
            Console.WriteLine($"Keep the edits: {answer}");

            FileOverwriteEnum overwrite = dialogCreator.FileOverwriteDialog.ShowDialog("photo.jpg", true);
            Console.WriteLine($"photo.jpg already exists: {overwrite}");

            // Ends the application once both answers are printed, since OnStartup only runs this
            // demo.
            Shutdown();
        }
    }
}
