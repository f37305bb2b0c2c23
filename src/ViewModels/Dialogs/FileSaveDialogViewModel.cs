/*
 * Backs a save-changes prompt in two modes. The standard mode names the file and offers Save,
 * Don't Save and Cancel. The plugin mode asks whether to cancel the changes and relabels the
 * buttons Yes and No. The commands are created on first access and pass their Window parameter to
 * FileSaveDialogModel, which holds the success callback.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Common.Core.Containers.AppStorages;
using Common.Localizer.Helpers;
using Luminar.UI.Dialogs;
using Prism.Commands;

namespace Luminar.UI.ViewModels.Dialogs
{
    public class FileSaveDialogViewModel
    {
        private DelegateCommand<Window> _cancelCommand;
        private DelegateCommand<Window> _dontSaveCommand;
        private DelegateCommand<Window> _saveCommand;
        private BitmapImage _logo;

        private readonly string _message;

        private readonly FileSaveDialogModel _model;
        
        public Action ExportComplete;

        public bool IsPlugin { get; set; }

        /// <summary>
        /// This constructor leaves IsPlugin false unless a caller sets it later, so the standard
        /// labels and automatic width apply.
        /// </summary>
        public FileSaveDialogViewModel(string filename, Action success)
        {
            _logo = GetLogo();
            
            // The template is translated with its {0} placeholder intact, and the file name is
            // inserted only afterwards.
            var message = "Do you want to save the changes made to the document {0}?".Translate();
            _message = string.Format(message, filename);

            _model = new FileSaveDialogModel(success);
        }

        public FileSaveDialogViewModel(Action success, bool isPlugin)
        {
            IsPlugin = isPlugin;
            _logo = GetLogo();

            _message = "Are you sure to Cancel your changes?".Translate();

            _model = new FileSaveDialogModel(success);
        }

        /// <summary>
        /// Any exception while loading the icon yields null, so Logo can be null and the view must
        /// tolerate a missing image.
        /// </summary>
        private BitmapImage GetLogo()
        {
            try
            {
                var logo = new BitmapImage();
                logo.BeginInit();
                logo.UriSource = AppSettings.AppIconUri;
                logo.EndInit();
                return logo;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public BitmapImage Logo => _logo;

        public string Message => _message;

        /// <summary>
        /// The titles and width are computed on every read from IsPlugin and do not notify, so
        /// changing IsPlugin after binding is not reflected.
        /// </summary>
        public string DontSaveButtonTitle => IsPlugin ? "Yes".Translate() : "Don't Save".Translate();
        
        public string CancelButtonTitle => IsPlugin ? "No".Translate() : "Cancel".Translate();
        
        /// <summary>
        /// NaN leaves the width to WPF layout, which sizes the button to its content; plugin mode
        /// fixes it at 100.
        /// </summary>
        public double DontSaveButtonWidth => IsPlugin ? 100 : double.NaN;
        
        /// <summary>
        /// Both constructors assign _model, so the commands built here always have a model to call.
        /// </summary>
        public DelegateCommand<Window> CancelCommand => 
            _cancelCommand ?? (_cancelCommand = new DelegateCommand<Window>(_model.Cancel));
        
        public DelegateCommand<Window> DontSaveCommand => 
            _dontSaveCommand ?? (_dontSaveCommand = new DelegateCommand<Window>(_model.DontSave));
        
        public DelegateCommand<Window> SaveCommand => 
            _saveCommand ?? (_saveCommand = new DelegateCommand<Window>(_model.Save));
    }
}
