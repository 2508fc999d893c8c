/*
 * Keeps one password and one hint as encrypted, Base64-encoded registry values PDATA and HDATA
 * under the Framework key in HKLM, plus an ERProtection flag in the same key. Reads open the key
 * directly through Microsoft.Win32.Registry, while writes go through the Registry wrapper, which
 * reaches HKLM through its remote controller. CreateNewPassword and ChangePassword validate the
 * new password before SavePassword encrypts and stores both values. ReadPasswordHint decrypts them
 * back for the checks.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Windows.Forms;
using Framework.Library.Enum;

namespace Framework.Utility
{
    /// <summary>
    /// PasswordManager.
    /// </summary>
    public static class PasswordManager
    {
        #region enum

        /// <summary>
        /// Result of CreateNewPassword and ChangePassword. Checks run in the order wrong original
        /// (ChangePassword only), length, character, confirmation, and the first failure is
        /// returned.
        /// </summary>
        public enum OpResult
        {
            OK = 0, // Successfully save!
            PASSWORD_INCONSISTENCY, // inconsistency
            PASSWORD_WRONG,
            INVALID_LENGTH,
            INVALID_CHARACTER // valid characters= 0-9 && a-z && A-Z && . ; , = / - \ [ ]
        }

        /// <summary>
        /// Chooses which stored value ReadPasswordHint decrypts: PDATA for PASSWORD, HDATA for
        /// HINT.
        /// </summary>
        public enum Target
        {
            PASSWORD,
            HINT,
        }
        #endregion

        #region Properties

        /// <summary>
        /// The platform's default symmetric algorithm, shared by Encrypt and Decrypt, which
        /// reassign its Key and IV before each transform.
        /// </summary>
        static private readonly SymmetricAlgorithm rijnAlgorithm = SymmetricAlgorithm.Create();
        /// <summary>
        /// Fixed string that GetSecretKey fits to the algorithm's key length and converts to ASCII
        /// key bytes.
        /// </summary>
        private static readonly string SecretKey = "<SECRET_KEY>";

        static Registry registryUtility = null;

        /// <summary>
        /// Created on first read and reused; SavePassword relies on this getter having run before
        /// it touches the field directly.
        /// </summary>
        public static Registry RegistryUtility
        {
            get
            {
                if (registryUtility == null)
                {
                    registryUtility = new Registry();
                }

                return registryUtility;
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Speed Mode. 
        /// </summary>
        public static bool IsERProtectionEnabled
        {
            // True only when the stored value's text is exactly "1"; a missing key, a missing
            // value or any exception gives false.
            get
            {
                try
                {
                    RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework", false);
                    if (regKey == null)
                    {
                        return false;
                    }


                    object result = regKey.GetValue(ETFRegistryValue.ERProtection.ToString(), null);
                    regKey.Close();
                    if (result == null)
                    {
                        return false;
                    }
                    return result.ToString() == "1" ? true : false;
                }
                catch
                {
                    return false;
                }
            }
            // Stores 1 or 0 as an integer through the Registry wrapper, creating the key if it is
            // absent. Failures are swallowed, so a write that does not happen goes unreported.
            set
            {
                try
                {
                    RegistryKey regKey = RegistryUtility.OpenSubKey(RegistryRoot.HKLM, @"Software\Alririo\Empowering Technology 3.0\Framework", true);
                    if (regKey == null)
                    {
                        regKey = RegistryUtility.CreateSubKey(RegistryRoot.HKLM, @"Software\Alririo\Empowering Technology 3.0\Framework");
                    }
                    if (regKey != null)
                    {
                        regKey.SetValue(ETFRegistryValue.ERProtection.ToString(), value ? 1 : 0);
                        regKey.Close();
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
        #region public
        /// <summary>
        /// Determines if a password hint is defined.
        /// </summary>
        /// <returns>True/False.</returns>
        public static bool PasswordHintExists(Target target)
        {
            // Any non-empty result counts, including stored text that failed to decrypt and came
            // back as is. A hint saved as "" is stored as "" and reads as absent.
            string str = ReadPasswordHint(target);
            if (str != "")
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Check the password is correct or not.
        /// </summary>
        /// <param name="password"></param>
        /// <returns>True/False.</returns>
        public static bool IsPasswordCorrect(string password)
        {
            // The comparison is ordinal and case-sensitive against the decrypted PDATA. With
            // nothing stored, that value is "", so any password is rejected.
            if (password != "" && password == PasswordManager.ReadPasswordHint(Target.PASSWORD))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region public method

        public static string ReadPasswordHint(Target target)
        {
            string strResult = "";
            // Opened read-only, directly on the local HKLM hive rather than through the Registry
            // wrapper.
            RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework", false);
            if (regKey != null)
            {
                // A missing key or value leaves the result "", which callers treat as no password
                // or no hint.
                object tmpValue = regKey.GetValue(target == Target.PASSWORD ? ETFRegistryValue.PDATA.ToString() : ETFRegistryValue.HDATA.ToString(), null);
                if (tmpValue != null)
                {
                    strResult = Decrypt(tmpValue.ToString());
                }
                regKey.Close();
            }
            return strResult;
        }

        /// <summary>
        /// Check if the specified password consists of valid characters.
        /// valid characters= 0-9 && a-z && A-Z && . ; , = / - \ [ ]
        /// </summary>
        private static bool IsValidPasswordString(string password)
        {
            // Each character is tested alone against the class, so one character outside it fails
            // the whole string: "ab-1" passes, while "ab 1" fails at the space. An empty string
            // passes, which is why callers check the length first.
            System.Collections.IEnumerator it = password.GetEnumerator();
            System.Text.RegularExpressions.Regex regexp = new System.Text.RegularExpressions.Regex("[0-9A-Z.;,=/\\-\\\\\\[\\]]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            while (it.MoveNext())
            {
                System.Text.RegularExpressions.Match match = regexp.Match(it.Current.ToString());
                if (!match.Success)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Save new password and password hint into ETF configure file.
        /// </summary>
        /// <param name="password">New password.</param>
        /// <param name="hint">New password hint.</param>
        private static void SavePassword(string password, string hint)
        {
            // Opened writable through the wrapper, which for HKLM goes to the remote registry
            // controller.
            RegistryKey regKey = RegistryUtility.OpenSubKey(RegistryRoot.HKLM, @"Software\Alririo\Empowering Technology 3.0\Framework", true);
            if (regKey == null)
            {
                // Uses the field directly; it is set because the line above read RegistryUtility.
                regKey = registryUtility.CreateSubKey(RegistryRoot.HKLM, @"Software\Alririo\Empowering Technology 3.0\Framework");
            }
            if (regKey != null)
            {
                // Both values are rewritten on every save, so changing the password also replaces
                // the hint.
                regKey.SetValue("PDATA", Encrypt(password));
                regKey.SetValue("HDATA", Encrypt(hint));
                regKey.Close();
            }
        }
        
        /// <summary>
        /// Create new password in ETF.
        /// </summary>
        /// <param name="newPassword">New password.</param>
        /// <param name="confirmPassword">Confirm password.</param>
        /// <param name="hint">Password Hint.</param>
        /// <returns>OpResult.OK (create successfully), otherwise the reason of failure.</returns>

        public static OpResult CreateNewPassword(string newPassword, string confirmPassword, string hint, bool writeHiddenPartition)
        {
            // Length must be 4 to 12 inclusive: "abc" or a 13-character string gives
            // INVALID_LENGTH whatever the confirmation, and a null password throws here.
            if (newPassword.Length < 4 || newPassword.Length > 12)
            {
                return OpResult.INVALID_LENGTH;
            }

            if (!IsValidPasswordString(newPassword))
            {
                return OpResult.INVALID_CHARACTER;
            }

            // Ordinal and case-sensitive, so "Abcd" against "abcd" gives PASSWORD_INCONSISTENCY.
            if (!newPassword.Equals(confirmPassword))
            {
                return OpResult.PASSWORD_INCONSISTENCY;
            }


           
            // Any stored password is overwritten without being checked, unlike in ChangePassword.
            SavePassword(newPassword, hint);
            
           
            return OpResult.OK;
        }

        /// <summary>
        /// Change ETF password.
        /// </summary>
        /// <param name="newPassword">New password.</param>
        /// <param name="confirmPassword">Confirm password.</param>
        /// <param name="hint">Password Hint.</param>
        /// <returns>OpResult.OK (change the password successfully), otherwise the reason of failure.</returns>
        public static OpResult ChangePassword(string origPassword, string newPassword, string confirmPassword, string hint, bool writeHiddenPartition)
        {
            // When no password is stored, the decrypted value is "", so every non-empty original
            // fails and this method cannot set a first password.
            if (origPassword == "" || origPassword != PasswordManager.ReadPasswordHint(Target.PASSWORD))
                return OpResult.PASSWORD_WRONG;

            if (newPassword.Length < 4 || newPassword.Length > 12)
            {
                return OpResult.INVALID_LENGTH;
            }

            if (!IsValidPasswordString(newPassword))
            {
                return OpResult.INVALID_CHARACTER;
            }

            if (!newPassword.Equals(confirmPassword))
            {
                return OpResult.PASSWORD_INCONSISTENCY;
            }

    

            SavePassword(newPassword, hint);
          

            return OpResult.OK;
        }

        /// <summary>
        /// 加密過程.
        /// </summary>
        /// <param name="source">要加密的文字.</param>
        /// <returns>加密後字串.</returns>
        private static string Encrypt(string source)
        {
            // Null and "" are returned unchanged rather than encrypted.
            if (source != null && source != "")
            {
                try
                {
                    byte[] byteIn = System.Text.Encoding.UTF8.GetBytes(source);
                    byte[] byteOut;
                    using (MemoryStream msOut = new MemoryStream())
                    {
                        // Key and IV are set before the encryptor is created, which takes them at
                        // that moment. The assignment also replaces the random key and IV that
                        // GetSecretKey and GetIV generate while measuring lengths.
                        rijnAlgorithm.Key = GetSecretKey();
                        rijnAlgorithm.IV = GetIV();
                        using (ICryptoTransform encryptor = rijnAlgorithm.CreateEncryptor())
                        {
                            using (CryptoStream cs = new CryptoStream(msOut, encryptor, CryptoStreamMode.Write))
                            {
                                cs.Write(byteIn, 0, byteIn.Length);
                                // Writes the final padded block, so msOut holds the full
                                // ciphertext.
                                cs.FlushFinalBlock();
                            }
                        }
                        // ToArray still works even though disposing the CryptoStream has closed
                        // msOut.
                        byteOut = msOut.ToArray();
                    }
                    return Convert.ToBase64String(byteOut);
                }
                catch (Exception)
                {
                    // If encrypt fail, just return original string
                    return source;
                }
            }

            return source;
        }


        /// <summary>
        /// 解密.
        /// </summary>
        /// <param name="source">要解密的文字.</param>
        /// <returns>解密後字串.</returns>
        private static string Decrypt(string source)
        {
            // Text that is not Base64, or that does not decrypt under the built-in key and IV,
            // throws and is returned as given.
            if (source != null && source != "")
            {
                try
                {
                    string strResult = "";
                    //將Base64轉成byte
                    byte[] byteIn = Convert.FromBase64String(source);

                    using (MemoryStream msIn = new MemoryStream(byteIn, 0, byteIn.Length))
                    {

                        rijnAlgorithm.Key = GetSecretKey();
                        rijnAlgorithm.IV = GetIV();
                        using (ICryptoTransform decryptor = rijnAlgorithm.CreateDecryptor())
                        {
                            using (CryptoStream cs = new CryptoStream(msIn, decryptor, CryptoStreamMode.Read))
                            {
                                using (StreamReader sr = new StreamReader(cs))
                                {
                                    // The reader's default UTF-8 decoding matches the UTF-8
                                    // encoding that Encrypt uses.
                                    strResult = sr.ReadToEnd();
                                }
                            }
                        }
                    }
                    return strResult;
                }
                catch (Exception)
                {
                    // If decrypt fail, just return original string
                    return source;
                }
            }

            return source;
        }


        /// <summary>
        /// 轉成[1.6.0版]使用的金鑰.
        /// </summary>
        /// <returns></returns>
        private static byte[] GetSecretKey()
        {
            // GenerateKey is called only so that Key.Length gives the algorithm's key size in
            // bytes; the random key is overwritten when the caller assigns the result. For a
            // 32-byte key, a 40-character string keeps its first 32 characters and a 20-character
            // string gains 12 spaces.
            string strSecretKey = SecretKey;
            //目前密鑰格式為32個字,故須截短密鑰
            rijnAlgorithm.GenerateKey();

            //密鑰超過32個字元時則截取密鑰
            if (strSecretKey.Length > rijnAlgorithm.Key.Length)
            {
                strSecretKey = strSecretKey.Substring(0, rijnAlgorithm.Key.Length);
            }
            //密鑰不滿32個字元時則於密鑰後面加上空白來補滿密鑰
            else if (strSecretKey.Length < rijnAlgorithm.Key.Length)
            {
                strSecretKey = strSecretKey.PadRight(rijnAlgorithm.Key.Length, ' ');
            }
            //取得密鑰
            return System.Text.Encoding.ASCII.GetBytes(strSecretKey);
        }


        private static byte[] GetIV()
        {
            // Same fitting as GetSecretKey, but against the IV length, which is the block size in
            // bytes; for a 128-bit block the fixed string is cut or space-padded to 16 characters.
            string strSecretIV = "<SECRET_IV>";
            rijnAlgorithm.GenerateIV();

            if (strSecretIV.Length > rijnAlgorithm.IV.Length)
            {
                strSecretIV = strSecretIV.Substring(0, rijnAlgorithm.IV.Length);
            }
            else if (strSecretIV.Length < rijnAlgorithm.IV.Length)
            {
                strSecretIV = strSecretIV.PadRight(rijnAlgorithm.IV.Length, ' ');
            }
            return System.Text.Encoding.ASCII.GetBytes(strSecretIV);
        }

        #endregion
    }
}
