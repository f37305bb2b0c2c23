/*
 * xUnit tests for the account web pages' view models. Each view model is wired to a recording
 * IAccountManager whose Calls list captures which account actions the pages trigger, and in what
 * order. The tests feed JSON strings the way the pages would, either through the view model or
 * through the page settings object it hands its embedded browser. They then compare the recorded
 * calls and the browser's address, size and history. The dialog creator is a DispatchProxy that
 * answers null to every call, and the network helper reports whatever IsOnline is set to.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Login.DataModels;
using Common.Web.Helpers;
using Common.Web.Interfaces;
using Luminar.Core.Interfaces;
using Luminar.UI.ViewModels.Account;
using Xunit;

namespace Luminar.UI.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts with an
        /// empty Calls list.
        /// </summary>
        private readonly AccountManager _account = new AccountManager();
        private readonly IDialogCreator _dialogs = DispatchProxy.Create<IDialogCreator, Dialogs>();

        [Fact]
        public void LoginPage_UserDataLogsInAndTheEmailCheckFinishesThePasswordChange()
        {
            var viewModel = new AccountLoginViewModel(_account, new EvderiaAPIHelper(), _dialogs, null);

            // The user data string reaches Login unchanged, and the later email check ends the
            // password change; the expected list keeps that order.
            viewModel.GetUserData("{\"token\":\"t\"}");
            viewModel.CheckEmail("a@b.c");

            Assert.Equal(new[] { "Login {\"token\":\"t\"}", "FinishPasswordChange" }, _account.Calls);
        }

        [Fact]
        public void ActivationPage_OpensTheActivationAddressAndHandsTheAnswersToTheAccountManager()
        {
            var viewModel = new ActivationViewModel(_account, new EvderiaAPIHelper(), _dialogs);

            // The expected address below ends with an empty token, so no user token is escaped
            // into it.
            viewModel.OnNavigateTo(null);
            var page = (ActivationWebSettings)viewModel.WebViewModel.Settings;
            // Lower-case keys here and capitalised keys in the notice test both parse; 480.5
            // checks that a fractional size is kept as it is.
            page.GetWindowSize("{\"width\":640,\"height\":480.5}");
            page.ContinueTrial();
            page.SignOut();
            page.UpdateLicense("{\"license\":\"l\"}");
            viewModel.OnNavigateFrom();

            Assert.Equal("http://localhost:5000/activation?token=", viewModel.WebViewModel.BrowserUri);
            Assert.True(viewModel.IsTopBarVisible);
            Assert.Equal((640, 480.5, true), (viewModel.WebViewModel.Width, viewModel.WebViewModel.Height, viewModel.WebViewModel.HasSize));
            // The activation page passes this fixed text to CloseAppIfOfflineAsync, and the
            // recording manager stores it for this check.
            Assert.Equal("To use the trial version of Luminar, please connect your device to the Internet.", _account.OfflineMessage);
            Assert.Equal(new[] { "CloseAppIfOffline", "ContinueTrial", "SignOut", "UpdateLicense {\"license\":\"l\"}" }, _account.Calls);
        }

        [Fact]
        public void ChangePasswordNotice_OnlineOpensTheAddressThenReloadsItAndTheEmailCheckFinishes()
        {
            var viewModel = new ChangePasswordNotificationViewModel(_account, new EvderiaAPIHelper(), new WebHelper { IsOnline = true });

            viewModel.OnNavigateTo(null);
            var page = (LoginWebSettings)viewModel.WebViewModel.Settings;
            // The size reported here is lost when the second navigation reloads the page, because
            // a load clears HasSize.
            page.GetWindowSize("{\"Width\":300,\"Height\":200}");
            viewModel.OnNavigateTo(null);

            Assert.Equal("http://localhost:5000/change-password?token=", viewModel.WebViewModel.BrowserUri);
            Assert.False(viewModel.WebViewModel.HasSize);
            // While online, opening and reloading the page calls nothing on the account manager.
            Assert.Empty(_account.Calls);

            // Unlike the login page, this page's user data produces no Login call; only the email
            // check is recorded.
            page.GetUserData("{}");
            page.CheckEmail("a@b.c");
            Assert.Equal(new[] { "FinishPasswordChange" }, _account.Calls);
        }

        [Fact]
        public void ChangePasswordNotice_OfflineFinishesThePasswordChangeAtOnce()
        {
            // A WebHelper left at its default reports no network, because IsOnline starts false.
            var viewModel = new ChangePasswordNotificationViewModel(_account, new EvderiaAPIHelper(), new WebHelper());

            viewModel.OnNavigateTo(null);

            // Offline, no address is loaded and the password change finishes at once, without the
            // page.
            Assert.Null(viewModel.WebViewModel.BrowserUri);
            Assert.Equal(new[] { "FinishPasswordChange" }, _account.Calls);
        }

        [Fact]
        public void BackButton_CanRunOnlyWhileTheBrowserHasHistory()
        {
            var viewModel = new ActivationViewModel(_account, new EvderiaAPIHelper(), _dialogs);
            var changed = 0;
            viewModel.NavigationBackCommand.CanExecuteChanged += (_, _) => changed++;
            viewModel.OnNavigateTo(null);
            var start = viewModel.WebViewModel.BrowserUri;
            Assert.False(viewModel.NavigationBackCommand.CanExecute());

            // Setting a new address pushes the current one onto the back history, which makes the
            // command runnable.
            viewModel.WebViewModel.BrowserUri = "http://localhost:5000/sign-in";
            Assert.True(viewModel.NavigationBackCommand.CanExecute());

            viewModel.NavigationBackCommand.Execute();
            Assert.Equal(start, viewModel.WebViewModel.BrowserUri);
            Assert.False(viewModel.NavigationBackCommand.CanExecute());
            // Each of the three loads raises CanExecuteChanged once, whatever the can-go-back
            // value: opening the page, moving to sign-in and going back.
            Assert.Equal(3, changed);
        }

        /// <summary>
        /// Records each account action as a string, with the JSON argument appended where there is
        /// one, so tests can compare whole sequences.
        /// </summary>
        private class AccountManager : IAccountManager
        {
            public readonly List<string> Calls = new List<string>();
            public string OfflineMessage;

            public void Login(string userDataJson) => Calls.Add("Login " + userDataJson);
            public void FinishPasswordChange() => Calls.Add("FinishPasswordChange");
            public void ContinueTrial() => Calls.Add("ContinueTrial");
            public void SignOut() => Calls.Add("SignOut");
            public void UpdateLicense(string userDataJson) => Calls.Add("UpdateLicense " + userDataJson);
            public void CancelExternalLoginWaiting() => Calls.Add("CancelExternalLoginWaiting");
            public Task<bool> WaitForExternalLogin() => Task.FromResult(false);

            /// <summary>
            /// Records the call and keeps the message; it completes at once and closes nothing.
            /// </summary>
            public Task CloseAppIfOfflineAsync(string offlineMessage)
            {
                Calls.Add("CloseAppIfOffline");
                OfflineMessage = offlineMessage;
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// IsOnline is a plain field that is false unless a test sets it.
        /// </summary>
        private class WebHelper : ISpecialWebHelper
        {
            public bool IsOnline;

            public bool IsNetworkAvailable() => IsOnline;
        }

        /// <summary>
        /// Every call made on the proxy lands here and answers null, whatever the method, so no
        /// dialog is ever shown.
        /// </summary>
        public class Dialogs : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => null;
        }
    }
}
