/*
 * Passes the login page's user data, and the end of a password change, straight to the account
 * manager; the model keeps no state beyond that reference.
 */
using Luminar.Core.Interfaces;

namespace Common.Login.Models
{
    public class AccountLoginModel
    {
        private readonly IAccountManager _accountManager;

        public AccountLoginModel(IAccountManager accountManager)
        {
            _accountManager = accountManager;
        }

        public void Login(string userDataJson)
        {
            _accountManager.Login(userDataJson);
        }

        public void FinishPasswordChange()
        {
            _accountManager.FinishPasswordChange();
        }
    }
}
