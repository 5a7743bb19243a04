using System;
using System.Diagnostics;

namespace TelriTia
{
    /// <summary>
    /// Debug trace of the navigation (menu handlers, page disposal), written to the log only
    /// when the DEBUG setting is on; optionally with the memory in use, to follow leaks between
    /// pages.
    /// </summary>
    public static class DebugInfo
    {
        public static void LogDebugInfo(string info, bool withMemoryInfo = false)
        {
            if (!TelriTia.Properties.Settings.Default.DEBUG)
                return;

            if (withMemoryInfo)
            {
                long managed = GC.GetTotalMemory(false);
                long workingSet;
                using (Process proc = Process.GetCurrentProcess())
                {
                    workingSet = proc.WorkingSet64;
                }
                info += string.Format(" [managed {0} KB, working set {1} KB]", managed / 1024, workingSet / 1024);
            }

            App.LOGGER.Info(info);
        }
    }
}
