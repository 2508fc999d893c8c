/*
 * Event data holding a program path and its argument string; the constructor fills both, and the
 * properties stay settable afterwards.
 */
using System;

namespace Framework.AppBar
{
    public class ProcEventArgs : EventArgs
    {
        #region "Props"
        private string fileName = null;
        public string FileName
        {
            get { return fileName; }
            set { this.fileName = value; }
        }
        private string arguments = null;
        public string Arguments
        {
            get { return arguments; }
            set { this.arguments = value; }
        }
        #endregion "Props"
        #region "Constructor"
        /// <summary>
        /// Stores both values exactly as passed, with no checks, so either property may be null or
        /// empty.
        /// </summary>
        public ProcEventArgs(string name, string args)
        {
            this.fileName = name;
            this.arguments = args;
        }
        #endregion "Constructor"
    }
}
