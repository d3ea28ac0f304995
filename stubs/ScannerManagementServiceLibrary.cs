// Plain stand-in for ScannerManagementServiceLibrary, the maker's logging library, which can't be
// had. CWrilteLog appends timestamped lines to WifiConnectionTool.log in the temp folder;
// CeiInfoLog stands for the maker's native log-settings dialog and only asks whether debug
// entries are to be written.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ScannerManagementServiceLibrary
{
    public enum CEIINFO_LOGTYPE
    {
        CEIINFOLOG_ERROR,
        CEIINFOLOG_DEBUG
    }

    public class CWrilteLog
    {
        internal static readonly string LogPath = Path.Combine(Path.GetTempPath(), "WifiConnectionTool.log");
        private static readonly object s_lock = new object();

        /// <summary>
        /// Appends one timestamped line. Debug lines are written only while the log settings say so.
        /// </summary>
        public void WRITELOG(string className, string methodName, string message, CEIINFO_LOGTYPE type)
        {
            bool isDebug = type == CEIINFO_LOGTYPE.CEIINFOLOG_DEBUG;
            if (isDebug && !CeiInfoLog.IsDebugOn)
            {
                return;
            }

            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}.{3}: {4}{5}",
                                        DateTime.Now, isDebug ? "DEBUG" : "ERROR", className, methodName, message, Environment.NewLine);
            lock (s_lock)
            {
                File.AppendAllText(LogPath, line);
            }
        }
    }

    public class CeiInfoLog
    {
        /// <summary>
        /// The dialog's answer: while this file exists, debug entries are written.
        /// </summary>
        private static readonly string s_debugOnPath = CWrilteLog.LogPath + ".debug";

        internal static bool IsDebugOn
        {
            get { return File.Exists(s_debugOnPath); }
        }

        /// <summary>
        /// The stand-in's own file, so that the Log settings menu is offered.
        /// </summary>
        public string ceiInfoLogDllPath()
        {
            return typeof(CeiInfoLog).Assembly.Location;
        }

        /// <summary>
        /// Asks, owned by hWndParent, whether debug entries are to be written, and keeps the answer.
        /// </summary>
        public void ShowDialog(IntPtr hInstance, IntPtr hWndParent, ushort langId)
        {
            const uint MB_YESNO = 0x4, MB_ICONQUESTION = 0x20;
            const int IDYES = 6;

            string text = "Write debug entries to the log?\n" + CWrilteLog.LogPath;
            if (MessageBox(hWndParent, text, "Log settings", MB_YESNO | MB_ICONQUESTION) == IDYES)
            {
                File.WriteAllText(s_debugOnPath, "");
            }
            else
            {
                File.Delete(s_debugOnPath);
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int MessageBox(IntPtr hWnd, string text, string caption, uint type);
    }
}
