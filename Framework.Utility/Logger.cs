/*
 * Builds loggers on the log library base class, handing every instance the same static writer over
 * LogConfigTemp.xml.
 */
namespace Framework.Utility
{
	using System.IO;
	using Framework.Library.Enum;
	using Framework.Utility.CommonFunctions;

	/// <summary>
	/// Summary description for Logger.
	/// </summary>
	public class Logger : Utility_Log_Lib
	{
		/// <summary>
		/// Created on first use of the type, in the working directory, replacing any existing file.
		/// </summary>
		static StreamWriter sw = System.IO.File.CreateText(@"LogConfigTemp.xml");

		public Logger(LogSeverityLevel logSeverity, string loggerName) : base(logSeverity, loggerName, sw)
		{

		}

        public Logger(string loggerName) : base(loggerName, sw)
        {
        }
	}
}
