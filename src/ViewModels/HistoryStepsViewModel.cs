/*
 * Mirrors the history step list and current step reported by HistoryStepsModel into a bindable
 * list and selection, and lets the user jump to a chosen step through the shared command mediator.
 * Init also points the mediator's Undo, Redo and Save can-execute checks at the history service.
 * _selectedHistoryStepGuid records the step the model reports as current, so the jump command can
 * tell a real user choice apart from the model's own selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Common.Core.Interfaces;
using Common.Core.Models.History;
using Common.Infrastructure.Mediators;
using Common.MVVM;
using Common.UI.Controls.History.Models;
using Prism.Commands;
using Prism.Events;

namespace Luminar.UI.ViewModels
{
	/// <summary>
	/// ВМ для панели историй
	/// </summary>
	public class HistoryStepsViewModel
		: ObservableItem
	{
		private readonly INewHistoryService _historyService;
		private readonly HistoryStepsModel _historyStepsModel;

		private ObservableCollection<IHistoryStepInfo> _historyStepsList;
		private IHistoryStepInfo _selectedHistoryStep;
		/// <summary>
		/// Guid of the step the model last reported as current; compared with the selection so that
		/// redundant jumps are skipped.
		/// </summary>
		private string _selectedHistoryStepGuid;
		private ICommonCommandMediatorContainer _mediatorContainer;

		private DelegateCommand _historyStepCommand;

		/// <summary>
		/// Список историй
		/// </summary>
		public ObservableCollection<IHistoryStepInfo> HistoryStepsList
		{
			get => _historyStepsList;
			set => SetProperty(ref _historyStepsList, value);
		}

		/// <summary>
		/// Текущая отмеченная история
		/// </summary>
		public IHistoryStepInfo SelectedHistoryStep
		{
			get => _selectedHistoryStep;
			set => SetProperty(ref _selectedHistoryStep, value);
		}

		/// <summary>
		/// Команда перехода к выбранному шагу истории
		/// </summary>
		public DelegateCommand HistoryStepCommand
		{
			get { return _historyStepCommand ?? (_historyStepCommand = new DelegateCommand(HistoryStepCommandExecute)); }
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public HistoryStepsViewModel(IEventAggregator eventAggregator, INewHistoryService historyService)
		{
			_historyService = historyService;
			_historyStepsModel = new HistoryStepsModel(eventAggregator);
			Init();
		}

		/// <summary>
		/// Проверка возможности выполнения команды
		/// </summary>
		/// <returns>Результат проверки</returns>
		public bool HistoryCommandCanExecute()
		{
			// With one step or no list the command is disabled, whatever the model's undo/redo
			// check says.
			return HistoryStepsList?.Count > 1 && _historyStepsModel.CanExecuteUndoRedoHistory();
		}

		/// <summary>
		/// Команда сброса истории
		/// </summary>
		public void ResetHistoryExecute()
		{
			// Selects the newest step, which is the last in the list; with no list the selection
			// becomes null.
			SelectedHistoryStep = HistoryStepsList?[HistoryStepsList.Count-1];
		}

		/// <summary>
		/// Проверка возможности выполнения команды
		/// </summary>
		/// <returns>Результат проверки</returns>
		public bool ResetHistoryCanExecute()
		{
			// True while the selection is anything other than the last step.
			return HistoryStepsList != null && (SelectedHistoryStep != HistoryStepsList[HistoryStepsList.Count - 1]);
		}

		private void Init()
		{
			_historyStepsModel.HistoryStepsListChanged += HistoryStepsListChanged;
			_historyStepsModel.HistoryCurrentStepChanged += HistoryCurrentStepChanged;

			_mediatorContainer = CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>();
			_mediatorContainer.HistoryCommands.Redo.FunctionCanExecute = RedoCommandCanExecute;
			_mediatorContainer.HistoryCommands.Undo.FunctionCanExecute = UndoCommandCanExecute;
			// Save shares the undo check, so saving is enabled only when there is something to
			// undo.
			_mediatorContainer.FilesCommands.Save.FunctionCanExecute = UndoCommandCanExecute;
		}

		private void HistoryCurrentStepChanged(string id)
		{
			_selectedHistoryStepGuid = id;
			// The selection follows the model; an id not found in the list leaves nothing
			// selected.
			SelectedHistoryStep = HistoryStepsList.FirstOrDefault(x => x.Guid == id);
		}

		private void HistoryStepsListChanged(IEnumerable<IHistoryStepInfo> list)
		{
			// The list is replaced rather than edited, so bindings receive a new collection on
			// each change.
			HistoryStepsList = new ObservableCollection<IHistoryStepInfo>(list);
		}

		private void HistoryStepCommandExecute()
		{
			// Returns early when nothing is selected or the selection is already the current step,
			// for example right after HistoryCurrentStepChanged set it.
			if (SelectedHistoryStep == null || _selectedHistoryStepGuid == SelectedHistoryStep.Guid)
				return;

			try
			{
				// A cancelled jump raises OperationCanceledException, which is ignored here.
				_mediatorContainer.HistoryCommands.HistoryStep.Execute(SelectedHistoryStep.Guid);
			}
			catch (OperationCanceledException)
			{
				//do nothing
			}
		}

		private bool UndoCommandCanExecute()
		{
			return _historyService.CanUndo();
		}

		private bool RedoCommandCanExecute()
		{
			return _historyService.CanRedo();
		}
	}
}
