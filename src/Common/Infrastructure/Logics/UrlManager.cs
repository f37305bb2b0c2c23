/*
 * Opens a URL through the operating system shell, so the system's default handler for that URL
 * receives it.
 */
using System.Diagnostics;

namespace Common.Infrastructure.Logics
{
    public static class UrlManager
    {
        public static void OpenUrl(string url) => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
    }
}
