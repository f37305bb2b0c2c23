// Stand-in for the embedded browser of Common.WebBrowser (a Chromium browser, which cannot be had here): it keeps
// the address, its back history and the size that the page reports, and holds the settings it hands to the page.
using System;
using System.Collections.Generic;
using Common.MVVM;
using Common.Web.Interfaces;

namespace Common.WebBrowser.ViewModels
{
    public class WebViewModel : ObservableItem
    {
        private readonly Stack<string> _history = new Stack<string>();
        private string _browserUri;
        private double _width;
        private double _height;
        private bool _hasSize;

        public WebViewModel(IWebBrowserSettings settings)
        {
            Settings = settings;
        }

        public event Action<bool> CanGoBackUpdated;

        public IWebBrowserSettings Settings { get; }

        public string BrowserUri
        {
            get => _browserUri;
            set
            {
                if (_browserUri == value)
                {
                    return;
                }

                if (_browserUri != null)
                {
                    _history.Push(_browserUri);
                }

                Load(value);
            }
        }

        public double Width
        {
            get => _width;
            private set => SetProperty(ref _width, value);
        }

        public double Height
        {
            get => _height;
            private set => SetProperty(ref _height, value);
        }

        /// <summary>
        /// Whether the page shown has reported its size.
        /// </summary>
        public bool HasSize
        {
            get => _hasSize;
            private set => SetProperty(ref _hasSize, value);
        }

        public void SetBrowserSize(double width, double height)
        {
            Width = width;
            Height = height;
            HasSize = true;
        }

        public void NavigateBack()
        {
            if (_history.Count > 0)
            {
                Load(_history.Pop());
            }
        }

        public void ReloadPage() => Load(_browserUri);

        public void DisposeBrowser()
        {
            _history.Clear();
            CanGoBackUpdated?.Invoke(false);
        }

        private void Load(string url)
        {
            _browserUri = url;
            HasSize = false;
            RaisePropertyChanged(nameof(BrowserUri));
            CanGoBackUpdated?.Invoke(_history.Count > 0);
        }
    }
}
