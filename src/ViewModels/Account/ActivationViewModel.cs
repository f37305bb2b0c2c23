/*
 * Shows the activation/trial web page in an embedded browser and forwards the page's callbacks
 * (continue trial, sign out, update license) to the activation model. Unlike the login page, the
 * browser is built once in the constructor and kept; each visit only shows the top bar, navigates
 * to the initial URL and starts a background connectivity check. Leaving the page only cancels the
 * troubleshooting token, so the browser stays alive between visits.
 */
using Common.Core.Interfaces;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Login.DataModels;
using Common.Login.Interfaces;
using Common.Login.Models;
using Common.Web.Helpers;
using Common.Web.Licensing;
using Luminar.Core.Interfaces;
using Unity;
using Common.Infrastructure.Common.Extensions;

namespace Luminar.UI.ViewModels.Account
{
	public class ActivationViewModel : EvderiaBaseWebViewModel, INavigateAware, IActivationWebClient, IEvderiaWebClient
	{
		private readonly EvderiaAPIHelper _evderiaAPIHelper;

		private ActivationModel _model;

		private readonly string _offlineTrialMessage = Common.Localizer.Helpers.TranslatorExtension.Translate("To use the trial version of Luminar, please connect your device to the Internet.");

		protected override string OfflineErrorMessage => _offlineTrialMessage;

		[InjectionConstructor]
		public ActivationViewModel(IAccountManager accountManager, EvderiaAPIHelper evderiaAPIHelper, IDialogCreator dialogCreator) : base(accountManager, dialogCreator)
		{
			_evderiaAPIHelper = evderiaAPIHelper.OrThrowIfNull("evderiaAPIHelper");
			WebBrowserSettings = new ActivationWebSettings(this);
			_model = new ActivationModel(accountManager);
			InitDefaultWebBrowserSettings();
			// Built here and never replaced, so every later visit reuses this browser instance.
			WebViewModel = new Common.WebBrowser.ViewModels.WebViewModel(WebBrowserSettings);
            WebViewModel.CanGoBackUpdated += OnCanGoBackUpdated;
		}

		public void OnNavigateTo(IImageDocument document)
		{
			RecreateTroubleshootCancellationToken();
			IsTopBarVisible = true;
			NavigateToInitialUrl();
			CheckNetworkConnectionAsync().DontAwaitLogError();
		}

		public void OnNavigateFrom()
		{
			// The browser is neither disposed nor reset, so the next OnNavigateTo works on the
			// same instance.
			CancelTroubleshootCancellationToken();
		}

		public void ContinueTrial()
		{
			_model.ContinueTrial();
		}

		public void SignOut()
		{
			_model.SignOut();
		}

		public void UpdateLicense(string userDataJson)
		{
			// The JSON text from the page is passed on as is; parsing happens in the model.
			_model.UpdateLicense(userDataJson);
		}

		public override string GetInitialWebUrl()
		{
			// The token is read on each call, so a token that changed since the last visit ends up
			// in the URL.
			string userToken = LicenseChecker.Instance.GetUserToken();
			return _evderiaAPIHelper.GetActivationViewUrl(userToken);
		}
	}
}
