/*
 * Static helpers: a version check that passes on any non-Windows system or on Windows 10 and
 * later, and an immediate process exit with code 0.
 */
using System;

namespace Common.Infrastructure.Logics
{
    public static class ApplicationHelper
    {
        public static bool IsValidWindowsVersion() => !OperatingSystem.IsWindows() || OperatingSystem.IsWindowsVersionAtLeast(10);

        public static void ForceExit() => Environment.Exit(0);
    }
}
