// Stand-in for the Evderia account web service's helper: the account pages' addresses are built from one setting,
// AccountWebUri, which points at this machine; the size message of a page is read as the service sends it (JSON).
// The NPS survey's question comes from ShowNps (asked by no server) and the votes sent are kept in Votes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.Json;
using System.Threading.Tasks;
using Common.Web.DataModels.EvderiaAccount;

namespace Common.Web.Helpers
{
    public class EvderiaAPIHelper
    {
        private static readonly JsonSerializerOptions _sizeJsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        /// <summary>
        /// The address of the account web pages; set by the program at start-up.
        /// </summary>
        public static Uri AccountWebUri { get; set; } = new Uri("http://localhost:5000/");

        public static CallbackSizeDataModel GetSizeDataModel(string param) => JsonSerializer.Deserialize<CallbackSizeDataModel>(param, _sizeJsonOptions);

        public string GetAccountLoginUrl() => GetUrl("login");

        public string GetActivationViewUrl(string userToken) => GetUrl("activation?token=" + Uri.EscapeDataString(userToken ?? string.Empty));

        public string GetChangePasswordUrl(string userToken) => GetUrl("change-password?token=" + Uri.EscapeDataString(userToken ?? string.Empty));

        /// <summary>
        /// Whether the NPS survey asks the user for a rating; false unless the program sets it.
        /// </summary>
        public bool ShowNps { get; set; }

        public List<int> Votes { get; } = new List<int>();

        public Task<bool> GetShowNps() => Task.FromResult(ShowNps);

        public Task SendVote(int rating)
        {
            Votes.Add(rating);
            Trace.TraceInformation($"NPS vote: {rating}");
            return Task.CompletedTask;
        }

        private static string GetUrl(string page) => new Uri(AccountWebUri, page).AbsoluteUri;
    }
}
