/*
 * Carries one queued notification as a serializable value, so it can cross a remoting boundary:
 * its session, text, icon, the program, folder and arguments its click starts, and its severity as
 * a plain int.
 */
using System;

namespace Framework.Library.Struct
{
    /// <summary>
    /// A notification waiting to be dispatched, with the program its click starts
    /// </summary>
    [Serializable]
    public struct NotificationMessage
    {
        public uint SessionId;
        public string Message;
        public string IconPath;
        public string AppPath;
        public string WorkPath;
        public string Argument;
        public int Severity;

        /// <summary>
        /// Copies each argument into the field of the same name.
        /// </summary>
        public NotificationMessage(uint sessionId, string message, string iconPath, string appPath, string workPath, string argument, int severity)
        {
            SessionId = sessionId;
            Message = message;
            IconPath = iconPath;
            AppPath = appPath;
            WorkPath = workPath;
            Argument = argument;
            Severity = severity;
        }
    }
}
