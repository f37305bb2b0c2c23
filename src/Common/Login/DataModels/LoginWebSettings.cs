using System.Collections.Generic;
using Common.Login.Interfaces;
using Common.Web.Interfaces;

namespace Common.Login.DataModels
{
    /// <summary>
    /// The browser settings of the login pages; the browser hands this object to the page, whose callbacks reach the client.
    /// </summary>
    public class LoginWebSettings : IWebBrowserSettings
    {
        private readonly ILoginWebClient _client;

        public LoginWebSettings(ILoginWebClient client)
        {
            _client = client;
        }

        public IList<string> JavaScriptList { get; set; }

        public IList<string> HostsListToOpenInExternalBrowser { get; set; }

        public void GetUserData(string param) => _client.GetUserData(param);

        public void CheckEmail(string param) => _client.CheckEmail(param);

        public void GetWindowSize(string param) => _client.GetWindowSize(param);

        public void OpenUrlInWebBrowser(string url) => _client.OpenUrlInWebBrowser(url);

        public void NavigateBack() => _client.NavigateBack();
    }
}
