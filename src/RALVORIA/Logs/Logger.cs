/*
 * Configures log4net for an application and gives access to what it logged. Setup sets the
 * application name, picks the log folder, and attaches a size-rolling file appender followed by an
 * in-memory appender to the root logger, with the level taken from the DebugLevel setting.
 * ReadAllText and EmailToLog shut the repository down to flush the file, use the file, then call
 * Setup again, while ReadLog drains the memory appender. Folder and file name derive from
 * ApplicationName, so Setup should run before any path property is read.
 */
using log4net;
using log4net.Core;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using RALVORIA.Email;
using System.Windows.Forms;


namespace RALVORIA.Logs
{
    public static class Logger
    {
        /// <summary>
        /// Cached log folder; once set, by Setup's Path argument or by the first LogPath read, it
        /// is kept for the life of the process.
        /// </summary>
        private static string m_LogPath = null;

        public static string LogFileName
        {
            get
            {
                if (ApplicationName == null)
                    return Utility.AssemblyTitle + ".log";
                else
                    return ApplicationName + ".log";
            }
        }

        public static string ApplicationName { get; set; }

        /// <summary>
        /// The first read builds a Logs folder under LocalStorage's directory for ApplicationName
        /// and caches it, so a later change to ApplicationName does not move the folder.
        /// </summary>
        public static string LogPath
        {
            get
            {
                if (m_LogPath == null)
                {
                    m_LogPath = Path.Combine(LocalStorage.GetLocalDirectory(ApplicationName), @"Logs");
                   
                }

                return m_LogPath; 
            }
        }

        public static string LogFullName
        {
            get { return  Path.Combine(LogPath,LogFileName); }
        }

        /// <summary>
        /// A non-null Path takes effect even after LogPath was cached, and later calls from
        /// EmailToLog and ReadAllText pass no path, so the cached folder is kept.
        /// </summary>
        public static void Setup(string applicationName, string Path=null)
        {
            ApplicationName = applicationName;
            if(Path!= null) m_LogPath=Path;

            // log setup
            if (!Directory.Exists(LogPath)) Directory.CreateDirectory(LogPath);
            var hierarchy = (Hierarchy)LogManager.GetRepository();

            //setup a message layout
            var plainLayout = new log4net.Layout.PatternLayout();
            plainLayout.ConversionPattern = "%date %-5level %logger - %message%newline";
            plainLayout.ActivateOptions();

            //setup the rolling log
            var rollingLogAppender = new RollingFileAppender();
            rollingLogAppender.AppendToFile = true;
            rollingLogAppender.File = LogFullName;
            rollingLogAppender.Layout = plainLayout;
            // With 10MB files and eight backups, up to nine files of about 10MB each exist: the
            // live file plus eight rolled copies.
            rollingLogAppender.MaxSizeRollBackups = 8; // maximum number of backup files that are kept before the oldest is erased.
            rollingLogAppender.MaximumFileSize = "10MB";
            rollingLogAppender.RollingStyle = RollingFileAppender.RollingMode.Size;
            rollingLogAppender.StaticLogFileName = true;
            rollingLogAppender.ActivateOptions();
            hierarchy.Root.AddAppender(rollingLogAppender);

            var memoryAppender = new MemoryAppender();
            // ReadLog finds this appender by position, so it must stay the second appender added
            // to the root.
            memoryAppender.Name = LogFileName;
            hierarchy.Root.AddAppender(memoryAppender);

            hierarchy.Root.Level = Level.All;

            //override BUT only limit this..it can never be higher
            if (ConfigurationManager.AppSettings["DebugLevel"] != null)
            {
                // Matching is case-insensitive through ToLower; an unrecognized value leaves the
                // level at All.
                switch (ConfigurationManager.AppSettings["DebugLevel"].ToLower())
                {
                    case "alert":
                        hierarchy.Root.Level = Level.Alert;
                        break;
                    case "all":
                        hierarchy.Root.Level = Level.All;
                        break;
                    case "critical":
                        hierarchy.Root.Level = Level.Critical;
                        break;
                    case "debug":
                        hierarchy.Root.Level = Level.Debug;
                        break;
                    case "emergency":
                        hierarchy.Root.Level = Level.Emergency;
                        break;
                    case "error":
                        hierarchy.Root.Level = Level.Error;
                        break;
                    case "fatal":
                        hierarchy.Root.Level = Level.Fatal;
                        break;
                    case "info":
                        hierarchy.Root.Level = Level.Info;
                        break;
                    case "notice":
                        hierarchy.Root.Level = Level.Notice;
                        break;
                    case "off":
                        hierarchy.Root.Level = Level.Off;
                        break;
                    case "severe":
                        hierarchy.Root.Level = Level.Severe;
                        break;
                    case "warn":
                        hierarchy.Root.Level = Level.Warn;
                        break;

                }
                
            }

            hierarchy.Configured = true;
        }

        #region log access

        public static void EmailToLog()
        {
            if(!Utility.IsInternetAvailable())
            {
                MessageBox.Show("Internet Connection NOT available.");            
            }
            else
            {
                // shutdown the logger before we copy it, this will flush the log to disk. after we send, re-init the logger
                LogManager.GetRepository().Shutdown();
                // Setup runs in finally so logging resumes even when sending fails; the log goes
                // through the overload that reads server and recipient from configuration.
                try { SMTPMail.SendMail(LogFullName); }
                finally { Logger.Setup(ApplicationName); }
            }
        }

        public static string ReadAllText()
        {
            string strLogContent = string.Empty;

            // When no log file exists the repository is left running and an empty string is
            // returned.
            if (File.Exists(LogFullName))
            {
                try
                {
                    // shutdown the logger before we read it, this will flush the log to disk
                    LogManager.GetRepository().Shutdown();
                    strLogContent = File.ReadAllText(LogFullName);
                }
                finally
                {
                    // reinitialize the logger
                    Logger.Setup(ApplicationName);
                }
            }

            return strLogContent;
        }

        public static List<LogInfo> ReadLog()
        {
            var list = new List<LogInfo>();
            var appender = (MemoryAppender)LogManager.GetRepository().GetAppenders()[1]; // need [1] because [0] is rolling log mem appender not log viewer
            LoggingEvent[] events = appender.GetEvents();
            if (events != null && events.Length > 0)
            {
                // Clearing right after GetEvents means each call returns only events logged since
                // the previous call.
                appender.Clear();
                foreach (LoggingEvent e in events)
                {
                    var info = new LogInfo();
                    info.Message = e.RenderedMessage;
                    info.TimeStamp = e.TimeStamp;
                    info.Level = e.Level.ToString();
                    info.Component = e.LoggerName;
                    list.Add(info);
                }
            }

            return list;
        }
        #endregion
    }
}
