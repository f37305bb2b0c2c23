/*
 * Backs a dialog with three outcomes for a given window: cancel only closes it, don't-save closes
 * it and runs the success callback, and save closes it, runs the mediator's Save command and then
 * the callback. The mediator is looked up once at construction from the shared command mediator
 * container.
 */
using System.Windows;
using Common.Infrastructure.Mediators;

namespace Luminar.UI.Dialogs
{
    public class FileSaveDialogModel
    {
        #region [  F I E L D S  ]


        private System.Action _success;
        private readonly ICommonCommandMediatorContainer _mediatorContainer;
        #endregion


        #region [  P R O P E R T I E S  ]
        public System.Action ExportComplete;

        #endregion


        #region [  C O N S T R U C T O R S  ]


        /// <summary>
        /// FileSaveDialogModel constructor
        /// </summary>
        /// <param name="success">Success Action</param>
        public FileSaveDialogModel(System.Action success)
        {
            _success = success;
            _mediatorContainer = CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>();
        }

        #endregion


        #region [  M E T H O D S  ]


        /// <summary>
        /// Cancel Action
        /// </summary>
        public void Cancel(Window window)
        {            CloseWindow(window);          }
        
        /// <summary>
        /// Don't Save Action
        /// </summary>
        public void DontSave(Window window)
        {
            CloseWindow(window);
            // The success callback may be null, and the null-conditional call then does nothing.
            _success?.Invoke();
        }
        
        /// <summary>
        /// Save Action
        /// </summary>
        public void Save(Window window)
        {
            CloseWindow(window);
            // Save is requested after the window closes and before the success callback runs.
            _mediatorContainer.FilesCommands.Save.Execute();
            _success?.Invoke();            
        }
        
        /// <summary>
        /// Close Window
        /// </summary>
        private void CloseWindow(Window window)
        {
            // A null window is skipped, so each action still runs its remaining steps.
            if (window != null)
            {
                window.Close();
                window = null;
            }
        }


        #endregion
    }

}
