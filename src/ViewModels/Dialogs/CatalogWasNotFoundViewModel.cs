/*
 * Backs the dialog shown when a catalog file is missing. It puts the application name into a
 * translated caption and the missing path into a translated message, then offers three commands
 * that each take the dialog's Window. Creating a new catalog or choosing an existing one sets
 * CatalogFilePath and closes the window, but only when a path was obtained. Quitting closes the
 * window and leaves CatalogFilePath as it was, so whoever shows the dialog reads that property
 * afterwards to learn the outcome.
 */
using System.Windows;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Localizer.Helpers;
using Common.MVVM;
using Luminar.DAM.Core.Managers;
using Prism.Commands;

namespace Luminar.UI.ViewModels.Dialogs
{
	internal class CatalogWasNotFoundViewModel : ObservableItem
	{
		private readonly CatalogOperationsManager _catalogOperationsManager;
		private readonly IDialogCreator _dialogCreator;
		private readonly IApplicationInfo _applicationInfo;

		private DelegateCommand<Window> _chooseDifferentCatalogCommand;

		private DelegateCommand<Window> _createNewCatalogCommand;

		private DelegateCommand<Window> _quitCommand;

		private string _catalogFilePath;

		private string _caption;

		private string _message;

		/// <summary>
		/// Translated once per instance; SetStrings puts the application name into {0}.
		/// </summary>
		private readonly string _captionStringFormat = TranslatorExtension.Translate("{0} catalog was not found");

		/// <summary>
		/// SetStrings puts the missing catalog path passed to the constructor into {0}.
		/// </summary>
		private readonly string _messageStringFormat = TranslatorExtension.Translate("The catalog at location ({0}) could not be found. Would you like to locate an existing catalog or use the default one?");

		/// <summary>
		/// Starts null, and within this class only the two catalog commands assign it, so a value
		/// here means one of them succeeded.
		/// </summary>
		public string CatalogFilePath
		{
			get { return _catalogFilePath; }
			set
			{
				_catalogFilePath = value;
				RaisePropertyChanged(nameof(CatalogFilePath));
			}
		}
		public string Caption
		{
			get { return _caption; }
			private set
			{
				_caption = value;
				RaisePropertyChanged(nameof(Caption));
			}
		}
		public string Message
		{
			get { return _message; }
			private set
			{
				_message = value;
				RaisePropertyChanged(nameof(Message));
			}
		}
		/// <summary>
		/// Each command is created on first access and then reused. Its parameter is the dialog's
		/// Window, which may be null because every close goes through a null-conditional call.
		/// </summary>
		public DelegateCommand<Window> CreateNewCatalogCommand => _createNewCatalogCommand ??
		                                                          (_createNewCatalogCommand = new DelegateCommand<Window>(
			                                                           CreateNewCatalogCommandExecute));
		public DelegateCommand<Window> ChooseDifferentCatalogCommand => _chooseDifferentCatalogCommand ??
		                                                                (_chooseDifferentCatalogCommand = new DelegateCommand<Window>(
			                                                                 ChooseDifferentCatalogCommandExecute));
		public DelegateCommand<Window> QuitCommand => _quitCommand ?? (_quitCommand = new DelegateCommand<Window>(QuitCommandExecute));

		public CatalogWasNotFoundViewModel(CatalogOperationsManager catalogOperationsManager, string oldCatalogPath,
			IDialogCreator dialogCreator,
			IApplicationInfo applicationInfo)
		{
			_catalogOperationsManager = catalogOperationsManager;
			_dialogCreator = dialogCreator;
			_applicationInfo = applicationInfo;

			// Runs after the fields are assigned, because SetStrings reads
			// _applicationInfo.AppName.
			Init(oldCatalogPath);
		}


		private void Init(string oldCatalogPath)
		{
			SetStrings(oldCatalogPath);
		}

		private void SetStrings(string oldCatalogPath)
		{
			Caption = string.Format(_captionStringFormat, _applicationInfo.AppName);
			Message = string.Format(_messageStringFormat, oldCatalogPath);
		}

		private void QuitCommandExecute(Window window)
		{
			CloseWindow(window);
		}

		private void CreateNewCatalogCommandExecute(Window window)
		{
			// A null or empty result keeps the dialog open and CatalogFilePath unchanged.
			var newCatalogPath = _catalogOperationsManager.CreateCatalogPathUsingDefaultFolderDialog();
			if (!string.IsNullOrEmpty(newCatalogPath))
			{
				CatalogFilePath = newCatalogPath;
				window?.Close();
			}
		}

		private void ChooseDifferentCatalogCommandExecute(Window window)
		{
			// The load dialog is filtered to catalog files. Any result other than Ok leaves both
			// the dialog and the path as they were.
			var dialog = _dialogCreator.CreateLoadDialog(_catalogOperationsManager.LuminarCatalogFilter);
			if (dialog.ShowDialog() == Common.Infrastructure.Enums.Dialogs.DialogResult.Ok)
			{
				CatalogFilePath = dialog.FileName;
				window?.Close();
			}
		}

		private static void CloseWindow(Window window)
		{
			window?.Close();
		}
	}
}
