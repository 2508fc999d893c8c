using System;

namespace Framework.Library.Struct
{
    /// <summary>
    /// A program to start: its file, working folder and arguments
    /// </summary>
    [Serializable]
    public struct ProcessParam
    {
        public string FileName;
        public string WorkingDirectory;
        public string Arguments;
    }
}
