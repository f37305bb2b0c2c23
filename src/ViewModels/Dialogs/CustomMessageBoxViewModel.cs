/*
 * Drives a reusable message box. The constructor hides every button and sets translated default
 * labels. Show then fills the caption, text, width, optional OK and cancel callbacks, the visible
 * buttons and any custom labels from a MessageBoxInfo. Each button command ends by raising
 * CloseRequest with a MessageBoxResult and never closes a window itself, so whoever shows the box
 * must subscribe to CloseRequest to dismiss the view and read the choice. Only the OK and Cancel
 * buttons run callbacks; Yes, No and the window-close command only report a result.
 */
using System;
using System.Windows;
using Common.Infrastructure.DataModels.Dialogs;
using Common.Infrastructure.Enums.Dialogs;
using Common.Localizer.Helpers;
using Common.MVVM;
using Prism.Commands;

namespace Luminar.UI.ViewModels.Dialogs
{
    public class CustomMessageBoxViewModel : ObservableItem
    {
        private bool _isOkButtonVisible;
        private bool _isYesButtonVisible;
        private bool _isNoButtonVisible;
        private bool _isCancelButtonVisible;

        private string _caption;
        private string _content;
        private string _okButtonText;
        private string _yesButtonText;
        private string _noButtonText;
        private string _cancelButtonText;

        private DelegateCommand _okButtonCommand;
        private DelegateCommand _yesButtonCommand;
        private DelegateCommand _noButtonCommand;
        private DelegateCommand _cancelButtonCommand;
        private DelegateCommand _closeWindowCommand;

        /// <summary>
        /// Callbacks taken from the last Show call. Either may be null, and each one runs before
        /// its close request is raised.
        /// </summary>
        private Action _okCommand;
        private Action _cancelCommand;

        /// <summary>
        /// Unbounded until Show copies info.MaxWidth into it.
        /// </summary>
        private int _maxWidth = int.MaxValue;

        /// <summary>
        /// Every button command raises this with its result; the subscriber decides what closing
        /// means.
        /// </summary>
        public event EventHandler<MessageBoxResult> CloseRequest;

        public bool IsOkButtonVisible
        {
            get => _isOkButtonVisible;
            set => SetProperty(ref _isOkButtonVisible, value);
        }
        public bool IsYesButtonVisible
        {
            get => _isYesButtonVisible;
            set => SetProperty(ref _isYesButtonVisible, value);
        }
        public bool IsNoButtonVisible
        {
            get => _isNoButtonVisible;
            set => SetProperty(ref _isNoButtonVisible, value);
        }
        public bool IsCancelButtonVisible
        {
            get => _isCancelButtonVisible;
            set => SetProperty(ref _isCancelButtonVisible, value);
        }

        public string Caption
        {
            get => _caption;
            set => SetProperty(ref _caption, value);
        }
        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        public string OkButtonText
        {
            get => _okButtonText;
            set => SetProperty(ref _okButtonText, value);
        }
        public string YesButtonText
        {
            get => _yesButtonText;
            set => SetProperty(ref _yesButtonText, value);
        }
        public string NoButtonText
        {
            get => _noButtonText;
            set => SetProperty(ref _noButtonText, value);
        }
        public string CancelButtonText
        {
            get => _cancelButtonText;
            set => SetProperty(ref _cancelButtonText, value);
        }

        public int MaxWidth
        {
            get => _maxWidth;
            set => SetProperty(ref _maxWidth, value);
        }


        public DelegateCommand OkButtonCommand =>
            _okButtonCommand ?? (_okButtonCommand = new DelegateCommand(OkButtonCommandExecute));
        public DelegateCommand YesButtonCommand =>
            _yesButtonCommand ?? (_yesButtonCommand = new DelegateCommand(YesButtonCommandExecute));
        public DelegateCommand NoButtonCommand =>
            _noButtonCommand ?? (_noButtonCommand = new DelegateCommand(NoButtonCommandExecute));
        public DelegateCommand CancelButtonCommand =>
            _cancelButtonCommand ?? (_cancelButtonCommand = new DelegateCommand(CancelButtonCommandExecute));
        public DelegateCommand CloseWindowCommand =>
            _closeWindowCommand ?? (_closeWindowCommand = new DelegateCommand(CloseWindowCommandExecute));


        /// <summary>
        /// ResetDialog is called only here, so the hidden buttons and default labels are set once
        /// per instance.
        /// </summary>
        public CustomMessageBoxViewModel()
        {
            ResetDialog();
        }


        /// <summary>
        /// SetButtonVisibility only sets flags to true, so the hidden state comes from the
        /// constructor's ResetDialog. Calling Show again on the same instance keeps any buttons an
        /// earlier call made visible.
        /// </summary>
        public void Show(MessageBoxInfo info)
        {
            MaxWidth = info.MaxWidth;

            Caption = info.Caption;
            Content = info.Text;
            _okCommand = info.OkCommand;
            _cancelCommand = info.CancelCommand;

            SetButtonVisibility(info.Buttons);
            SetButtonText(info.OkButtonText, info.YesButtonText, info.NoButtonText, info.CancelButtonText);
        }

        /// <summary>
        /// Maps the enum to visible buttons, e.g. YesNoCancel shows Yes, No and Cancel. A value not
        /// listed in the switch leaves every flag as it was.
        /// </summary>
        private void SetButtonVisibility(CustomMessageBoxButton messageButtons)
        {
            switch (messageButtons)
            {
                case CustomMessageBoxButton.OK:
                    IsOkButtonVisible = true;
                    break;

                case CustomMessageBoxButton.OkCancel:
                    IsOkButtonVisible = true;
                    IsCancelButtonVisible = true;
                    break;

                case CustomMessageBoxButton.YesNo:
                    IsYesButtonVisible = true;
                    IsNoButtonVisible = true;
                    break;

                case CustomMessageBoxButton.YesNoCancel:
                    IsYesButtonVisible = true;
                    IsNoButtonVisible = true;
                    IsCancelButtonVisible = true;
                    break;
            }
        }

        /// <summary>
        /// A null or empty argument keeps the current label, which after construction is the
        /// translated default. For example, passing "Delete" for OK and null for Cancel gives
        /// Delete and the translated Cancel.
        /// </summary>
        private void SetButtonText(string okButtonText = null, string yesButtonText = null, string noButtonText = null,
                                   string cancelButtonText = null)
        {
            OkButtonText = string.IsNullOrEmpty(okButtonText) ? OkButtonText : okButtonText;
            YesButtonText = string.IsNullOrEmpty(yesButtonText) ? YesButtonText : yesButtonText;
            NoButtonText = string.IsNullOrEmpty(noButtonText) ? NoButtonText : noButtonText;
            CancelButtonText = string.IsNullOrEmpty(cancelButtonText) ? CancelButtonText : cancelButtonText;
        }

        private void ResetDialog()
        {
            IsCancelButtonVisible = false;
            IsNoButtonVisible = false;
            IsYesButtonVisible = false;
            IsOkButtonVisible = false;

            OkButtonText = TranslatorExtension.Translate("OK");
            YesButtonText = TranslatorExtension.Translate("Yes");
            NoButtonText = TranslatorExtension.Translate("No");
            CancelButtonText = TranslatorExtension.Translate("Cancel");
        }

        /// <summary>
        /// The callback runs before CloseRequest is raised. If it throws, the exception propagates
        /// and no close request is raised.
        /// </summary>
        private void OkButtonCommandExecute()
        {
            _okCommand?.Invoke();

            RaiseCloseRequest(MessageBoxResult.OK);
        }

        private void YesButtonCommandExecute()
        {
            RaiseCloseRequest(MessageBoxResult.Yes);
        }

        private void NoButtonCommandExecute()
        {
            RaiseCloseRequest(MessageBoxResult.No);
        }

        private void CancelButtonCommandExecute()
        {
            _cancelCommand?.Invoke();

            RaiseCloseRequest(MessageBoxResult.Cancel);
        }

        /// <summary>
        /// Closing the window reports Cancel but, unlike the Cancel button, does not run the cancel
        /// callback.
        /// </summary>
        private void CloseWindowCommandExecute()
        {
            RaiseCloseRequest(MessageBoxResult.Cancel);
        }

        private void RaiseCloseRequest(MessageBoxResult dialogResult)
        {
            // With no subscriber the result is simply dropped.
            CloseRequest?.Invoke(this, dialogResult);
        }
    }
}
