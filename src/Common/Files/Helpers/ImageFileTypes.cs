/*
 * Builds open-file-dialog filters of the form "name|*.ext1;*.ext2". A filter covers either all
 * supported textures or all images, which are the textures plus raw and HEIF extensions. Document
 * extensions can be appended, or a filter can cover one given extension.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Localizer.Helpers;

namespace Common.Files.Helpers
{
    public static class ImageFileTypes
    {
        private static readonly string[] _textureExtensions = { ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".bmp" };

        private static readonly string[] _imageExtensions = _textureExtensions.Concat(new[]
        {
            ".heic", ".heif", ".dng", ".cr2", ".cr3", ".nef", ".arw", ".orf", ".rw2", ".raf", ".pef", ".srw"
        }).ToArray();

        public static string GetExtensionFilterForOpenFileDialog(bool isTexture, bool withDocuments = false, params string[] documentExtensions)
        {
            var extensions = isTexture ? _textureExtensions : _imageExtensions;
            // documentExtensions are ignored unless withDocuments is true.
            if (withDocuments)
            {
                extensions = extensions.Concat(documentExtensions).ToArray();
            }

            return GetFilter("All supported files".Translate(), extensions);
        }

        public static string GetExtensionFilterForOpenFileDialog(string fileExtension)
        {
            // For ".png" the name is "PNG" and the filter "PNG|*.png"; "png" gives the same.
            return GetFilter(fileExtension.TrimStart('.').ToUpperInvariant(), new[] { fileExtension });
        }

        private static string GetFilter(string name, IEnumerable<string> extensions)
        {
            // TrimStart lets extensions come with or without a dot: "xyz" and ".xyz" both give
            // "*.xyz".
            return $"{name}|{string.Join(";", extensions.Select(extension => "*." + extension.TrimStart('.')))}";
        }
    }
}
