using System.Collections.Generic;
using Common.Login.Interfaces;
using Common.Web.Interfaces;

namespace Common.Login.DataModels
{
    /// <summary>
    /// The browser settings of the activation page; the browser hands this object to the page, whose callbacks reach the client.
    /// </summary>
    public class ActivationWebSettings : IWebBrowserSettings
    {
        private readonly IActivationWebClient _client;

        public ActivationWebSettings(IActivationWebClient client)
        {
            _client = client;
        }

        public IList<string> JavaScriptList { get; set; }

        public IList<string> HostsListToOpenInExternalBrowser { get; set; }

        public void ContinueTrial() => _client.ContinueTrial();

        public void SignOut() => _client.SignOut();

        public void UpdateLicense(string userDataJson) => _client.UpdateLicense(userDataJson);

        public void GetWindowSize(string param) => _client.GetWindowSize(param);

        public void OpenUrlInWebBrowser(string url) => _client.OpenUrlInWebBrowser(url);

        public void NavigateBack() => _client.NavigateBack();
    }
}
