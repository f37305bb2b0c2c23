/*
 * Pairs an export information provider with export parameters in an observable item, so bindings
 * are notified when either one is replaced through its setter.
 */
using Common.Core.Interfaces;
using Common.Files.Export;
using Common.Infrastructure.Extensions;
using Common.MVVM;


namespace Luminar.UI.DataModels
{
    public class FileExportParameters : ObservableItem
    {
        #region [  F I E L D S  ]


        private IExportInformationProvider _infoProvider;
        private ExportParameters _parameters;
        #endregion


        #region [  P R O P E R T I E S  ]


        public IExportInformationProvider InfoProvider
        {
            get
            {
                return _infoProvider;
            }
            set
            {
                _infoProvider = value;
                RaisePropertyChanged(nameof(InfoProvider));
            }
        }

        public ExportParameters Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                _parameters = value;
                RaisePropertyChanged(nameof(Parameters));
            }
        }


        #endregion


        #region [  C O N S T R U C T O R S  ]


        public FileExportParameters(IExportInformationProvider infoProvider, ExportParameters parameters)        
        {
            // The constructor passes each argument through OrThrowIfNull and writes the fields
            // directly, so no change notification is raised during construction; the setters later
            // accept any value without that check.
            _infoProvider = infoProvider.OrThrowIfNull(nameof(infoProvider));
            _parameters = parameters.OrThrowIfNull(nameof(parameters));
        }

        #endregion
    }

}
