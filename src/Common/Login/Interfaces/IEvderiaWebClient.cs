namespace Common.Login.Interfaces
{
    /// <summary>
    /// What an Evderia account page calls back on every page: its size, a link for the system browser, going back.
    /// </summary>
    public interface IEvderiaWebClient
    {
        void GetWindowSize(string param);

        void OpenUrlInWebBrowser(string url);

        void NavigateBack();
    }
}
