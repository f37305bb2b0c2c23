/*
 * Runs the web sign-in page for the account: each visit builds a new embedded browser aimed at the
 * login URL, checks connectivity in the background and waits for a login finished outside the app.
 * When that external wait reports success, the main window is brought to the front. The page calls
 * GetUserData and CheckEmail, which forward to the login model. Leaving the page cancels
 * troubleshooting, runs the browser helper's cookie cleanup, disposes the browser and stops the
 * external-login wait, so the next visit starts from a new browser.
 */
using System;
using System.Threading.Tasks;
using Common.Core.Interfaces;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Login.DataModels;
using Common.Login.Interfaces;
using Common.Login.Models;
using Common.WebBrowser.Helpers;
using Common.Web.Helpers;
using Luminar.Core.Interfaces;
using Unity;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Common.Extensions;

namespace Luminar.UI.ViewModels.Account
{
	public class AccountLoginViewModel : EvderiaBaseWebViewModel, INavigateAware, ILoginWebClient, IEvderiaWebClient
	{
		private readonly EvderiaAPIHelper _evderiaAPIHelper;

		private readonly AccountLoginModel _model;

		private readonly string _offlineLoginMessage = Common.Localizer.Helpers.TranslatorExtension.Translate("To login into Evderia Account, please connect your device to the Internet.");

		private readonly ICefHelper _cefHelper;

		protected override string OfflineErrorMessage => _offlineLoginMessage;

		[InjectionConstructor]
		public AccountLoginViewModel(IAccountManager accountManager, EvderiaAPIHelper evderiaAPIHelper, IDialogCreator dialogCreator, ICefHelper cefHelper) : base(accountManager, dialogCreator)
		{
			// The result is discarded; this line only guards against a null manager before it
			// reaches the base class and the model.
			accountManager.OrThrowIfNull("accountManager");
			_evderiaAPIHelper = evderiaAPIHelper.OrThrowIfNull("evderiaAPIHelper");
			_cefHelper = cefHelper;
			WebBrowserSettings = new LoginWebSettings(this);
			_model = new AccountLoginModel(accountManager);
			InitDefaultWebBrowserSettings();
		}

		public void GetUserData(string param)
		{
			_model.Login(param);
		}

		/// <summary>
		/// The page's argument is ignored; only the fact of the call matters.
		/// </summary>
		public void CheckEmail(string param)
		{
			_model.FinishPasswordChange();
		}

		public void OnNavigateTo(IImageDocument document)
		{
			RecreateTroubleshootCancellationToken();
			InitWebViewModel();
			CheckNetworkConnectionAsync().DontAwaitLogError();
			// Not awaited, so navigation returns at once; the task's only visible effect is
			// activating the window.
			WaitForExternalLogin().DontAwait();
		}

		private async Task WaitForExternalLogin()
		{
			if (await AccountManager.WaitForExternalLogin())
			{
				// The null-conditional calls make this do nothing when there is no application or
				// main window.
				System.Windows.Application.Current?.MainWindow?.Activate();
			}
		}

		public void OnNavigateFrom()
		{
			CancelTroubleshootCancellationToken();
			_cefHelper.DeleteAllExceptEvderiaCookies();
			WebViewModel.DisposeBrowser();
			AccountManager.CancelExternalLoginWaiting();
		}

		private void InitWebViewModel()
		{
			IsTopBarVisible = true;
			// A new browser is built on every visit because OnNavigateFrom disposes the previous
			// one.
			WebViewModel = new Common.WebBrowser.ViewModels.WebViewModel(WebBrowserSettings);
			WebViewModel.CanGoBackUpdated += OnCanGoBackUpdated;
			NavigateToInitialUrl();
		}

		public override string GetInitialWebUrl()
		{
			return _evderiaAPIHelper.GetAccountLoginUrl();
		}
	}
}
