using System;
using System.IO;

namespace Framework.Utility.CommonFunctions
{
    /// <summary>
    /// File work of the eAPs, done locally or by the service's FileAccessCtrl
    /// </summary>
    public class Utility_File_Lib
    {
        public StreamWriter CreateText(string path)
        {
            return File.CreateText(path);
        }

        public FileStream Open(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return File.Open(path, mode, access, share);
        }

        public FileStream OpenRead(string path)
        {
            return File.OpenRead(path);
        }

        public StreamReader OpenText(string path)
        {
            return File.OpenText(path);
        }

        public FileStream OpenWrite(string path)
        {
            return File.OpenWrite(path);
        }

        /// <summary>True when the file was there and is deleted</summary>
        public bool DeleteFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return false;
                }
                File.Delete(path);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>True when the folder was there and is deleted (with its content when recursive)</summary>
        public bool DeleteDIR(string path, bool recursive)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    return false;
                }
                Directory.Delete(path, recursive);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
