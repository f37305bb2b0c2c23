// Stand-in for the Evderia account web service's helper: the account pages' addresses are built from one setting,
// AccountWebUri, which points at this machine; the size message of a page is read as the service sends it (JSON).
using System;
using System.Text.Json;
using Common.Web.DataModels.EvderiaAccount;

namespace Common.Web.Helpers
{
    public class EvderiaAPIHelper
    {
        private static readonly JsonSerializerOptions SizeJsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        /// <summary>
        /// The address of the account web pages; set by the program at start-up.
        /// </summary>
        public static Uri AccountWebUri { get; set; } = new Uri("http://localhost:5000/");

        public static CallbackSizeDataModel GetSizeDataModel(string param) => JsonSerializer.Deserialize<CallbackSizeDataModel>(param, SizeJsonOptions);

        public string GetAccountLoginUrl() => GetUrl("login");

        public string GetActivationViewUrl(string userToken) => GetUrl("activation?token=" + Uri.EscapeDataString(userToken ?? string.Empty));

        public string GetChangePasswordUrl(string userToken) => GetUrl("change-password?token=" + Uri.EscapeDataString(userToken ?? string.Empty));

        private static string GetUrl(string page) => new Uri(AccountWebUri, page).AbsoluteUri;
    }
}
