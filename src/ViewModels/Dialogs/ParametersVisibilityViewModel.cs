/*
 * Holds the visibility flags for the export dialog's controls. SetFormat maps a file format to
 * three of them: Jpeg and Png show quality and resolution, Tiff shows the TIFF-only options and
 * resolution, and Dng or any other format hides all three. ParametersViewModel sets
 * IsSingleImageParametersVisible separately. The color space, resize and sharpen flags are always
 * true.
 */
using Common.Infrastructure.DataModels.Export.Enums;
using Common.MVVM;

namespace Luminar.UI.ViewModels.Dialogs
{
    public class ParametersVisibilityViewModel : ObservableItem
    {
        private bool _isQualityVisible;
        private bool _isPropertiesForTiffFormatVisible;
        private bool _isResolutionVisible;
        private bool _isSingleImageParametersVisible;

        public bool IsQualityVisible
        {
            get => _isQualityVisible;
            set => SetProperty(ref _isQualityVisible, value);
        }
        public bool IsPropertiesForTiffFormatVisible
        {
            get => _isPropertiesForTiffFormatVisible;
            set => SetProperty(ref _isPropertiesForTiffFormatVisible, value);
        }
        public bool IsResolutionVisible
        {
            get => _isResolutionVisible;
            set => SetProperty(ref _isResolutionVisible, value);
        }
        public bool IsSingleImageParametersVisible
        {
            get => _isSingleImageParametersVisible;
            set => SetProperty(ref _isSingleImageParametersVisible, value);
        }
        /// <summary>
        /// These getters are fixed and have no setter, so they never need a change notification.
        /// </summary>
        public bool IsColorSpaceVisible
        {
            get => true;
        }
        public bool IsResizeVisible
        {
            get => true;
        }
        public bool IsSharpenVisible
        {
            get => true;
        }

        public void SetFormat(FileFormats fileFormat)
        {
            switch (fileFormat)
            {
                case FileFormats.Jpeg:
                case FileFormats.Png:
                    SetValues(true, false, true);
                    break;
                case FileFormats.Dng:
                    SetValues(false, false, false);
                    break;
                case FileFormats.Tiff:
                    SetValues(false, true, true);
                    break;
                default:
                    SetValues(false, false, false);
                    break;
            }
        }

        /// <summary>
        /// Public, so callers can set the three flags directly; a later SetFormat call overwrites
        /// them.
        /// </summary>
        public void SetValues(bool isQualityVisible, bool isPropertiesForTiffFormatVisible, bool isResolutionVisible)
        {
            IsQualityVisible = isQualityVisible;
            IsPropertiesForTiffFormatVisible = isPropertiesForTiffFormatVisible;
            IsResolutionVisible = isResolutionVisible;
        }
    }
}
