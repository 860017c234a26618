/*
 * Derives two machine-bound digit strings, one from the first processor's ProcessorId and one from
 * the serial number of the physical disk that holds the system folder, and compares them with the
 * pair stored in an encrypted license file. Activate_License takes the files with extension
 * .rtclic from a Licenses folder beside the executable. It decrypts each line through Cryptography
 * and copies the fields into a one-row DataTable, and it reports through three ref flags whether a
 * file was found, whether more than one exists and whether the stored numbers match this machine.
 * GetInstallationDate keeps an encrypted yyyyMMdd stamp in the same folder and writes it on first
 * use. Cryptography turns text into Base64 Rijndael ciphertext and back, using a fixed key and IV.
 */
namespace LicenseValidation
{
    using Microsoft.VisualBasic;
    using System;
    using System.Data;
    using System.IO;
    using System.Management;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows;

    /// <summary>
    /// Builds the license and registration numbers from hardware identifiers, passing each raw
    /// identifier through the same letter-to-digit mapping.
    /// </summary>
    public class clsLicenseGenerator
    {
        public static string GetLicenseNo()
        {
            // The license number depends only on the processor, so it stays the same if the disk
            // changes.
            return GetNumericEncryption(GetHardwareID());
        }

        public static string GetRegistrationNo()
        {
            // The registration number depends only on the disk serial reached from the system
            // drive.
            return GetNumericEncryption(GetHDDSrNo());
        }

        /// <summary>
        /// Returns the ProcessorId of the first Win32_Processor instance the query yields, or an
        /// empty string when there is none.
        /// </summary>
        private static string GetHardwareID()
        {
            string hardwareID = string.Empty;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select ProcessorId From Win32_processor"))
            {
                foreach (ManagementObject processor in searcher.Get())
                {
                    hardwareID = processor["ProcessorId"].ToString();
                    break;
                }
            }
            return hardwareID.Trim();
        }

        /// <summary>
        /// Walks the WMI associations from the logical disk to its partition, then to the disk
        /// drive and its physical media, and returns the first serial number found.
        /// </summary>
        private static string GetHDDSrNo()
        {
            string serial_Number = string.Empty;
            string path = Environment.GetFolderPath(Environment.SpecialFolder.System);
            // The first two characters of the system folder path are the drive designator, for
            // example "C:", and the query matches it against DeviceID.
            string str2 = path.Substring(0, 2);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk WHERE DeviceID='" + str2 + "'"))
            {
                foreach (ManagementObject current in searcher.Get())
                {
                    foreach (ManagementObject partition in current.GetRelated("Win32_DiskPartition"))
                    {
                        foreach (ManagementObject drive in partition.GetRelated("Win32_DiskDrive"))
                        {
                            foreach (ManagementObject pm in drive.GetRelated("Win32_PhysicalMedia"))
                            {
                                serial_Number = pm["SerialNumber"].ToString();
                                // Only the first physical media object of each drive is read, even
                                // if its serial is empty.
                                break;
                            }
                            // Each enclosing loop leaves as soon as a non-empty serial has been
                            // found, so later partitions or drives are never visited.
                            if (!string.IsNullOrEmpty(serial_Number))
                            {
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(serial_Number))
                        {
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(serial_Number))
                    {
                        break;
                    }
                }
            }
            // Returns an empty string when no association chain yields a serial, and
            // GetNumericEncryption then turns that into an empty number.
            return serial_Number.Trim();
        }

        /// <summary>
        /// Maps a string to digits one character at a time, sending letters to keypad-style digits
        /// and keeping digits as they are. Any other character becomes 1. Null or empty input
        /// returns an empty string.
        /// </summary>
        private static string GetNumericEncryption(string pString)
        {
            string str4;
            string text1 = string.Empty;
            if (string.IsNullOrEmpty(pString))
            {
                str4 = text1;
            }
            else
            {
                pString = pString.Trim().ToUpper();
                long num2 = pString.Length;
                // Pads short input with '0' to at least 8 characters, while longer input keeps its
                // length. For example "ab12-x" becomes "AB12-X", then "AB12-X00", which maps to
                // "22121900".
                for (num2 = 8L - num2; num2 > 0L; num2 -= 1L)
                {
                    pString = pString + "0";
                }
                int num = pString.Length - 1;
                int index = 0;
                while (true)
                {
                    if (index > num)
                    {
                        str4 = text1;
                        break;
                    }
                    char ch = pString[index];
                    string str5 = ch.ToString();
                    // Letters are grouped as on a phone keypad. ABC gives 2, DEF 3, GHI 4, JKL 5,
                    // MNO 6, PQRS 7, TUV 8 and WXYZ 9.
                    if (str5 == "A" || (str5 == "B" || str5 == "C"))
                    {
                        text1 = text1 + 2.ToString();
                    }
                    else if (str5 == "D" || (str5 == "E" || str5 == "F"))
                    {
                        text1 = text1 + 3.ToString();
                    }
                    else if (str5 == "G" || (str5 == "H" || str5 == "I"))
                    {
                        text1 = text1 + 4.ToString();
                    }
                    else if (str5 == "J" || (str5 == "K" || str5 == "L"))
                    {
                        text1 = text1 + 5.ToString();
                    }
                    else if (str5 == "M" || (str5 == "N" || str5 == "O"))
                    {
                        text1 = text1 + 6.ToString();
                    }
                    else if (str5 == "P" || (str5 == "Q" || (str5 == "R" || str5 == "S")))
                    {
                        text1 = text1 + 7.ToString();
                    }
                    else if (str5 == "T" || (str5 == "U" || str5 == "V"))
                    {
                        text1 = text1 + 8.ToString();
                    }
                    else if (str5 == "W" || (str5 == "X" || (str5 == "Y" || str5 == "Z")))
                    {
                        text1 = text1 + 9.ToString();
                    }
                    else if (Information.IsNumeric(ch))
                    {
                        text1 = text1 + ch.ToString();
                    }
                    else
                    {
                        // Hyphens, spaces and any other non-letter, non-digit characters all
                        // collapse to 1.
                        text1 = text1 + 1.ToString();
                    }
                    index++;
                }
            }
            return str4;
        }
    }

    /// <summary>
    /// Reads the installed license file and exposes the machine numbers the license must match.
    /// </summary>
    public class ValidateLicense
    {
        /// <summary>
        /// The three ref flags are reset first, so callers always see values from this call. The
        /// returned table is empty when no license file exists.
        /// </summary>
        public static DataTable Activate_License(ref bool bIsValidLicFile, ref bool bIsLicenseFileFound, ref bool bIsMultipleLicenseFileFound)
        {
            DataTable dataTable;
            bIsValidLicFile = false;
            bIsLicenseFileFound = false;
            bIsMultipleLicenseFileFound = false;
            string licName = string.Empty;
            string str3 = string.Empty;
            string str4 = string.Empty;
            string website = string.Empty;
            string str6 = string.Empty;
            string str7 = string.Empty;
            string str8 = string.Empty;
            string str9 = string.Empty;
            string str10 = string.Empty;
            int num = 0;
            dataTable = new DataTable();
            // The folder is created when absent, so a first run finds zero files instead of
            // throwing.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Licenses");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            DirectoryInfo info = new DirectoryInfo(path);
            FileInfo[] files = info.GetFiles("*.rtclic");
            if (files.Length > 1)
            {
                bIsMultipleLicenseFileFound = true;
            }
            // Both machine numbers are computed once, before the loop, and every file is compared
            // against the same pair.
            string licenseNo = GetLicenseNo();
            string registrationNo = GetRegistrationNo();
            foreach (FileInfo info2 in files)
            {
                try
                {
                    bIsLicenseFileFound = true;
                    string filePath = Path.Combine(path, info2.Name);
                    // Each file gets a fresh table with one row, and the file's lines fill its
                    // columns by position. IsActive and LicGeneratedate are never set here.
                    StreamReader reader = new StreamReader(filePath);
                    dataTable = new DataTable();
                    dataTable.Columns.Add("CompanyName");
                    dataTable.Columns.Add("Address");
                    dataTable.Columns.Add("ContactPerson");
                    dataTable.Columns.Add("Email");
                    dataTable.Columns.Add("WebSite");
                    dataTable.Columns.Add("ContactNumber");
                    dataTable.Columns.Add("IsActive");
                    dataTable.Columns.Add("SerialNumber");
                    dataTable.Columns.Add("RegistrationNumber");
                    dataTable.Columns.Add("LicGeneratedate");
                    dataTable.Columns.Add("LicExpiryDate");
                    dataTable.Rows.Clear();
                    dataTable.Rows.Add();
                    while (true)
                    {
                        string str13 = reader.ReadLine();
                        if (str13 == null)
                        {
                            reader.Close();
                            break;
                        }
                        if (num == 0)
                        {
                            // Decrypt returns a buffer padded with NUL characters, so they are
                            // stripped before the value is stored.
                            licName = Cryptography.Decrypt(str13).Replace("\0", "");
                            dataTable.Rows[0]["CompanyName"] = licName;
                        }
                        else if (num == 1)
                        {
                            str4 = Cryptography.Decrypt(str13).Replace("\0", "");
                            dataTable.Rows[0]["ContactPerson"] = str4;
                        }
                        else if (num == 2)
                        {
                            str3 = Cryptography.Decrypt(str13).Replace("\0", "");
                            dataTable.Rows[0]["Address"] = str3;
                        }
                        else if (num == 3)
                        {
                            website = Cryptography.Decrypt(str13).Replace("\0", "");
                            dataTable.Rows[0]["WebSite"] = website;
                        }
                        else if (num == 4)
                        {
                            str6 = Cryptography.Decrypt(str13).Replace("\0", "");
                            dataTable.Rows[0]["Email"] = str6;
                        }
                        else if (num == 5)
                        {
                            str7 = Cryptography.Decrypt(str13).Replace("\0", "");
                            dataTable.Rows[0]["ContactNumber"] = str7;
                        }
                        else if (num == 6)
                        {
                            string str12 = Cryptography.Decrypt(str13).Replace("\0", "");
                            // The pair is stored as "serial$registration". If the "$" is absent,
                            // IndexOf gives -1, Substring throws, and the catch block moves on to
                            // the next file.
                            int index = str12.IndexOf("$");
                            str8 = str12.Substring(0, index);
                            dataTable.Rows[0]["SerialNumber"] = str8;
                            str9 = str12.Substring(index + 1);
                            dataTable.Rows[0]["RegistrationNumber"] = str9;
                            // The file counts as valid only when both parts match the locally
                            // computed numbers, ignoring case.
                            if (str8.ToLower().Equals(licenseNo.ToLower()) && str9.ToLower().Equals(registrationNo.ToLower()))
                            {
                                bIsValidLicFile = true;
                            }
                        }
                        else if (num == 7)
                        {
                            str10 = Cryptography.Decrypt(str13).Replace("\0", "");
                            dataTable.Rows[0]["LicExpiryDate"] = str10;
                        }
                        num++;
                    }
                }
                catch (Exception exception1)
                {
                    // Any read or decrypt failure shows the message and moves on to the next file,
                    // so a damaged file does not stop the search.
                    MessageBox.Show(exception1.Message);
                    continue;
                }
                // Only the first file that reads without an exception is used, and its table is
                // returned even when its numbers do not match.
                break;
            }
            return dataTable;
        }

        public static string GetRegistrationNo()
        {
            return clsLicenseGenerator.GetRegistrationNo();
        }

        /// <summary>
        /// Returns the decrypted installation stamp and creates it on the first call.
        /// </summary>
        public static string GetInstallationDate()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Licenses");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string file = Path.Combine(path, "LicenseType.txt");
            FileInfo info = new FileInfo(file);
            // A missing file is created and an empty file is overwritten, each with the current
            // date encrypted as an eight-character yyyyMMdd string. An existing stamp is never
            // replaced.
            if (!info.Exists)
            {
                File.Create(file).Close();
                StreamWriter writer = new StreamWriter(file, false);
                writer.Write(Cryptography.Encrypt(DateTime.Now.ToString("yyyyMMdd")));
                writer.Close();
            }
            else if (info.Length == 0L)
            {
                StreamWriter writer = new StreamWriter(file, false);
                writer.Write(Cryptography.Encrypt(DateTime.Now.ToString("yyyyMMdd")));
                writer.Close();
            }
            string str2 = File.ReadAllText(file);
            // Any trailing NUL padding left by Decrypt is not removed here.
            return Cryptography.Decrypt(str2);
        }

        public static string GetLicenseNo()
        {
            return clsLicenseGenerator.GetLicenseNo();
        }
    }

    /// <summary>
    /// Symmetric helpers used for every license line and for the installation stamp. Encrypt and
    /// Decrypt share the static key and IV, so text encrypted by one is read back by the other.
    /// </summary>
    public class Cryptography
    {
        public static string Encrypt(string Data)
        {
            // RijndaelManaged defaults to CBC mode with PKCS7 padding and a 128-bit block. The IV
            // must therefore be 16 bytes, and the key bytes must be a valid AES length.
            RijndaelManaged managed = new RijndaelManaged();
            byte[] buffer = null;
            CryptoStream stream = null;
            byte[] key = null;
            byte[] rgbIV = null;
            key = Encoding.ASCII.GetBytes(s_Key);
            rgbIV = Encoding.ASCII.GetBytes(s_IV);
            ICryptoTransform transform = managed.CreateEncryptor(key, rgbIV);
            MemoryStream stream2 = new MemoryStream();
            stream = new CryptoStream(stream2, transform, CryptoStreamMode.Write);
            // Input is converted as ASCII, so characters outside that range do not round-trip.
            buffer = Encoding.ASCII.GetBytes(Data);
            stream.Write(buffer, 0, buffer.Length);
            // FlushFinalBlock writes the padded last block, and without it the MemoryStream would
            // lack the final ciphertext bytes.
            stream.FlushFinalBlock();
            buffer = stream2.ToArray();
            return Convert.ToBase64String(buffer);
        }

        public static string Decrypt(string Data)
        {
            RijndaelManaged managed = new RijndaelManaged();
            byte[] buffer = null;
            byte[] buffer2 = null;
            byte[] key = null;
            byte[] rgbIV = null;
            key = Encoding.ASCII.GetBytes(s_Key);
            rgbIV = Encoding.ASCII.GetBytes(s_IV);
            buffer = Convert.FromBase64String(Data);
            ICryptoTransform transform = managed.CreateDecryptor(key, rgbIV);
            MemoryStream stream = new MemoryStream(buffer);
            CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Read);
            // The output buffer is one byte longer than the ciphertext, and a single Read fills
            // it. The plaintext is shorter than the ciphertext because padding is removed, so the
            // unused bytes stay zero and come back as NUL characters.
            buffer2 = new byte[buffer.Length + 1];
            stream2.Read(buffer2, 0, buffer2.Length);
            return Encoding.ASCII.GetString(buffer2);
        }

        private static string s_Key = "REPLACE_WITH_KEY";
        private static string s_IV = "REPLACE_WITH_IV!";
    }
}
