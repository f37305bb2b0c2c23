/*
 * Decides whether a save to a path may go ahead, asking about files that already exist. An
 * ApplyToAll answer is stored and reused for later existing files until ResetToDefault clears it.
 */
using System.IO;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Interfaces.Dialogs;
using Luminar.UI.Dialogs;

namespace Luminar.UI.Helpers
{
    public class PathValidator : IPathValidator
    {
        private readonly IFileOverwriteDialog _fileOverwriteDialog;
        /// <summary>
        /// Null means no remembered answer. Set only when an answer carries the ApplyToAll flag.
        /// </summary>
        private FileOverwriteEnum? _answerForAll;

        public PathValidator()
        {
            _fileOverwriteDialog = new FileOverwriteDialog();
        }

        public PathValidator(IFileOverwriteDialog fileOverwriteDialog)
        {
            _fileOverwriteDialog = fileOverwriteDialog;
        }

        public void ResetToDefault()
        {
            _answerForAll = null;
        }

        /// <summary>
        /// A path whose file exists is asked about: overwrite it, skip it or keep both under a free name.
        /// </summary>
        public bool ValidatePath(string path, out string validPath)
        {
            validPath = path;
            // A path with no existing file is accepted as is, without asking.
            if (!File.Exists(path))
            {
                return true;
            }

            // A remembered answer skips the dialog. The dialog always offers apply-to-all.
            FileOverwriteEnum answer = _answerForAll ?? _fileOverwriteDialog.ShowDialog(Path.GetFileName(path), true);
            if (answer.HasFlag(FileOverwriteEnum.ApplyToAll))
            {
                _answerForAll = answer;
            }

            if (answer.HasFlag(FileOverwriteEnum.KeepBoth))
            {
                // KeepBoth redirects the save to a numbered sibling path instead of the original.
                validPath = GetFreePath(path);
            }

            // Overwrite or KeepBoth means proceed. Any other answer, including Cancel, returns
            // false while validPath still holds the original path.
            return answer.HasFlag(FileOverwriteEnum.Overwrite) || answer.HasFlag(FileOverwriteEnum.KeepBoth);
        }

        private static string GetFreePath(string path)
        {
            // For "C:\pics\photo.jpg", the candidates are "C:\pics\photo_1.jpg", then
            // "photo_2.jpg", and so on until a name is not taken.
            string start = Path.Combine(Path.GetDirectoryName(path) ?? string.Empty, Path.GetFileNameWithoutExtension(path));
            string extension = Path.GetExtension(path);
            string freePath;
            int i = 1;
            do
            {
                freePath = start + "_" + i++ + extension;
            }
            while (File.Exists(freePath));

            return freePath;
        }
    }
}
