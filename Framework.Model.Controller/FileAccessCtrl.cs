/*
 * Gives remote callers file and directory operations by forwarding each call to one
 * Utility_File_Lib instance. It also stores a password and hint on a disk partition reached
 * through a temporary drive letter. SetHiddenPartPassHint picks the first free letter from D:
 * onward, maps it to the partition's device path, rewrites a small text file there, and removes
 * the mapping again. Mounting and unmounting each retry up to five times, one second apart. The
 * remoting lease is made infinite so the object is not dropped while idle.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using Framework.Library;
using Framework.Model.ControllerInterface;
using Framework.Utility.CommonFunctions;

namespace Framework.Model.Controller
{
    public class FileAccessCtrl : MarshalByRefObject ,IFileAccessCtrl
    {
        /// <summary>
        /// One helper per controller; every forwarding method below, and the file steps in
        /// SetHiddenPartPassHint, go through it.
        /// </summary>
        Utility_File_Lib instFileLib = new Utility_File_Lib ();

        public StreamWriter CreateText(string path)
        {
            return instFileLib.CreateText(path);
        }

        public FileStream Open(String path, FileMode mode, FileAccess access, FileShare share)
        {
            return instFileLib.Open(path, mode, access, share);
        }

        public FileStream OpenRead(string path)
        {
            return instFileLib.OpenRead(path);
        }

        public StreamReader OpenText(string path)
        {
            return instFileLib.OpenText(path);
        }

        public FileStream OpenWrite(string path)
        {
            return instFileLib.OpenWrite(path);
        }

        public bool DeleteFile(string path)
        {
            return instFileLib.DeleteFile(path);
        }

        public bool DeleteDIR(string path, bool recursive)
        {
            return instFileLib.DeleteDIR(path, recursive);
        }

        public bool SetHiddenPartPassHint(String szPass, String szHint)
        {
            // Yields the first free letter from D: onward, such as "E:", or "" when D: to Z: are
            // all in use.
            string sDr = GetAvailableDrLetter ();
            string sMntHid = sDr + "\\aimdrs.dat";

            // Without the mapping the path built above points nowhere, so the method stops before
            // touching any file.
            if (!MountHiddenPartition(sDr))
                return false;

            if (File.Exists(sMntHid))
            {
                // A previous run leaves the file read-only, hidden and system, so its attributes
                // are reset to Normal before it is deleted and recreated.
                File.SetAttributes(sMntHid, System.IO.FileAttributes.Normal);
                instFileLib.DeleteFile(sMntHid);
            }

            StreamWriter s;
            s = instFileLib.CreateText(sMntHid);
            s.Close();
            s = instFileLib.CreateText(sMntHid);
            // Writes a one-section INI-style file: a [MyData] header, then the password after PD=
            // and the hint after HT=, both as plain text.
            s.WriteLine("[MyData]");
            s.WriteLine("PD=" + szPass);
            s.WriteLine("HT=" + szHint);
            s.Close();
            File.SetAttributes(sMntHid,
                FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);

            // The unmount result is not checked; true is returned once the file is written, even
            // if the letter stays mapped.
            UnMountHiddenPartition(sDr);
            return true;
        }

        /// <summary>
        /// Tries DefineDosDevice at most five times and sleeps one second after each failure,
        /// including the last one, so a complete failure costs about five seconds.
        /// </summary>
        private static bool MountHiddenPartition(string szDr)
        {
            bool bRet = false;
            int nLoop = 0;

            do
            {
                bRet = Win32Lib.DefineDosDevice(0x01, szDr, @"\Device\Harddisk0\Partition1");
                if (!bRet)
                    Thread.Sleep(1000);
                ++nLoop;
            } while (!bRet && nLoop < 5);

            return bRet;
        }

        private string GetAvailableDrLetter()
        {
            // GetLogicalDrives returns a bitmask with bit 0 for A:, bit 1 for B: and so on; a
            // clear bit means that letter is free.
            uint uLD = Win32Lib.GetLogicalDrives();
            string szDr = "";

            char cDos = 'D';
            int i;
            // Scanning starts at bit 3 with cDos at 'D', and both advance together. Example: with
            // A:, C: and D: in use (bits 0, 2 and 3 set), bit 3 is set so cDos moves to 'E'; bit 4
            // is clear, so the result is "E:".
            for (i = 3;
                i < 26;
                i++)
            {
                if (((uLD >> i) & 0x01) == 0x00)
                {
                    szDr = cDos.ToString();
                    break;
                }
                ++cDos;
            }
            szDr = szDr + ":";
            // Reaching 26 means no free letter was found, so the ":" appended just above is
            // discarded and "" is returned.
            if (i == 26) szDr = "";

            return szDr;
        }

        public bool UnMountHiddenPartition(string m_szTmpHid)
        {
            bool bRet = false;
            int nLoop = 0;

            // An empty letter skips the loop entirely and returns false.
            if (m_szTmpHid.Length != 0)
            {
                do
                {
                    // Uses the same device path as MountHiddenPartition, with flags that remove
                    // the mapping; success leaves the loop at once without a further sleep.
                    bRet = Win32Lib.DefineDosDevice(0x07, m_szTmpHid, @"\Device\Harddisk0\Partition1");
                    if (!bRet)
                        Thread.Sleep(1000);
                    else
                        break;
                    ++nLoop;
                } while (!bRet && nLoop < 5);
            }

            return bRet;
        }

        public override object InitializeLifetimeService()
        {
            // A zero initial lease time gives the remoted object an infinite lease, so remoting
            // never disconnects it for being idle.
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }
    }
}
