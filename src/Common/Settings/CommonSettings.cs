using Common.Files.Export;

namespace Common.Settings
{
    public class CommonSettings
    {
        public static CommonSettings Instance { get; } = new CommonSettings();

        /// <summary>
        /// The parameters of the last export, or the defaults before the first one.
        /// </summary>
        public ExportParameters ExportParameters { get; private set; } = new ExportParameters();

        public void SaveExportParameters(ExportParameters parameters)
        {
            ExportParameters = parameters;
        }
    }
}
