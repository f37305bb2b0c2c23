/*
 * Contract for account actions: login, finishing a password change, trial, sign-out and licence
 * update. It also covers awaiting or cancelling an external login and closing the app when
 * offline.
 */
using System.Threading.Tasks;

namespace Luminar.Core.Interfaces
{
    public interface IAccountManager
    {
        void Login(string userDataJson);

        void FinishPasswordChange();

        void ContinueTrial();

        void SignOut();

        void UpdateLicense(string userDataJson);

        Task<bool> WaitForExternalLogin();

        void CancelExternalLoginWaiting();

        Task CloseAppIfOfflineAsync(string offlineMessage);
    }
}
