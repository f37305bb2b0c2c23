/*
 * Forwards the finishing of a password change to the account manager; the model holds nothing but
 * that reference.
 */
using Luminar.Core.Interfaces;

namespace Common.Login.Models
{
    public class ChangePasswordNotificationModel
    {
        private readonly IAccountManager _accountManager;

        public ChangePasswordNotificationModel(IAccountManager accountManager)
        {
            _accountManager = accountManager;
        }

        public void FinishPasswordChange()
        {
            _accountManager.FinishPasswordChange();
        }
    }
}
