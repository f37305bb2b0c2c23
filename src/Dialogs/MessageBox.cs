/*
 * Implements the shared message box interface on top of the WPF System.Windows.MessageBox,
 * translating between the common button and result enums and the WPF ones. The overloads without a
 * button set, and the warning and error variants, show only an OK button and return OK without
 * reading the user's answer; only the overload that takes a CustomMessageBoxButton maps the real
 * result back.
 */
using System;
using System.Windows;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Interfaces.Dialogs;

namespace Luminar.UI.Dialogs
{
    public class MessageBox : IMessageBox
    {
        public DialogResult Show(string message)
        {
            System.Windows.MessageBox.Show(message);

            return DialogResult.OK;
        }

        public DialogResult Show(string message, string caption)
        {
            System.Windows.MessageBox.Show(message, caption);

            return DialogResult.OK;
        }

        public DialogResult Show(string message, string caption, CustomMessageBoxButton button)
        {
            MessageBoxButton buttons;

            // Each CustomMessageBoxButton maps to the WPF button set of the same name; any other
            // value throws NotImplementedException before anything is shown.
            switch (button)
            {
                case CustomMessageBoxButton.OK:
                    buttons = MessageBoxButton.OK;
                    break;

                case CustomMessageBoxButton.OKCancel:
                    buttons = MessageBoxButton.OKCancel;
                    break;

                case CustomMessageBoxButton.YesNo:
                    buttons = MessageBoxButton.YesNo;
                    break;

                case CustomMessageBoxButton.YesNoCancel:
                    buttons = MessageBoxButton.YesNoCancel;
                    break;

                default:
                    throw new NotImplementedException();
            }

            var result = System.Windows.MessageBox.Show(message, caption, buttons);

            // Each WPF result is mapped to the DialogResult of the same name, and any unlisted
            // value throws NotImplementedException after the box has already closed.
            switch (result)
            {
                case MessageBoxResult.OK:
                    return DialogResult.OK;

                case MessageBoxResult.Yes:
                    return DialogResult.Yes;

                case MessageBoxResult.No:
                    return DialogResult.No;

                case MessageBoxResult.Cancel:
                    return DialogResult.Cancel;

                case MessageBoxResult.None:
                    return DialogResult.None;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Shows an OK-only box with the warning icon; ShowError below differs only in the icon,
        /// and both return OK unconditionally.
        /// </summary>
        public DialogResult ShowWarning(string text, string caption)
        {
            System.Windows.MessageBox.Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
            return DialogResult.OK;
        }

        public DialogResult ShowError(string text, string caption)
        {
            System.Windows.MessageBox.Show(text, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            return DialogResult.OK;
        }
    }
}
