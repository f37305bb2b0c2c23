/*
 * Turns the three button commands of a file-overwrite prompt into one FileOverwriteEnum value,
 * raised through OnDialogResult, and adds ApplyToAll when the apply-all option is checked.
 */
using System;
using Common.Infrastructure.Enums.Dialogs;
using Common.MVVM;
using Prism.Commands;

namespace Luminar.UI.ViewModels.Dialogs
{
    public class FileOverwriteViewModel : ObservableItem
    {
        private DelegateCommand _overwriteCommand;
        private DelegateCommand _skipCommand;
        private DelegateCommand _keepBothCommand;

        /// <summary>
        /// This auto-property and those for Message and IsApplyAll raise no change notification of
        /// their own.
        /// </summary>
        public bool IsApplyAllVisible { get; set; } = true;
        
        public FileOverwriteViewModel(Uri appIcon)
        {
            AppIcon = appIcon;
        }

        public string Message { get; set; }

        public bool IsApplyAll { get; set; }

        public Uri AppIcon { get; }

        public event Action<FileOverwriteEnum> OnDialogResult;

        public DelegateCommand OverwriteCommand =>
            _overwriteCommand ?? (_overwriteCommand = new DelegateCommand(() =>
            {
                RaiseOnDialogResult(FileOverwriteEnum.Overwrite);
            }));

        public DelegateCommand SkipCommand =>
            _skipCommand ?? (_skipCommand = new DelegateCommand(() =>
            {
                RaiseOnDialogResult(FileOverwriteEnum.Skip);
            }));

        public DelegateCommand KeepBothCommand =>
            _keepBothCommand ?? (_keepBothCommand = new DelegateCommand(() =>
            {
                RaiseOnDialogResult(FileOverwriteEnum.KeepBoth);
            }));

        private void RaiseOnDialogResult(FileOverwriteEnum result)
        {
            // The bitwise OR treats the enum as flags. Example: Skip with IsApplyAll checked
            // yields Skip | ApplyToAll, so the handler must test for the flag rather than compare
            // for equality.
            result = IsApplyAll ? result | FileOverwriteEnum.ApplyToAll : result;
            // With no subscriber the choice is discarded.
            OnDialogResult?.Invoke(result);
        }
    }
}
