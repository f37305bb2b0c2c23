/*
 * Message box window driven by a CustomMessageBoxViewModel that it creates and binds as its own
 * DataContext. Callers pass a MessageBoxInfo to Show or ShowDialog, which loads the view model
 * first, then parents and opens the window. When the view model raises CloseRequest, the chosen
 * result is stored and the window closes. OnViewClosed then reports that stored result through
 * MessageBoxClosed.
 */
using Common.Infrastructure.DataModels.Dialogs;
using Luminar.UI.Interfaces;
using Luminar.UI.ViewModels.Dialogs;
using System;
using System.Windows;
using System.Windows.Input;

namespace Luminar.UI.Views.Dialogs
{
    public partial class CustomMessageBoxView : Window, ICustomMessageBoxView
    {
        #region Private fields

        private readonly CustomMessageBoxViewModel _messageBoxViewModel;
        /// <summary>
        /// Stays at the default MessageBoxResult.None if the window is closed without a
        /// CloseRequest.
        /// </summary>
        private MessageBoxResult _messageDialogResult;

        #endregion Private fields

        #region Events

        public event EventHandler<MessageBoxResult> MessageBoxClosed;

        #endregion Events

        #region Constructors

        public CustomMessageBoxView()
        {
            InitializeComponent();

            _messageBoxViewModel = new CustomMessageBoxViewModel();
            _messageBoxViewModel.CloseRequest += OnCloseRequestEvent;
            DataContext = _messageBoxViewModel;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Blocks until the window closes, unlike Show below.
        /// </summary>
        public void ShowDialog(MessageBoxInfo info)
        {
            _messageBoxViewModel.Show(info);
            SetOwner();
            ShowDialog();
        }

        public void Show(MessageBoxInfo info)
        {
            _messageBoxViewModel.Show(info);
            SetOwner();
            Show();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Parents the box to the main window only when it is visible; otherwise the box is
        /// centered on the screen. Any exception, such as when Application.Current is null, is
        /// swallowed so the box still opens unowned.
        /// </summary>
        private void SetOwner()
        {
            try
            {
                var mainWindow = Application.Current.MainWindow;

                if (mainWindow != null && mainWindow.IsVisible)
                {
                    Owner = mainWindow;
                }

                WindowStartupLocation = Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            }
            catch
            {
                // ignored
            }
        }

        private void OnCloseRequestEvent(object sender, MessageBoxResult e)
        {
            // Stored before Close so the closed handler reports this result and not a stale one.
            _messageDialogResult = e;
            Close();
        }

        private void OnViewClosed(object sender, EventArgs e)
        {
            MessageBoxClosed?.Invoke(this, _messageDialogResult);
        }

        /// <summary>
        /// Lets the borderless box be dragged by pressing the mouse on it.
        /// </summary>
        private void OnViewMouseDown(object sender, MouseButtonEventArgs e) => DragMove();

        #endregion Private Methods
    }
}
