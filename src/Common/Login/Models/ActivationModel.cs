using Luminar.Core.Interfaces;

namespace Common.Login.Models
{
    /// <summary>
    /// Hands the activation page's answers to the account manager, which alone decides on the licence.
    /// </summary>
    public class ActivationModel
    {
        private readonly IAccountManager _accountManager;

        public ActivationModel(IAccountManager accountManager)
        {
            _accountManager = accountManager;
        }

        public void ContinueTrial()
        {
            _accountManager.ContinueTrial();
        }

        public void SignOut()
        {
            _accountManager.SignOut();
        }

        public void UpdateLicense(string userDataJson)
        {
            _accountManager.UpdateLicense(userDataJson);
        }
    }
}
