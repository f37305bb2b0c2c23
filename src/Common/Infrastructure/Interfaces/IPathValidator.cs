namespace Common.Infrastructure.Interfaces
{
    public interface IPathValidator
    {
        /// <summary>
        /// Forgets the answer that was applied to all files.
        /// </summary>
        void ResetToDefault();

        /// <summary>
        /// Tells whether a file may be written at the path, and at which path.
        /// </summary>
        bool ValidatePath(string path, out string validPath);
    }
}
