/*
 * Base view model for account pages shown in an embedded browser: subclasses supply the start URL
 * and the offline message, and the page drives size and back navigation through callbacks. The
 * connection check first awaits the account manager's offline check, then starts a 20-second timer
 * in the background. When the timer expires, the troubleshoot message is shown only if its token
 * was not cancelled and the web view still has no size. RecreateTroubleshootCancellationToken must
 * run before CheckNetworkConnectionAsync, because the timer reads its token from _cts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Logics;
using Common.Localizer.Helpers;
using Common.Login.Interfaces;
using Common.MVVM;
using Common.Web.DataModels.EvderiaAccount;
using Common.Web.Helpers;
using Common.Web.Interfaces;
using Common.WebBrowser.ViewModels;
using Luminar.Core.Interfaces;
using Prism.Commands;

namespace Luminar.UI.ViewModels.Account
{
  public abstract class EvderiaBaseWebViewModel : ObservableItem, IEvderiaWebClient
  {
    private readonly string _connectionTroubleshootMessage = TranslatorExtension.Translate("The connection has timed out. Check your internet, antivirus, or firewall settings and try again.");
    private readonly TimeSpan _timeout = TimeSpan.FromSeconds(20);
    private readonly IDialogCreator _dialogCreator;
    private CancellationTokenSource _cts;
    private WebViewModel _webViewModel;
    private IWebBrowserSettings _webBrowserSettings;
    private bool _canNavigateBack;
    private bool _isTopBarVisible;
    
    private DelegateCommand _navigationBackCommand;

    public bool CanNavigateBack
    {
      get => _canNavigateBack;
      private set => SetProperty(ref _canNavigateBack, value);
    }

    public bool IsTopBarVisible
    {
      get => _isTopBarVisible;
      protected set => SetProperty(ref _isTopBarVisible, value);
    }

    public WebViewModel WebViewModel
    {
      get => _webViewModel;
      protected set => SetProperty(ref _webViewModel, value);
    }

    protected IWebBrowserSettings WebBrowserSettings
    {
      get => _webBrowserSettings;
      set => SetProperty(ref _webBrowserSettings, value);
    }

    /// <summary>
    /// Created on first access and reused after that; whether it can execute follows
    /// CanNavigateBack.
    /// </summary>
    public DelegateCommand NavigationBackCommand => _navigationBackCommand ??= new DelegateCommand(NavigateBackCommandExecute, NavigateBackCommandCanExecute);

    protected IAccountManager AccountManager { get; }

    protected string DefaultOfflineErrorMessage => _connectionTroubleshootMessage;

    protected abstract string OfflineErrorMessage { get; }

    public abstract string GetInitialWebUrl();

    public EvderiaBaseWebViewModel(IAccountManager accountManager, IDialogCreator dialogCreator)
    {
      AccountManager = accountManager.OrThrowIfNull(nameof(accountManager));
      _dialogCreator = dialogCreator.OrThrowIfNull(nameof(dialogCreator));
    }

    public void GetWindowSize(string param)
    {
      CallbackSizeDataModel sizeDataModel = EvderiaAPIHelper.GetSizeDataModel(param);
      // The width and height come from the page's callback parameter, parsed by EvderiaAPIHelper;
      // WebViewModel must already be set.
      WebViewModel.SetBrowserSize(sizeDataModel.Width, sizeDataModel.Height);
    }

    public void NavigateBack() => WebViewModel.NavigateBack();

    public virtual void OpenUrlInWebBrowser(string url) => UrlManager.OpenUrl(url);

    protected void NavigateToInitialUrl()
    {
      string url = GetInitialWebUrl();
      WebViewModel.BrowserUri = url;
    }

    protected void InitDefaultWebBrowserSettings()
    {
      // WebBrowserSettings must be assigned before this call; both lists start empty.
      WebBrowserSettings.JavaScriptList = new List<string>();
      WebBrowserSettings.HostsListToOpenInExternalBrowser = new List<string>();
    }

    protected bool IsWebViewLoadingUnsuccessful(CancellationToken token) => !token.IsCancellationRequested && !WebViewModel.HasSize;

    protected void RecreateTroubleshootCancellationToken()
    {
      // Cancelling the old source first stops a timer left from a previous check from showing its
      // message.
      CancelTroubleshootCancellationToken();
      _cts = new CancellationTokenSource();
    }

    protected void CancelTroubleshootCancellationToken() => _cts?.Cancel();

    protected virtual async Task CheckNetworkConnectionAsync()
    {
      await AccountManager.CloseAppIfOfflineAsync(OfflineErrorMessage).FreeContext();
      // The timer is not awaited, so the check returns without waiting the 20 seconds. The token
      // is bound at this point, so a later recreate or cancel silences this timer.
      StartTroubleshootTimeoutAsync(_cts.Token).DontAwait();
    }

    protected void OnCanGoBackUpdated(bool canGoBack)
    {
      CanNavigateBack = canGoBack;
      // Raising CanExecuteChanged makes the bound back button query CanNavigateBack again; without
      // it, the button would keep its old enabled state.
      NavigationBackCommand.RaiseCanExecuteChanged();
    }

    private async Task StartTroubleshootTimeoutAsync(CancellationToken token)
    {
      await Task.Delay(_timeout).FreeContext();
      if (IsWebViewLoadingUnsuccessful(token))
        _dialogCreator.MessageBox.Show(_connectionTroubleshootMessage);
    }

    private void NavigateBackCommandExecute() => NavigateBack();

    private bool NavigateBackCommandCanExecute() => CanNavigateBack;
  }
}
