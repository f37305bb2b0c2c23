using System;

namespace Common.Core.Containers.AppStorages
{
    public static class AppSettings
    {
        /// <summary>
        /// The program's icon, shown in the headers of the dialogs; set by the program at start-up.
        /// </summary>
        public static Uri AppIconUri { get; set; }
    }
}
