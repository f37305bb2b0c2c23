/*
 * Abstracts a message box window: Owner and startup location position it, ShowDialog and Show
 * display a MessageBoxInfo, and MessageBoxClosed reports the WPF result.
 */
using Common.Infrastructure.DataModels.Dialogs;
using System;
using System.Windows;

namespace Luminar.UI.Interfaces
{
    internal interface ICustomMessageBoxView
    {
        Window Owner { get; set; }
        WindowStartupLocation WindowStartupLocation { get; set; }

        event EventHandler<MessageBoxResult> MessageBoxClosed;

        void ShowDialog(MessageBoxInfo info);
        void Show(MessageBoxInfo info);
    }
}
