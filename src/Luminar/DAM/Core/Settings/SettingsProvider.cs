namespace Luminar.DAM.Core.Settings
{
    public static class SettingsProvider
    {
        /// <summary>
        /// The program's DAM settings; set by the program at start-up.
        /// </summary>
        public static IDAMSettings DAMSettings { get; set; }
    }
}
