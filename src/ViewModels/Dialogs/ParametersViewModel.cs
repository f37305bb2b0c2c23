/*
 * Holds the export settings a dialog edits and turns them into ExportParameters objects.
 * Construction first builds the resize and visibility child view models, then fills the option
 * lists and loads defaults from CommonSettings into the selections. That order matters because the
 * SelectedFormat and SelectedResizeType setters write into _exportParameters,
 * _parametersVisibility and _resizeParameters. File path, name and directory live directly in
 * _exportParameters, while the other choices sit in fields and are combined only when
 * GetExportParameters builds a new object. For a batch, AsExportParameters takes one
 * IExportInformationProvider per image and gives each its own object with a per-image name, source
 * path and size.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common.Core.Interfaces;
using Common.Files.Export;
using Common.ImageProcessing.Primitives;
using Common.Infrastructure.DataModels.Export.Enums;
using Common.MVVM;
using Common.Settings;
using Luminar.UI.DataModels;

namespace Luminar.UI.ViewModels.Dialogs
{
    public class ParametersViewModel : ObservableItem
    {
        private ResizeParametersViewModel _resizeParameters;
        private ParametersVisibilityViewModel _parametersVisibility;

        private ObservableCollection<KeyValuePair<FileFormats, string>> _formats;
        private ObservableCollection<KeyValuePair<ResizeTypes, string>> _resizeTypes;
        private ObservableCollection<KeyValuePair<ColorSpaces, string>> _colorSpaces;
        private ObservableCollection<KeyValuePair<SharpenTypes, string>> _sharpenTypes;
        private ObservableCollection<KeyValuePair<ColorDepths, string>> _colorDepths;
        private ObservableCollection<KeyValuePair<CompressionTypes, string>> _compressionTypes;
        private ObservableCollection<KeyValuePair<ResolutionUnits, string>> _resolutionUnits;

        private FileFormats _selectedFormat;
        private ResizeTypes _selectedResizeType;
        private ColorSpaces _selectedColorSpace;
        private ColorDepths _selectedColorDepth;
        private SharpenTypes _selectedSharpenType;
        private CompressionTypes _selectedCompressionType;
        private ResolutionUnits _selectedResolutionUnit;

        private double _quality;
        private int _resolution;

        /// <summary>
        /// Backing store for FilePath, FileName and FileLocationPath, and the target of the
        /// SelectedFormat setter. SetExportParameters and the parameterless AsExportParameters
        /// replace it with a new object.
        /// </summary>
        private ExportParameters _exportParameters;

        #region Properties

        #region InnerViewModels
        public ResizeParametersViewModel ResizeParameters
        {
            get => _resizeParameters;
            set => SetProperty(ref _resizeParameters, value);
        }

        public ParametersVisibilityViewModel ParametersVisibility
        {
            get => _parametersVisibility;
            set => SetProperty(ref _parametersVisibility, value);
        }
        #endregion

        #region CommonParams
        /// <summary>
        /// These three read and write _exportParameters directly instead of a field of their own,
        /// so they follow whichever ExportParameters object is current.
        /// </summary>
        public string FilePath
        {
            get => _exportParameters.ExportFilePath;
            set
            {
                _exportParameters.ExportFilePath = value;
                RaisePropertyChanged(nameof(FilePath));
            }
        }
        public string FileName
        {
            get => _exportParameters.ExportFileName;
            set
            {
                _exportParameters.ExportFileName = value;
                RaisePropertyChanged(nameof(FileName));
            }
        }
        public string FileLocationPath
        {
            get => _exportParameters.ExportFileDirectoryPath;
            set
            {
                _exportParameters.ExportFileDirectoryPath = value;
                RaisePropertyChanged(nameof(FileLocationPath));
            }
        }
        #endregion

        public ObservableCollection<KeyValuePair<FileFormats, string>> Formats
        {
            get => _formats;
            set => SetProperty(ref _formats, value);
        }
        /// <summary>
        /// Stores the value, then writes the format into _exportParameters and the visibility
        /// flags. It then raises FilePath and FileName so bindings re-read them after the format
        /// change on _exportParameters.
        /// </summary>
        public FileFormats SelectedFormat
        {
            get => _selectedFormat;
            set
            {
                _selectedFormat = value;
                _exportParameters.FileFormat = _selectedFormat;
                _parametersVisibility.SetFormat(_selectedFormat);

                RaisePropertyChanged(nameof(SelectedFormat));
                RaisePropertyChanged(nameof(FilePath));
                RaisePropertyChanged(nameof(FileName));
            }
        }

        public SharpenTypes SelectedSharpenType
        {
            get => _selectedSharpenType;
            set => SetProperty(ref _selectedSharpenType, value);
        }

        public ObservableCollection<KeyValuePair<ResizeTypes, string>> ResizeTypes
        {
            get => _resizeTypes;
            set => SetProperty(ref _resizeTypes, value);
        }

        /// <summary>
        /// Forwards the type to the resize child so that child follows the same mode. This needs
        /// _resizeParameters to exist, which both Init overloads ensure before any selection is
        /// set.
        /// </summary>
        public ResizeTypes SelectedResizeType
        {
            get => _selectedResizeType;
            set
            {
                _selectedResizeType = value;
                _resizeParameters.SetResize(_selectedResizeType);

                RaisePropertyChanged(nameof(SelectedResizeType));
            }
        }

        public ObservableCollection<KeyValuePair<SharpenTypes, string>> SharpenTypes
        {
            get => _sharpenTypes;
            set => SetProperty(ref _sharpenTypes, value);
        }

        public ObservableCollection<KeyValuePair<ColorSpaces, string>> ColorSpaces
        {
            get => _colorSpaces;
            set => SetProperty(ref _colorSpaces, value);
        }
        public ColorSpaces SelectedColorSpace
        {
            get => _selectedColorSpace;
            set => SetProperty(ref _selectedColorSpace, value);
        }

        public ObservableCollection<KeyValuePair<ColorDepths, string>> ColorDepths
        {
            get => _colorDepths;
            set => SetProperty(ref _colorDepths, value);
        }
        public ColorDepths SelectedColorDepth
        {
            get => _selectedColorDepth;
            set => SetProperty(ref _selectedColorDepth, value);
        }

        public ObservableCollection<KeyValuePair<CompressionTypes, string>> CompressionTypes
        {
            get => _compressionTypes;
            set => SetProperty(ref _compressionTypes, value);
        }
        public CompressionTypes SelectedCompressionType
        {
            get => _selectedCompressionType;
            set => SetProperty(ref _selectedCompressionType, value);
        }

        public ObservableCollection<KeyValuePair<ResolutionUnits, string>> ResolutionUnits
        {
            get => _resolutionUnits;
            set => SetProperty(ref _resolutionUnits, value);
        }
        public ResolutionUnits SelectedResolutionUnit
        {
            get => _selectedResolutionUnit;
            set => SetProperty(ref _selectedResolutionUnit, value);
        }

        public double Quality
        {
            get => _quality;
            set => SetProperty(ref _quality, value);
        }
        /// <summary>
        /// The incoming value is clamped before it is stored, so the bound control shows the
        /// corrected number, e.g. entering 0 gives 1.
        /// </summary>
        public int Resolution
        {
            get => _resolution;
            set
            {
                ValidateResolutionValue(ref value);
                SetProperty(ref _resolution, value);
            }
        }
        #endregion

        /// <summary>
        /// Batch form: no original size is known, so the single-image parameters are hidden.
        /// </summary>
        public ParametersViewModel()
        {
            Init();
        }

        /// <summary>
        /// Single-image form with the original pixel size. A call with no arguments picks the
        /// parameterless constructor instead, because C# prefers the overload that needs no default
        /// values.
        /// </summary>
        public ParametersViewModel(int originalWidth = 0, int originalHeight = 0)
        {
            Init(originalWidth, originalHeight);
        }

        #region Methods

        /// <summary>
        /// Each provider gets a new ExportParameters built from the current selections. It then
        /// receives its own source path, its export name without the extension (e.g. "beach.tif"
        /// becomes "beach"), the shared directory and a size derived from that image's dimensions.
        /// An empty sequence yields an empty list.
        /// </summary>
        public List<FileExportParameters> AsExportParameters(IEnumerable<IExportInformationProvider> infoProviders)
        {
            var result = new List<FileExportParameters>();
            foreach (var provider in infoProviders)
            {
                var parameters = GetExportParameters();
                parameters.FilePathOriginalMiddle = provider.OriginalImagePath;
                parameters.ExportFileName = System.IO.Path.GetFileNameWithoutExtension(provider.ExportFileName);
                parameters.ExportFileDirectoryPath = FileLocationPath;

                var size = GetResizeParameters(provider);
                parameters.Width = size.Width;
                parameters.Height = size.Height;

                result.Add(new FileExportParameters(provider, parameters));
            }
            return result;
        }

        /// <summary>
        /// Replaces the stored parameters with a fresh snapshot. GetExportParameters reads path and
        /// name from the old object before the swap, so they carry over.
        /// </summary>
        public ExportParameters AsExportParameters()
        {
            _exportParameters = GetExportParameters();
            return _exportParameters;
        }

        /// <summary>
        /// Returns a new object on each call, so a caller can change it without affecting this view
        /// model. Width and Height become 0 when there is no resize child.
        /// </summary>
        public ExportParameters GetExportParameters()
        {
            return new ExportParameters()
            {
                ExportFileDirectoryPath = FileLocationPath,
                ExportFileName = FileName,
                FileFormat = SelectedFormat,
                ColorDepth = SelectedColorDepth,
                ColorSpace = SelectedColorSpace,
                CompressionType = SelectedCompressionType,
                Quality = Quality,
                ResolutionUnit = SelectedResolutionUnit,
                Resolution = Resolution,
                ResizeType = SelectedResizeType,
                Width = _resizeParameters?.Width ?? 0,
                Height = _resizeParameters?.Height ?? 0,
                SharpenType = SelectedSharpenType
            };
        }

        /// <summary>
        /// Name handling is left to ExportParameters.SetFileName; FilePath is raised afterwards so
        /// the displayed path refreshes.
        /// </summary>
        public void SetOriginalFileName(string path)
        {
            _exportParameters.SetFileName(path);
            RaisePropertyChanged(nameof(FilePath));
        }

        /// <summary>
        /// Clamps to 1..10,000 inclusive: 0 or any negative becomes 1, 12,000 becomes 10,000, and
        /// 300 passes unchanged.
        /// </summary>
        private static void ValidateResolutionValue(ref int resolution)
        {
            if (resolution < 1)
            {
                resolution = 1;
            }
            if (resolution > 10_000)
            {
                resolution = 10_000;
            }
        }

        #endregion

        #region Init

        private void Init()
        {
            // Both children are created before InitProperties, because the selection setters it
            // triggers call into them.
            _resizeParameters = new ResizeParametersViewModel();
            _parametersVisibility = new ParametersVisibilityViewModel();
            _parametersVisibility.IsSingleImageParametersVisible = false;
            InitProperties();
        }

        private void Init(int originalWidth, int originalHeight)
        {
            _resizeParameters = new ResizeParametersViewModel(originalWidth, originalHeight);
            _parametersVisibility = new ParametersVisibilityViewModel();
            _parametersVisibility.IsSingleImageParametersVisible = true;
            InitProperties();
        }

        private void InitProperties()
        {
            Formats = DataModelsToObservables.GetFileFormats();

            ResizeTypes = DataModelsToObservables.GetResizeTypes();

            ColorSpaces = DataModelsToObservables.GetColorSpaces();

            ColorDepths = DataModelsToObservables.GetColorDepths();

            CompressionTypes = DataModelsToObservables.GetCompressionTypes();

            ResolutionUnits = DataModelsToObservables.GetResolutionUnits();

            SharpenTypes = DataModelsToObservables.GetSharpenTypes();

            SetExportParameters();
        }


        /// <summary>
        /// Builds the size for one image. It starts from a new child made from that image's
        /// original dimensions and adjusts it by the selected resize type, using the values the
        /// user entered in ResizeParameters. Resize types not handled in the switch leave the child
        /// as its constructor built it.
        /// </summary>
        private ResizeParametersViewModel GetResizeParameters(IExportInformationProvider provider)
        {
            var result = new ResizeParametersViewModel(provider.OriginalImageWidth, provider.OriginalImageHeight);
            switch (SelectedResizeType)
            {
                case Common.Infrastructure.DataModels.Export.Enums.ResizeTypes.FitToWidth:
                case Common.Infrastructure.DataModels.Export.Enums.ResizeTypes.FitToHeight:
                    result.SetResize(SelectedResizeType);
                    // The fit modes carry over only the edge length the user entered.
                    result.EdgeSize = ResizeParameters.EdgeSize;
                    break;

                case Common.Infrastructure.DataModels.Export.Enums.ResizeTypes.LongerEdge:
                    result.SetResize(SelectedResizeType);
                    // The larger of the user's width and height goes on the image's longer side.
                    // For example, entering 2000×1500 gives 2000, so a 4000×3000 image gets Width
                    // 2000 and a 3000×4000 image gets Height 2000. A square image counts as wider.
                    var size = Math.Max(ResizeParameters.Width, ResizeParameters.Height);
                    if (provider.OriginalImageWidth >= provider.OriginalImageHeight)
                        result.Width = size;
                    else
                        result.Height = size;
                    break;

            }
            return result;
        }

        private void SetExportParameters()
        {
            // Defaults come from the saved settings plus the current resize size. Each selection
            // then goes through its setter, so the format also updates the visibility flags and
            // Resolution is clamped. The resize type is always reset to Original rather than read
            // from the defaults.
            _exportParameters = ExportParameters.GetDefaultParameters(CommonSettings.Instance.ExportParameters,
                new IntSize(_resizeParameters.Width, _resizeParameters.Height));
            SelectedFormat = _exportParameters.FileFormat;
            SelectedResizeType = Common.Infrastructure.DataModels.Export.Enums.ResizeTypes.Original;
            SelectedColorSpace = _exportParameters.ColorSpace;
            SelectedColorDepth = _exportParameters.ColorDepth;
            SelectedCompressionType = _exportParameters.CompressionType;
            Resolution = _exportParameters.Resolution;
            SelectedResolutionUnit = _exportParameters.ResolutionUnit;
            SelectedSharpenType = _exportParameters.SharpenType;
            Quality = _exportParameters.Quality;
        }

        #endregion
    }
}
