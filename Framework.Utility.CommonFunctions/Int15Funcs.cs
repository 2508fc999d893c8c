/*
 * Maps each BIOS function onto a numbered item that the int15.dll exports read and write as byte
 * arrays. Read trims the buffer to the length the driver reports, and Write succeeds only when the
 * driver returns 0. Flags are stored as one byte, passwords and the asset tag as ASCII, and the
 * boot sequence as a fixed 16-byte block. Enabling the OBR event starts a thread-pool timer that
 * polls the OBR state and raises OnOBRPushedEvent on each change from zero to non-zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Framework.Library.Enum;

namespace Framework.Utility.CommonFunctions
{
    /// <summary>
    /// The BIOS functions over the BIOS driver (int15.dll), whose items are read and written as bytes
    /// </summary>
    internal class Int15Funcs : Int15Interface
    {
        /// <summary>The BIOS items the driver reads and writes</summary>
        private enum BiosItem
        {
            UserPassword = 0,
            SupervisorPassword = 1,
            UserPasswordEnabled = 2,
            SupervisorPasswordEnabled = 3,
            BootSequence = 4,
            AssetTag = 5,
            FastBoot = 6,
            D2D = 7,
            OBRState = 8,
            OBREvent = 9,
            /// <summary>
            /// Base numbers for the serial and parallel ports; the port index is added to them, so
            /// serial index 2 reads item 18.
            /// </summary>
            SerialPort = 16,
            ParallelPort = 32
        }

        /// <summary>
        /// Size of the buffer every Read hands the driver.
        /// </summary>
        private const int ItemSize = 64;
        private const int BootSequenceLength = 16;
        private const byte BootSequenceEnd = 255;
        private const int MaxPasswordLength = 32;
        private const int OBRPollInterval = 200; // ms

        [DllImport("int15.dll")]
        private static extern int Int15Read(int item, byte[] buffer, int size);

        [DllImport("int15.dll")]
        private static extern int Int15Write(int item, byte[] data, int size);

        /// <summary>
        /// The polling timer exists only while the OBR event is enabled, and it is created and
        /// disposed under lock(this).
        /// </summary>
        private Timer obrPoll = null;
        /// <summary>
        /// The state seen at the last poll, kept so that a held key is reported once.
        /// </summary>
        private bool obrReported = false;

        public event OBRPushedEventHandler OnOBRPushedEvent;

        private static byte[] Read(BiosItem item)
        {
            byte[] buffer = new byte[ItemSize];
            int length = Int15Read((int)item, buffer, buffer.Length);
            // A negative length from the driver reads as an empty value, which every caller treats
            // as absent or zero.
            if (length < 0)
            {
                return new byte[0];
            }
            // If the driver reports 5, the caller gets a 5-byte array.
            Array.Resize(ref buffer, length);
            return buffer;
        }

        private static bool Write(BiosItem item, byte[] data)
        {
            return Int15Write((int)item, data, data.Length) == 0;
        }

        private static bool ReadFlag(BiosItem item)
        {
            byte[] value = Read(item);
            // True only for a non-empty value whose first byte is non-zero.
            return value.Length > 0 && value[0] != 0;
        }

        private static BiosItem PasswordItem(PasswordType type)
        {
            return (type == PasswordType.Supervisor) ? BiosItem.SupervisorPassword : BiosItem.UserPassword;
        }

        private static byte[] PasswordBytes(string password)
        {
            if (password.Length > MaxPasswordLength)
            {
                // Passwords longer than 32 characters are cut to 32 before encoding, both when set
                // and when checked, so they still match.
                password = password.Substring(0, MaxPasswordLength);
            }
            return Encoding.ASCII.GetBytes(password);
        }

        public byte[] GetSerPortState(int indOfSerPort)
        {
            return Read(BiosItem.SerialPort + indOfSerPort);
        }

        public int GetParPortState(int indOfParPort)
        {
            byte[] value = Read(BiosItem.ParallelPort + indOfParPort);
            // Fewer than 4 bytes reads as 0.
            return (value.Length >= 4) ? BitConverter.ToInt32(value, 0) : 0;
        }

        public bool EnDisablePassword(bool bEnable, PasswordType PasswordType)
        {
            BiosItem item = (PasswordType == PasswordType.Supervisor) ? BiosItem.SupervisorPasswordEnabled : BiosItem.UserPasswordEnabled;
            return Write(item, new byte[] { (byte)(bEnable ? 1 : 0) });
        }

        public bool CheckPasswordExistence(PasswordType PasswordType)
        {
            return Read(PasswordItem(PasswordType)).Length > 0;
        }

        public bool SetPassword(PasswordType PasswordType, string strPassword)
        {
            return Write(PasswordItem(PasswordType), PasswordBytes(strPassword));
        }

        public bool CheckPassword(PasswordType PasswordType, string strPassword)
        {
            byte[] stored = Read(PasswordItem(PasswordType));
            // An empty stored password never matches. Otherwise, equal bytes give equal Base64
            // strings.
            return stored.Length > 0 && Convert.ToBase64String(stored) == Convert.ToBase64String(PasswordBytes(strPassword));
        }

        public bool RemoveBIOSPassword(PasswordType PasswordType)
        {
            return Write(PasswordItem(PasswordType), new byte[0]);
        }

        /// <summary>The boot devices in order, up to the 255 that ends the sequence</summary>
        public int[] GetBootSequence()
        {
            byte[] stored = Read(BiosItem.BootSequence);
            // A stored block {3,1,2,255,0,...} gives {3,1,2}. Without a 255 terminator, every
            // returned byte counts.
            int length = Array.IndexOf(stored, BootSequenceEnd);
            if (length < 0)
            {
                length = stored.Length;
            }
            int[] sequence = new int[length];
            for (int i = 0; i < length; i++)
            {
                sequence[i] = stored[i];
            }
            return sequence;
        }

        public bool SetBootSequence(int[] aryBootSequence)
        {
            // More than 16 entries are refused without any write.
            if (aryBootSequence.Length > BootSequenceLength)
            {
                return false;
            }
            byte[] sequence = new byte[BootSequenceLength];
            for (int i = 0; i < aryBootSequence.Length; i++)
            {
                sequence[i] = (byte)aryBootSequence[i];
            }
            // A full 16 entries leave no room for the terminator. Fewer entries get a 255 after
            // the last one, and the rest stays 0.
            if (aryBootSequence.Length < BootSequenceLength)
            {
                sequence[aryBootSequence.Length] = BootSequenceEnd;
            }
            return Write(BiosItem.BootSequence, sequence);
        }

        public string GetAssetTag()
        {
            return Encoding.ASCII.GetString(Read(BiosItem.AssetTag));
        }

        public bool SetAssetTag(string AssetTag)
        {
            byte[] tag = Encoding.ASCII.GetBytes(AssetTag);
            // A tag over 64 bytes is refused without any write.
            return tag.Length <= ItemSize && Write(BiosItem.AssetTag, tag);
        }

        public bool GetFastBootStatus()
        {
            return ReadFlag(BiosItem.FastBoot);
        }

        public bool SetFastBootStatus(bool FastBootStatus)
        {
            return Write(BiosItem.FastBoot, new byte[] { (byte)(FastBootStatus ? 1 : 0) });
        }

        public bool GetD2DEnableStatus()
        {
            return ReadFlag(BiosItem.D2D);
        }

        /// <summary>
        /// Turns the OBR key's event on or off. While it is on, a push of the key (the OBR state
        /// turning non-zero) raises OnOBRPushedEvent once, until the state is cleared.
        /// </summary>
        public bool EnableOBREvent(bool bEnable)
        {
            // If the driver refuses the write, the timer is left as it was.
            if (!Write(BiosItem.OBREvent, new byte[] { (byte)(bEnable ? 1 : 0) }))
            {
                return false;
            }
            lock (this)
            {
                // Enabling twice keeps the one timer. The first poll runs at once, and later polls
                // run every 200 ms.
                if (bEnable && obrPoll == null)
                {
                    obrPoll = new Timer(PollOBRState, null, 0, OBRPollInterval);
                }
                else if (!bEnable && obrPoll != null)
                {
                    obrPoll.Dispose();
                    obrPoll = null;
                }
            }
            return true;
        }

        private void PollOBRState(object state)
        {
            bool pushed = GetOBRState() != 0;
            // For polled states 0, 1, 1, 0, 1, the event is raised at the second and fifth polls.
            if (pushed && !obrReported && OnOBRPushedEvent != null)
            {
                OnOBRPushedEvent();
            }
            // Updated even without a subscriber, so a press seen then is not reported later.
            obrReported = pushed;
        }

        public int GetOBRState()
        {
            byte[] value = Read(BiosItem.OBRState);
            return (value.Length > 0) ? value[0] : 0;
        }

        public void ClearOBRState()
        {
            // Writing 0 lets the next press count as a new one.
            Write(BiosItem.OBRState, new byte[] { 0 });
        }
    }
}
