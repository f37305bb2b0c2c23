/*
 * Carries all a custom message box shows: text, caption, buttons, optional OK and cancel actions,
 * a maximum width and optional button labels.
 */
using System;
using Common.Infrastructure.Enums.Dialogs;

namespace Common.Infrastructure.DataModels.Dialogs
{
    public class MessageBoxInfo
    {
        /// <summary>
        /// Only text, caption and buttons are required; both actions default to null and MaxWidth
        /// to int.MaxValue.
        /// </summary>
        public MessageBoxInfo(string text, string caption, CustomMessageBoxButton buttons,
            Action okCommand = null, Action cancelCommand = null, int maxWidth = int.MaxValue)
        {
            Text = text;
            Caption = caption;
            Buttons = buttons;
            OkCommand = okCommand;
            CancelCommand = cancelCommand;
            MaxWidth = maxWidth;
        }

        public string Text { get; }
        public string Caption { get; }
        public CustomMessageBoxButton Buttons { get; }
        public Action OkCommand { get; }
        public Action CancelCommand { get; }
        public int MaxWidth { get; }

        /// <summary>
        /// The labels stay settable after construction, unlike every other value.
        /// </summary>
        public string OkButtonText { get; set; }
        public string YesButtonText { get; set; }
        public string NoButtonText { get; set; }
        public string CancelButtonText { get; set; }
    }
}
