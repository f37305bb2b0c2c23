/*
 * Builds a fresh collection of value and display-name pairs for each export setting, in the order
 * listed, for the dialog to bind to.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Infrastructure.DataModels.Export.Enums;
using Common.Localizer.Helpers;

namespace Luminar.UI.DataModels
{
    /// <summary>
    /// The export dialog's choices, each with its translated name.
    /// </summary>
    public static class DataModelsToObservables
    {
        /// <summary>
        /// DNG is offered too; ExportParameters maps it to the .dng extension.
        /// </summary>
        public static ObservableCollection<KeyValuePair<FileFormats, string>> GetFileFormats() =>
            Create((FileFormats.Jpeg, "JPEG"), (FileFormats.Png, "PNG"), (FileFormats.Tiff, "TIFF"), (FileFormats.Dng, "DNG"));

        /// <summary>
        /// Only the four primary names are listed; the aliases share these values, so a value set
        /// through an alias still matches one entry.
        /// </summary>
        public static ObservableCollection<KeyValuePair<ResizeTypes, string>> GetResizeTypes() =>
            Create((ResizeTypes.ActualSize, "Actual size"), (ResizeTypes.LongEdge, "Long edge"),
                (ResizeTypes.ShortEdge, "Short edge"), (ResizeTypes.Dimensions, "Dimensions"));

        public static ObservableCollection<KeyValuePair<ColorSpaces, string>> GetColorSpaces() =>
            Create((ColorSpaces.SRgb, "sRGB"), (ColorSpaces.AdobeRgb, "Adobe RGB"), (ColorSpaces.ProPhotoRgb, "ProPhoto RGB"));

        public static ObservableCollection<KeyValuePair<ColorDepths, string>> GetColorDepths() =>
            Create((ColorDepths.Bits8, "8 bits"), (ColorDepths.Bits16, "16 bits"));

        public static ObservableCollection<KeyValuePair<CompressionTypes, string>> GetCompressionTypes() =>
            Create((CompressionTypes.None, "None"), (CompressionTypes.Lzw, "LZW"), (CompressionTypes.Zip, "ZIP"));

        public static ObservableCollection<KeyValuePair<ResolutionUnits, string>> GetResolutionUnits() =>
            Create((ResolutionUnits.PixelsPerInch, "Pixels/inch"), (ResolutionUnits.PixelsPerCentimeter, "Pixels/cm"));

        public static ObservableCollection<KeyValuePair<SharpenTypes, string>> GetSharpenTypes() =>
            Create((SharpenTypes.None, "None"), (SharpenTypes.Low, "Low"), (SharpenTypes.Medium, "Medium"), (SharpenTypes.High, "High"));

        /// <summary>
        /// Each name goes through Translate, which only swaps the application-name token; none of
        /// these names contain it, so they come back as written. Every call returns a new
        /// collection, so two bindings never share one.
        /// </summary>
        private static ObservableCollection<KeyValuePair<T, string>> Create<T>(params (T Key, string Name)[] choices) =>
            new ObservableCollection<KeyValuePair<T, string>>(choices.Select(c => new KeyValuePair<T, string>(c.Key, c.Name.Translate())));
    }
}
