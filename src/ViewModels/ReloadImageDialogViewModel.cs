/*
 * Backs the recovery dialog shown when processing an image failed: it builds the message from the
 * failing file name and sets up to four buttons from a map of result kinds to a caption and an
 * action. Each command sets the window's DialogResult to true, which closes a window shown with
 * ShowDialog, then runs the mapped action on the image model taken from the exception args.
 * CloseApp and MoveImageToTrash must be in the map; RemoveCurrentState is optional, and without it
 * the default button moves from current-state removal to moving to trash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Core;
using Common.Core.Interfaces;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Loggers;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Loggers;
using Common.Infrastructure.Logics.Special;
using Common.Infrastructure.Models;
using Common.Localizer.Helpers;
using Common.MVVM;
using Common.Web.Helpers;
using Luminar.DAM.Core.Models;
using Luminar.UI.Enums;
using Luminar.UI.Extensions;
using Prism.Commands;
using Prism.Events;

namespace Luminar.UI.ViewModels
{
	public class ReloadImageDialogViewModel
		: ObservableItem
	{
		private Action<IDAMImageModel> _removeSingleStepAction;
		private Action<IDAMImageModel> _removeAllStepsAction;
		private Action<IDAMImageModel> _moveImageToTrashAction;
		private Action<IDAMImageModel> _closeApplicationAction;
		/// <summary>
		/// Exception details for the failed image; FileName appears in the message and Model is
		/// passed to whichever action the user picks.
		/// </summary>
		private IPropagateExceptionEventArgs<IDAMImageModel> _args;

		private string _message;
		private string _removeCurrentText;
		private string _removeAllText;
		private string _moveToTrashText;
		private string _closeAllText;

		/// <summary>
		/// Default-button flags; current-state removal is the default unless Init finds no action
		/// for it.
		/// </summary>
		private bool _isRemoveCurrentDefault = true;
		private bool _isMoveToTrashDefault;

		private DelegateCommand<System.Windows.Window> _removeCurrentStepAndReload;
		private DelegateCommand<System.Windows.Window> _removeAllStatesAndReload;
		private DelegateCommand<System.Windows.Window> _moveImageToTrash;
		private DelegateCommand<System.Windows.Window> _closeApp;

		public ReloadImageDialogViewModel(IPropagateExceptionEventArgs<IDAMImageModel> args, 
			Dictionary<ReloadDialogResultEnum, (string, Action<IDAMImageModel>)> resultActions)
		{
			// A null map is rejected here; a map lacking required entries is rejected later in
			// Init.
			if (resultActions == null)
				throw new ArgumentNullException(nameof(resultActions));

			_args = args;
			// The message is the translated lead line, the file name and the translated question,
			// each on its own line.
			Message = new StringBuilder(TranslatorExtension.Translate("Something bad happened while processing image: "))
				.Append(Environment.NewLine)
				.Append(args.FileName)
				.Append(Environment.NewLine)
				.Append(TranslatorExtension.Translate("Try to recover it back to normal?"))
				.ToString();
			Init(resultActions);
		}

		public string Message
		{
			get => _message;
			set
			{
				// Equal values return early, so no change notification is raised.
				if (_message == value)
					return;

				_message = value;
				RaisePropertyChanged(nameof(Message));
			}
		}

		public bool IsRemoveCurrentDefault
		{
			get => _isRemoveCurrentDefault;
			set => SetProperty(ref _isRemoveCurrentDefault, value);
		}

		public bool IsMoveToTrashDefault
		{
			get => _isMoveToTrashDefault;
			set => SetProperty(ref _isMoveToTrashDefault, value);
		}

		public string RemoveCurrentText
		{
			get => _removeCurrentText;
			set => SetProperty(ref _removeCurrentText, value);
		}

		public string RemoveAllText
		{
			get => _removeAllText;
			set => SetProperty(ref _removeAllText, value);
		}

		public string MoveToTrashText
		{
			get => _moveToTrashText;
			set => SetProperty(ref _moveToTrashText, value);
		}

		public string CloseAllText
		{
			get => _closeAllText;
			set => SetProperty(ref _closeAllText, value);
		}

		public DelegateCommand<System.Windows.Window> RemoveCurrentStepAndReloadCommand
		{
			get { return _removeCurrentStepAndReload ?? (_removeCurrentStepAndReload = new DelegateCommand<System.Windows.Window>(RemoveCurrentState)); }
		}

		public DelegateCommand<System.Windows.Window> RemoveAllStatesAndReloadCommand
		{
			get { return _removeAllStatesAndReload ?? (_removeAllStatesAndReload = new DelegateCommand<System.Windows.Window>(RemoveAllStates)); }
		}

		public DelegateCommand<System.Windows.Window> CloseAppCommand
		{
			get { return _closeApp ?? (_closeApp = new DelegateCommand<System.Windows.Window>(CloseApplication)); }
		}

		public DelegateCommand<System.Windows.Window> MoveToTrashCommand
		{
			get { return _moveImageToTrash ?? (_moveImageToTrash = new DelegateCommand<System.Windows.Window>(MoveImageToTrash)); }
		}

		private void Init(Dictionary<ReloadDialogResultEnum, (string, Action<IDAMImageModel>)> actions)
		{
			// Each key fills one caption and one action; keys outside the four cases are ignored,
			// and as dictionary keys none can repeat.
			foreach (var action in actions)
			{
				switch (action.Key)
				{
					case ReloadDialogResultEnum.CloseApp:
						CloseAllText = action.Value.Item1;
						_closeApplicationAction = action.Value.Item2;
						break;
					case ReloadDialogResultEnum.MoveImageToTrash:
						MoveToTrashText = action.Value.Item1;
						_moveImageToTrashAction = action.Value.Item2;
						break;
					case ReloadDialogResultEnum.RemoveAllStates:
						RemoveAllText = action.Value.Item1;
						_removeAllStepsAction = action.Value.Item2;
						break;
					case ReloadDialogResultEnum.RemoveCurrentState:
						RemoveCurrentText = action.Value.Item1;
						_removeSingleStepAction = action.Value.Item2;
						break;
				}
			}

			// Closing the app and moving to trash have no fallback, so a map missing either one
			// throws ArgumentException.
			if (_closeApplicationAction == null)
				throw new ArgumentException(nameof(actions));
			if (_moveImageToTrashAction == null)
				throw new ArgumentException(nameof(actions));
			// With no single-step removal available, the trash option becomes the default button
			// instead.
			if (_removeSingleStepAction == null)
			{
				IsRemoveCurrentDefault = false;
				IsMoveToTrashDefault = true;
			}
		}

		private void RemoveCurrentState(System.Windows.Window window)
		{
			// The dialog is told to close before the action runs on the failed image's model.
			window.DialogResult = true;
			_removeSingleStepAction(_args.Model);
		}

		private void RemoveAllStates(System.Windows.Window window)
		{
			window.DialogResult = true;
			// Same order as RemoveCurrentState: set the dialog result, then run the
			// RemoveAllStates action.
			_removeAllStepsAction(_args.Model);
		}

		private void MoveImageToTrash(System.Windows.Window window)
		{
			window.DialogResult = true;
			// Same order: set the dialog result, then run the MoveImageToTrash action.
			_moveImageToTrashAction(_args.Model);
		}

		private void CloseApplication(System.Windows.Window window)
		{
			window.DialogResult = true;
			// Same order: set the dialog result, then run the CloseApp action.
			_closeApplicationAction(_args.Model);
		}
	}
}
