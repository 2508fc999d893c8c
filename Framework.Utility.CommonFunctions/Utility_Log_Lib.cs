/*
 * Wraps log4net for the eAPs. The first logger constructed rewrites the configuration file behind
 * its StreamWriter and builds the shared repository from it. Later constructors reuse that
 * repository and ignore their writer. Each logger gets its own level from its severity, and the
 * root level ALL leaves the filtering to the loggers.
 */
using System.IO;
using System.Security;
using Framework.Library.Enum;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Repository;

namespace Framework.Utility.CommonFunctions
{
    /// <summary>
    /// Logging through log4net. The first logger writes the log4net configuration into the
    /// StreamWriter it is handed (a file) and configures log4net from it: every message goes to
    /// Framework.log beside that file. Each logger writes the messages at or above its severity.
    /// </summary>
    public class Utility_Log_Lib
    {
        private static readonly object configLock = new object();
        /// <summary>
        /// Shared by every logger. It is set once, under configLock.
        /// </summary>
        private static ILoggerRepository repository = null;
        private readonly ILog log;

        public Utility_Log_Lib(LogSeverityLevel logSeverity, string loggerName, StreamWriter configWriter)
        {
            lock (configLock)
            {
                // Only the first constructor's configWriter is used.
                if (repository == null)
                {
                    repository = Configure(configWriter);
                }
            }
            // Same logger name, same logger: the level set last applies to all holders.
            log = LogManager.GetLogger(repository.Name, loggerName);
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = ToLevel(logSeverity);
        }

        public Utility_Log_Lib(string loggerName, StreamWriter configWriter)
            : this(LogSeverityLevel.Debug, loggerName, configWriter)
        {
        }

        /// <summary>
        /// Writes the message when its severity is at or above the logger's
        /// </summary>
        public void Log(LogSeverityLevel severity, string message)
        {
            // The logger's level decides whether the message is written.
            log.Logger.Log(typeof(Utility_Log_Lib), ToLevel(severity), message, null);
        }

        private static ILoggerRepository Configure(StreamWriter configWriter)
        {
            // The writer must wrap a FileStream, since its file name is what log4net reads back.
            string configFile = ((FileStream)configWriter.BaseStream).Name;
            // With the configuration file at C:\X\log.config, the log goes to C:\X\Framework.log.
            string logFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(configFile)), "Framework.log");

            // Empties the file first so that no earlier content trails the new configuration.
            configWriter.BaseStream.SetLength(0);
            configWriter.Write(
                "<log4net>" +
                "<appender name=\"file\" type=\"log4net.Appender.FileAppender\">" +
                "<file value=\"" + SecurityElement.Escape(logFile) + "\" />" +
                "<appendToFile value=\"true\" />" +
                "<lockingModel type=\"log4net.Appender.FileAppender+MinimalLock\" />" +
                "<layout type=\"log4net.Layout.PatternLayout\">" +
                "<conversionPattern value=\"%date [%thread] %-5level %logger - %message%newline\" />" +
                "</layout>" +
                "</appender>" +
                "<root><level value=\"ALL\" /><appender-ref ref=\"file\" /></root>" +
                "</log4net>");
            // Flushed so that XmlConfigurator finds the full text on disk.
            configWriter.Flush();

            ILoggerRepository created = LogManager.CreateRepository("Framework.Utility");
            // MinimalLock opens the log file only while writing, and appendToFile keeps earlier
            // runs.
            XmlConfigurator.Configure(created, new FileInfo(configFile));
            return created;
        }

        private static Level ToLevel(LogSeverityLevel severity)
        {
            switch (severity)
            {
                case LogSeverityLevel.Info:
                    return Level.Info;
                case LogSeverityLevel.Warn:
                    return Level.Warn;
                case LogSeverityLevel.Error:
                    return Level.Error;
                case LogSeverityLevel.Fatal:
                    return Level.Fatal;
                // Debug and any unmapped severity both become Debug.
                default:
                    return Level.Debug;
            }
        }
    }
}
