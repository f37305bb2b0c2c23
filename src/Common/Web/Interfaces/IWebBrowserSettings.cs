/*
 * Contract for browser settings: a JavaScript list, and a list of hosts to open in the external
 * browser.
 */
using System.Collections.Generic;

namespace Common.Web.Interfaces
{
    public interface IWebBrowserSettings
    {
        IList<string> JavaScriptList { get; set; }

        IList<string> HostsListToOpenInExternalBrowser { get; set; }
    }
}
