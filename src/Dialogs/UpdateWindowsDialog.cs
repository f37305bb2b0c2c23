/*
 * Checks whether the running Windows version passes ApplicationHelper's test and, if it does not,
 * shows a custom message box with translated text and an OK button relabeled with a translated
 * "Update Now". A callback that opens an update instructions page is passed along in the
 * MessageBoxInfo.
 */
using Common.Infrastructure.DataModels.Dialogs;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Logics;
using System.Windows;
using Common.Infrastructure.Enums;
using Common.Settings;

namespace Luminar.UI.Dialogs
{
    public class UpdateWindowsDialog : IUpdateWindowsDialog
    {
        #region [  M E T H O D S  ]


        public bool TryShowDialog()
        {
            // Returns true only when the version check failed and the box was shown; on a valid
            // version it shows nothing and returns false.
            if (!ApplicationHelper.IsValidWindowsVersion())
            {
                //Show Message Box
                CustomMessageBox messageBox = new CustomMessageBox();
                // The caption is left empty and only the message text is translated.
                MessageBoxInfo info = new MessageBoxInfo(
                    Common.Localizer.Helpers.TranslatorExtension.Translate("Update to Windows 10 to use <AppName>."),
                    string.Empty,
                    CustomMessageBoxButton.OK,
                    ShowHowToUpdateWindows,
                    null,
                    int.MaxValue
                )
                {
                    OkButtonText = Common.Localizer.Helpers.TranslatorExtension.Translate("Update Now"),
                };

                messageBox.ShowDialog(info);

                return true;
            }

            return false;
        }


        /// <summary>
        /// Open a link to Microsoft's 
        /// update instructions.
        /// </summary>
        private void ShowHowToUpdateWindows()
        {
            // The address is fixed in code, so no version or locale is chosen at run time.
            UrlManager.OpenUrl("https://support.microsoft.com/en-us/windows/get-the-windows-10-may-2021-update-7d20e88c-0568-483a-37bc-c3885390d212");
        }


        #endregion
    }
}
