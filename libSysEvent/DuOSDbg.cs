/*
 * Routes the library's diagnostic messages either to the Windows event log under the product name
 * or to a SysEvent.log text file, filtering them by a severity threshold. The Ubus code reaches it
 * through the lazily created shared instance sDdbg, whose constructor sets the threshold to
 * warnings and the sink to the event log, so by default only errors and warnings are written. The
 * threshold and sink live in static fields, so constructing any further instance resets them for
 * every caller.
 */
using System;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;

namespace libSysEvent
{
    /// <summary>
    /// Holds the vendor and product names that build the registry key for the log directory and
    /// name the event log source.
    /// </summary>
    public class GlobalVariables
    {
        public GlobalVariables()
        { }

        public static string vendorName = "JALBEVIO";
        public static string productName = "DuOS";
    }

    public class DuOSDbg
    {
        private static DuOSDbg Ddbg;
        public static string path;
        public static EventLog evtlog;

        /// <summary>
        /// Highest severity number that still gets logged; lower numbers are more severe, so a
        /// threshold of 2 passes errors (1) and warnings (2) and drops info and debug.
        /// </summary>
        public static int G_ERR_LEVEL;
        public static int G_LOG_TYPE; // 1 - System.Diagnostics, 2 - Text File

        /// <summary>
        /// Severity numbers passed to DuOSLog, from most severe (1) to most verbose (4).
        /// </summary>
        public int DUOS_ERR = 1;
        public int DUOS_WARN = 2;
        public int DUOS_INFO = 3;
        public int DUOS_DBG = 4;

        public int LOG_MODE_SYSTEM = 1;
        public int LOG_MODE_FILE = 2;

        public DuOSDbg()
        {
            G_ERR_LEVEL = DUOS_WARN;
            G_LOG_TYPE = LOG_MODE_SYSTEM;
            if (G_LOG_TYPE == LOG_MODE_FILE)
            {
                // Reads UserDataDir from the vendor and product key under HKEY_LOCAL_MACHINE, and
                // the log file is placed in that directory.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + (GlobalVariables.vendorName) + @"\\" + (GlobalVariables.productName));

                path = ((string)regKey.GetValue("UserDataDir")) + @"\SysEvent.log";
            }
            else
            {
                // Entries are written with the product name as their event source.
                evtlog = new System.Diagnostics.EventLog();
                evtlog.Source = GlobalVariables.productName;
            }
        }

        ~DuOSDbg()
        {
        }

        /// <summary>
        /// Retrieves a singleton instance of the DuOSDbg class.
        /// </summary>
        public static DuOSDbg sDdbg
        {
            get { 
                if (Ddbg == null)
                {
                    Ddbg = new DuOSDbg();
                }
                return Ddbg;
            }
        }
        /// <summary>
        /// Drops a message whose level number is above G_ERR_LEVEL, otherwise appends it as one
        /// line to the file or writes an event log entry; any exception is printed to the console
        /// instead of being thrown to the caller.
        /// </summary>
        public void DuOSLog(int ERR_LEVEL, string msg)
        {
            if (G_ERR_LEVEL >= ERR_LEVEL)
            {
                try
                {
                    if (G_LOG_TYPE == LOG_MODE_FILE)
                    {
                        System.IO.File.AppendAllText(path, msg + Environment.NewLine);
                    }
                    else
                    {
                        switch (ERR_LEVEL)
                        {
                            case 1:
                                evtlog.WriteEntry(msg, EventLogEntryType.Error);
                                break;
                            case 2:
                                evtlog.WriteEntry(msg, EventLogEntryType.Warning);
                                break;
                            case 3:
                                evtlog.WriteEntry(msg, EventLogEntryType.Information);
                                break;
                            // Level 4 and any unknown level are written as errors; with the
                            // default threshold of 2 they never reach this switch.
                            default:
                                evtlog.WriteEntry(msg, EventLogEntryType.Error);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception " + e);
                }
            }
        }

        /// <summary>
        /// Changes the static threshold for every user of this class; for example 4 lets debug
        /// messages through.
        /// </summary>
        public void DuOSLog_Level_Change(int level)
        {
            G_ERR_LEVEL = level;
        }
    }
}
