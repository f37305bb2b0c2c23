/*
 * Shows the change-password notice in an embedded browser and, unlike the other account pages,
 * manages its own browser and settings instead of using the shared base view model. When the view
 * is entered and the network is reachable, the browser goes to a URL built from the current user
 * token; without a network the password change is finished at once through the model. Script
 * callbacks from the page resize the browser, open links in the system browser, go back, or finish
 * the password change. The browser is created once in the constructor, and leaving the view does
 * nothing.
 */
using System.Collections.Generic;
using Common.Core.Interfaces;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Logics;
using Common.Login.DataModels;
using Common.Login.Interfaces;
using Common.Login.Models;
using Common.MVVM;
using Common.WebBrowser.ViewModels;
using Common.Web.DataModels.EvderiaAccount;
using Common.Web.Helpers;
using Unity;
using Common.Web.Interfaces;
using Luminar.Core.Interfaces;
using Common.Web.Licensing;

namespace Luminar.UI.ViewModels.Account
{
    public class ChangePasswordNotificationViewModel : ObservableItem, INavigateAware, ILoginWebClient, IEvderiaWebClient
	{
		private readonly ISpecialWebHelper _specialWebHelper;

		private WebViewModel _webViewModel;

		private IWebBrowserSettings _webBrowserSettings;

		private readonly ChangePasswordNotificationModel _model;

		private readonly EvderiaAPIHelper _evderiaAPIHelper;

		public WebViewModel WebViewModel
		{
			get
			{
				return _webViewModel;
			}
			private set
			{
				SetProperty(ref _webViewModel, value);
			}
		}

		[InjectionConstructor]
		public ChangePasswordNotificationViewModel(IAccountManager accountManager, EvderiaAPIHelper evderiaAPIHelper, ISpecialWebHelper specialWebHelper)
		{
			_specialWebHelper = specialWebHelper;
			// The return value is discarded; this is only a null guard, since the manager is
			// otherwise used just to build the model.
			accountManager.OrThrowIfNull("accountManager");
			_evderiaAPIHelper = evderiaAPIHelper.OrThrowIfNull("evderiaAPIHelper");
			_model = new ChangePasswordNotificationModel(accountManager);
			_webBrowserSettings = new LoginWebSettings(this);
			InitDefaultWebBrowserSettings();
			// The settings must already hold their lists from InitDefaultWebBrowserSettings before
			// the browser is built from them.
			WebViewModel = new WebViewModel(_webBrowserSettings);
		}

		/// <summary>
		/// Left empty: this page uses no user data, but the callback must exist for the web client
		/// interface.
		/// </summary>
		public void GetUserData(string param)
		{
		}

		public void CheckEmail(string param)
		{
			_model.FinishPasswordChange();
		}

		public void GetWindowSize(string param)
		{
			// The page sends its size as a string, which the static helper turns into a width and
			// height for the browser.
			CallbackSizeDataModel sizeDataModel = EvderiaAPIHelper.GetSizeDataModel(param);
			WebViewModel.SetBrowserSize(sizeDataModel.Width, sizeDataModel.Height);
		}

		public void OpenUrlInWebBrowser(string url)
		{
			UrlManager.OpenUrl(url);
		}

		public void NavigateBack()
		{
			WebViewModel.NavigateBack();
		}

		public void OnNavigateFrom()
		{
		}

		/// <summary>
		/// Offline, the page can't load, so the flow ends through FinishPasswordChange rather than
		/// leaving an empty browser.
		/// </summary>
		public void OnNavigateTo(IImageDocument document)
		{
			if (_specialWebHelper.IsNetworkAvailable())
			{
				string webUrl = GetWebUrl();
				// When the browser is already on this URL, the page is reloaded instead of
				// reassigned, so a repeat visit still refreshes its content.
				if (WebViewModel.BrowserUri == webUrl)
				{
					WebViewModel.ReloadPage();
					return;
				}
				WebViewModel.BrowserUri = webUrl;
			}
			else
			{
				_model.FinishPasswordChange();
			}
		}

		/// <summary>
		/// Empty lists mean no injected scripts and no hosts routed to the external browser.
		/// </summary>
		private void InitDefaultWebBrowserSettings()
		{
			_webBrowserSettings.JavaScriptList = new List<string>();
			_webBrowserSettings.HostsListToOpenInExternalBrowser = new List<string>();
		}

		private string GetWebUrl()
		{
			string userToken = LicenseChecker.Instance.GetUserToken();
			return _evderiaAPIHelper.GetChangePasswordUrl(userToken);
		}
	}
}
