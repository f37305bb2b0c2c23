/*
 * Adds trial, sign-out and licence-update callbacks to the base web-client callbacks.
 */
namespace Common.Login.Interfaces
{
    public interface IActivationWebClient : IEvderiaWebClient
    {
        void ContinueTrial();

        void SignOut();

        void UpdateLicense(string userDataJson);
    }
}
