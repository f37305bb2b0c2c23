using System;
using System.IO;
using System.Linq;
using Common.ImageProcessing.Primitives;
using Common.Infrastructure.DataModels.Export.Enums;
using Size = System.Drawing.Size;

namespace Common.Files.Export
{
    public class ExportParameters
    {
        private static readonly (string Extension, FileFormats Format)[] _extensions =
        {
            (".jpg", FileFormats.Jpeg), (".jpeg", FileFormats.Jpeg), (".png", FileFormats.Png),
            (".tif", FileFormats.Tiff), (".tiff", FileFormats.Tiff), (".dng", FileFormats.Dng)
        };

        private string _fileExtension;

        public string ExportFileDirectoryPath { get; set; }
        public string ExportFileName { get; set; }
        public FileFormats FileFormat { get; set; }
        public ColorSpaces ColorSpace { get; set; }
        public ColorDepths ColorDepth { get; set; }
        public CompressionTypes CompressionType { get; set; }
        public SharpenTypes SharpenType { get; set; }
        public ResizeTypes ResizeType { get; set; }
        public ResolutionUnits ResolutionUnit { get; set; }
        public int Resolution { get; set; } = 300;
        public double Quality { get; set; } = 100;
        public int Width { get; set; }
        public int Height { get; set; }
        public string FilePathOriginalMiddle { get; set; }
        public FlipRotateInfo FlipRotateInfo { get; set; }

        /// <summary>
        /// The folder, the name and the format's extension (the extension that the path was given with, when it names the same format).
        /// </summary>
        public string ExportFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(ExportFileName))
                {
                    return null;
                }

                string extension = GetFormat(_fileExtension) == FileFormat
                    ? _fileExtension
                    : _extensions.First(e => e.Format == FileFormat).Extension;
                return Path.Combine(ExportFileDirectoryPath ?? string.Empty, ExportFileName + extension);
            }
            set
            {
                ExportFileDirectoryPath = Path.GetDirectoryName(value);
                SetFileName(value);
                _fileExtension = Path.GetExtension(value);
            }
        }

        public void SetFileName(string path)
        {
            ExportFileName = Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// The saved parameters for an image of the given size.
        /// </summary>
        public static ExportParameters GetDefaultParameters(ExportParameters savedParameters, IntSize size)
        {
            var parameters = (ExportParameters)savedParameters.MemberwiseClone();
            parameters.Width = size.Width;
            parameters.Height = size.Height;
            return parameters;
        }

        /// <summary>
        /// What a plug-in host gets back: the image at its own size, as a 16-bit TIFF.
        /// </summary>
        public static ExportParameters GetPluginParameters(Size size)
        {
            return new ExportParameters
            {
                FileFormat = FileFormats.Tiff,
                ColorDepth = ColorDepths.Bits16,
                ResizeType = ResizeTypes.ActualSize,
                Width = size.Width,
                Height = size.Height
            };
        }

        /// <summary>
        /// The format that the plug-in's file is written in: the one its extension names, else TIFF.
        /// </summary>
        public static FileFormats GetPluginFileFormat(string filePath)
        {
            return GetFormat(Path.GetExtension(filePath)) ?? FileFormats.Tiff;
        }

        /// <summary>
        /// The folder to export to when the last one is unknown or gone: the user's pictures.
        /// </summary>
        public static string GetFallbackDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        private static FileFormats? GetFormat(string extension)
        {
            return _extensions
                .Where(e => string.Equals(e.Extension, extension, StringComparison.OrdinalIgnoreCase))
                .Select(e => (FileFormats?)e.Format)
                .FirstOrDefault();
        }
    }
}
