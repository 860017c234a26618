/*
 * Loads and saves a machine recipe as a fixed-layout binary file in which every number is stored
 * as decimal text, null-padded to a fixed slot width. FileIO is the single entry point. To write,
 * it lays out the machine header, four arm blocks, a period code, per-arm cycle counts, 18 station
 * values per arm and then the per-cycle station records. To read, it resets the DataHolder's
 * machine and arm list, checks the identifier in the first four bytes and passes the bytes to
 * ReadOldFile for "1.2" or to ReadFile for anything else. Arms live at list indexes 1 to 4 behind
 * a blank entry at index 0, and the static IsSuccessful flag is shared by all three methods.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using RotoCycle.Model;

namespace RotoCycle.DL
{
    /// <summary>
    /// Holds no instance state; its one field is static, so every instance and both readers share
    /// it.
    /// </summary>
    public class FileManagementDL
    {
        /// <summary>
        /// FileIO sets this to true after a read or write that throws nothing, and ReadFile sets it
        /// when the type number is not negative; no code in this class sets it back to false.
        /// </summary>
        public static bool IsSuccessful = false;
        #region Methods
        /// <summary>
        /// Reads or writes a recipe file
        /// </summary>
        public bool FileIO(String filename, bool IsRead, ref DataHolder _dh)
        {
            try
            {
                // Reading replaces MT and ACSL before parsing, so nothing from a previously loaded
                // recipe survives. A failure part-way leaves _dh holding a partly filled recipe.
                if (IsRead) // For reading the file
                {
                    int k;
                    // empty objects
                    MachineType _mt = new MachineType();
                    // The fresh list starts empty; each reader first adds a placeholder at index 0
                    // and then arms 1 to 4, so arm i ends up at ACSL[i].
                    ArmCycleSettingsList _acsl = new ArmCycleSettingsList();
                    Hashtable _ht = new Hashtable();
                    // MT gets a clone of a new MachineType, so any field the file leaves unset
                    // keeps the MachineType default. For example, Period keeps that default when
                    // the stored period code is not 1 to 4.
                    _dh.MT = _mt.Clone();
                    _dh.ACSL = _acsl;
                    // read the file
                    byte[] fileBytes = File.ReadAllBytes(filename);
                    // get identify number of file
                    byte[] buffer = new byte[4];
                    // A file shorter than 4 bytes makes this copy throw, and the exception reaches
                    // the caller through the rethrow below.
                    Array.Copy(fileBytes, 0, buffer, 0, buffer.Length);
                    // Null padding is stripped before the comparison. Any identifier other than
                    // "1.2", including "2.0" and bytes that decode to nothing readable, goes to
                    // ReadFile and is parsed with the current layout.
                    _dh.Identify = Encoding.UTF8.GetString(buffer).Replace("\0", "");
                    // if file is created by old software then read with old format otherwise read with current format
                    if (_dh.Identify.Equals("1.2"))
                        ReadOldFile(out k, ref _dh, fileBytes);
                    else
                        ReadFile(out k, ref _dh, fileBytes);
                    // indicates the operation is successful
                    IsSuccessful = true;
                }
                else // For writing the recipe file
                {
                    // Writing always produces the current layout tagged "2.0", so saving a recipe
                    // that was loaded from a "1.2" file converts it to the newer layout.
                    MachineType _mt = new MachineType();
                    ArmCycleSettingsList _acsl = new ArmCycleSettingsList();
                    // _dh must hold MT and an ACSL with arms at indexes 1 to 4, as the readers
                    // build it; index 0 is never written.
                    _mt = _dh.MT;
                    _acsl = _dh.ACSL;
                    // This is a fixed scratch buffer, and only the first temp bytes reach the
                    // file. The layout is 54 header bytes, plus 4 arms of 70 bytes (334), plus 4
                    // for the period (338), plus 4 cycle counts of 4 bytes (354), plus 4 x 18
                    // station values of 4 bytes (642). After that come 4 x 18 x 4 = 288 bytes for
                    // each cycle summed over the arms. So a total of 692 cycles fits, and a larger
                    // total makes Array.Copy throw.
                    byte[] buf2, buf1 = new byte[200000];
                    // Each field below follows one pattern. Its decimal text from Convert.ToString
                    // is UTF-8 encoded into a zeroed slot of the field's width, and the whole slot
                    // is copied into buf1, so shorter text is right-padded with zero bytes. Text
                    // longer than its slot makes the first Array.Copy throw: a 2-byte slot takes
                    // 99 or -9 but not 100.
                    byte[] sB = new byte[4];
                    // The identifier of the layout written here, "2.0", goes in the first 4 bytes.
                    byte[] expB = Encoding.UTF8.GetBytes("2.0");
                    // expB is 3 bytes, so byte 3 of the identifier slot stays zero and the
                    // reader's Replace removes it.
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 0, sB.Length);

                    //Machine Type
                    sB = new byte[30];
                    // An int's decimal text is at most 11 characters, so TypeNumber always fits
                    // its 30-byte slot at offsets 4 to 33.
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.TypeNumber));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 4, sB.Length);

                    // The ten machine fields from NumberArm to CoolDoor each take 2 bytes, at
                    // offsets 34, 36 and so on up to 52, so the header ends at 54. ReadFile reads
                    // the same offsets, so any change here needs the matching change there.
                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.NumberArm));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 34, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.NumberOven));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 36, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.NumberWait));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 38, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.NumberCool));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 40, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.NumberDemold));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 42, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.NumberPreOven));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 44, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.NumberStations));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 46, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.ArmMove));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 48, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.OvenDoor));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 50, sB.Length);

                    sB = new byte[2];
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(_mt.CoolDoor)); //Cool Door
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, 52, sB.Length);

                    //Arm Cycle Settings
                    int temp = 54;
                    // Each arm block is 70 bytes: a 30-byte part name and then ten 4-byte fields
                    // at block offsets 30 to 66. Arm 1 starts at 54, arm 2 at 124, arm 3 at 194
                    // and arm 4 at 264, so the blocks end at 334.
                    for (int i = 1; i <= 4; i++)
                    {
                        sB = new byte[30];
                        // The 30-byte limit counts UTF-8 bytes, not characters, so a name with
                        // non-ASCII letters runs out of room sooner; a longer name makes the copy
                        // throw, and a null name makes GetBytes throw.
                        expB = Encoding.UTF8.GetBytes(_acsl[i].PartName);
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp, sB.Length);

                        sB = new byte[4];
                        // A 4-byte slot holds at most four characters, so values from -999 to 9999
                        // fit.
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Oven));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 30, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Wait));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 34, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Cool1));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 38, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Cool2));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 42, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Demold));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 46, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Delay));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 50, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Period8hrs));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 54, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Period12hrs));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 58, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Period24hrs));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 62, sB.Length);

                        sB = new byte[4];
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Period5days));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp + 66, sB.Length);

                        //Next arm
                        temp += 70;
                    }

                    //Other Settings
                    sB = new byte[4];
                    int pInt = 0;

                    // The period is stored as a code. The four listed Period values become 1 to 4;
                    // any other value leaves pInt at 0, and the readers' switch has no case for 0.
                    switch (_mt.Period)
                    {
                        case 28800:
                            pInt = 1;
                            break;
                        case 43200:
                            pInt = 2;
                            break;
                        case 86400:
                            pInt = 3;
                            break;
                        case 432000:
                            pInt = 4;
                            break;
                    }
                    expB = Encoding.UTF8.GetBytes(Convert.ToString(pInt));
                    Array.Copy(expB, 0, sB, 0, expB.Length);
                    Array.Copy(sB, 0, buf1, temp, sB.Length);
                    // temp is now 338, and the four cycle counts follow at 338, 342, 346 and 350.
                    temp += 4;

                    for (int i = 1; i <= 4; i++)
                    {
                        sB = new byte[4];
                        // Cycle sets how many records this arm writes below. The reader uses the
                        // stored value the same way to find the records, so the count and the
                        // written records must agree.
                        expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Cycle));
                        Array.Copy(expB, 0, sB, 0, expB.Length);
                        Array.Copy(sB, 0, buf1, temp, sB.Length);
                        temp += 4;
                    }

                    // The 72 station values are written arm by arm, stations 1 to 18 within each
                    // arm, and fill offsets 354 to 641.
                    for (int i = 1; i <= 4; i++) //Arm No.
                    {
                        for (int j = 1; j <= 18; j++) //Station No.
                        {
                            sB = new byte[4];
                            expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].ArmData[j]));
                            Array.Copy(expB, 0, sB, 0, expB.Length);
                            Array.Copy(sB, 0, buf1, temp, sB.Length);
                            temp += 4;
                        }
                    }

                    // Records go arm first, then station, then cycle, so each arm adds 18 x Cycle
                    // four-byte values. With Cycle 3 on arm 1 and 0 on the others, that is 54
                    // values, or 216 bytes, ending at 858. An arm whose Cycle is 0 or less writes
                    // nothing here.
                    for (int i = 1; i <= 4; i++) //Arm No.
                    {
                        for (int j = 1; j <= 18; j++) //Station No.
                        {
                            for (int k = 1; k <= _acsl[i].Cycle; k++)
                            {
                                sB = new byte[4];
                                // Record is indexed with the cycle first and the station second,
                                // matching the read loops.
                                expB = Encoding.UTF8.GetBytes(Convert.ToString(_acsl[i].Record[k, j]));
                                Array.Copy(expB, 0, sB, 0, expB.Length);
                                Array.Copy(sB, 0, buf1, temp, sB.Length);
                                temp += 4;
                            }
                        }
                    }

                    //Write to File
                    buf2 = new byte[temp];
                    Array.Copy(buf1, 0, buf2, 0, temp);
                    // WriteAllBytes creates or overwrites the file. An exception from here or from
                    // any step above propagates, and the flag is not set by this branch.
                    File.WriteAllBytes(filename, buf2);
                    IsSuccessful = true;
                }
                // The returned value is the shared static flag, which both branches have just set
                // to true. A normal return therefore gives true, and every failure arrives as an
                // exception instead.
                return IsSuccessful;
            }
            catch (Exception)
            {
                // The rethrow keeps the original stack trace. A file that either reader cannot
                // read throws to here and on to the caller, so it is never reported as opened.
                throw;
            }
        }

        /// <summary>
        /// Read new file format
        /// </summary>
        private static void ReadFile(out int temp, ref DataHolder _dh, byte[] fileBytes)
        {
            // temp is the read cursor and, as an out parameter, must be assigned before the method
            // can return; it ends just past the last slot stepped over.
            temp = 0;
            // Every exception not absorbed by a per-field catch goes back to FileIO unchanged.
            try
            {
                // The type number slot is at offsets 4 to 33, as FileIO writes it.
                byte[] sB = new byte[30];
                Array.Copy(fileBytes, 4, sB, 0, sB.Length);
                // Each numeric field is parsed in two steps. The whole slot is parsed first; if
                // that throws, as it does for an all-zero slot, the text is parsed again with its
                // nulls removed. A slot of only nulls gives -1 for TypeNumber and 0 for every
                // other field. Text with no null that fails to parse is swallowed and leaves the
                // field unchanged, while non-numeric text beside nulls throws from inside the
                // catch and ends the read.
                try
                {
                    _dh.MT.TypeNumber = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    // -1 marks a blank type number, and the test at the end of this method treats
                    // a negative type number as not valid.
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.TypeNumber = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "-1" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                // The ten two-byte machine fields are read at offsets 34 to 52, in the same order
                // FileIO writes them.
                sB = new byte[2];
                Array.Copy(fileBytes, 34, sB, 0, sB.Length);
                try
                {
                    _dh.MT.NumberArm = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.NumberArm = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 36, sB, 0, sB.Length);
                try
                {
                    _dh.MT.NumberOven = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.NumberOven = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 38, sB, 0, sB.Length);
                try
                {
                    _dh.MT.NumberWait = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.NumberWait = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 40, sB, 0, sB.Length);
                try
                {
                    _dh.MT.NumberCool = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.NumberCool = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 42, sB, 0, sB.Length);
                try
                {
                    _dh.MT.NumberDemold = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.NumberDemold = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 44, sB, 0, sB.Length);
                try
                {
                    _dh.MT.NumberPreOven = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.NumberPreOven = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 46, sB, 0, sB.Length);
                try
                {
                    _dh.MT.NumberStations = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.NumberStations = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 48, sB, 0, sB.Length);
                try
                {
                    _dh.MT.ArmMove = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.ArmMove = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 50, sB, 0, sB.Length);
                try
                {
                    _dh.MT.OvenDoor = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.OvenDoor = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[2];
                Array.Copy(fileBytes, 52, sB, 0, sB.Length);
                try
                {
                    _dh.MT.CoolDoor = Convert.ToInt32(Encoding.UTF8.GetString(sB)); //Cool Door
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.MT.CoolDoor = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                // This blank entry takes index 0, so the four arms added below land at indexes 1
                // to 4. Those are the indexes FileIO writes from and the loops below read through.
                _dh.ACSL.Add(new ArmCycleSettings());
                //Arm Cycle Settings (1-231)
                temp = 54;
                // Arm blocks are 70 bytes starting at offset 54, the same layout FileIO writes.
                for (int i = 1; i <= 4; i++)
                {
                    // Each arm starts as a new ArmCycleSettings, so a field whose text has no null
                    // and fails to parse keeps that object's default.
                    ArmCycleSettings _acs = new ArmCycleSettings();
                    sB = new byte[30];
                    Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                    // The name needs no parse. Null padding is removed, and bytes that are not
                    // valid UTF-8, such as a character cut off at the slot's end, decode as
                    // replacement characters.
                    _acs.PartName = Encoding.UTF8.GetString(sB).Replace("\0", "");

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 30, sB, 0, sB.Length);
                    try
                    {
                        _acs.Oven = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Oven = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 34, sB, 0, sB.Length);
                    try
                    {
                        _acs.Wait = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Wait = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 38, sB, 0, sB.Length);
                    try
                    {
                        _acs.Cool1 = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Cool1 = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 42, sB, 0, sB.Length);
                    try
                    {
                        _acs.Cool2 = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Cool2 = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 46, sB, 0, sB.Length);
                    try
                    {
                        _acs.Demold = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Demold = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 50, sB, 0, sB.Length);
                    try
                    {
                        _acs.Delay = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Delay = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 54, sB, 0, sB.Length);
                    try
                    {
                        _acs.Period8hrs = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Period8hrs = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 58, sB, 0, sB.Length);
                    try
                    {
                        _acs.Period12hrs = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Period12hrs = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 62, sB, 0, sB.Length);
                    try
                    {
                        _acs.Period24hrs = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Period24hrs = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    sB = new byte[4];
                    Array.Copy(fileBytes, temp + 66, sB, 0, sB.Length);
                    try
                    {
                        _acs.Period5days = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _acs.Period5days = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }

                    temp += 70;
                    // Arms are added in file order, so the i-th block becomes ACSL[i].
                    _dh.ACSL.Add(_acs);
                }

                //Other Settings
                int cInt = 0;
                // After four arms temp is 334, so the period code is read from offsets 334 to 337.
                sB = new byte[4];
                Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                try
                {
                    cInt = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        cInt = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                // Codes 1 to 4 restore the four Period values FileIO encodes. Code 0 or any other
                // code leaves Period as it came from the fresh MachineType.
                switch (cInt)
                {
                    case 1:
                        _dh.MT.Period = 28800;
                        break;
                    case 2:
                        _dh.MT.Period = 43200;
                        break;
                    case 3:
                        _dh.MT.Period = 86400;
                        break;
                    case 4:
                        _dh.MT.Period = 432000;
                        break;
                }

                temp += 4;

                // Cycle counts for arms 1 to 4 sit at offsets 338 to 353. They are read before the
                // records because they set the bounds of the record loops.
                for (int i = 1; i <= 4; i++)
                {
                    sB = new byte[4];
                    Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                    try
                    {
                        // A blank count slot becomes 0, which makes this arm read no records
                        // below.
                        _dh.ACSL[i].Cycle = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _dh.ACSL[i].Cycle = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }
                    temp += 4;
                }

                // The 72 station values are read at offsets 354 to 641, arm by arm, stations 1 to
                // 18 within each arm.
                for (int i = 1; i <= 4; i++) //Arm No.
                {
                    for (int j = 1; j <= 18; j++) //Station No.
                    {
                        sB = new byte[4];
                        Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                        try
                        {
                            _dh.ACSL[i].ArmData[j] = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                        }
                        catch (Exception ex)
                        {
                            if (Encoding.UTF8.GetString(sB).Contains("\0"))
                                _dh.ACSL[i].ArmData[j] = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                        }
                        temp += 4;
                    }
                }

                for (int i = 1; i <= 4; i++) //Arm No.
                {
                    for (int j = 1; j <= 18; j++) //Station No.
                    {
                        // The number of records per arm and station comes from the Cycle just
                        // read. A wrong count on an earlier arm shifts the offset of every later
                        // record.
                        for (int k = 1; k <= _dh.ACSL[i].Cycle; k++)
                        {
                            sB = new byte[4];
                            try
                            {
                                // Array.Copy checks bounds before it copies anything. When the
                                // file ends early it throws and leaves sB all zero, and the parse
                                // below turns that into 0.
                                Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                            }
                            catch (Exception)
                            {
                                // When temp equals the file length exactly, this branch fills
                                // fileBytes with zeros and then points the local fileBytes at a
                                // new zero array of temp + 4 bytes. In both cases the missing
                                // record and every later one read as 0, because each next copy
                                // starts at or past the end again. For example, a 642-byte file
                                // with Cycle 1 on arm 1 gives 18 zero records.
                                if (fileBytes.Length == temp)
                                {
                                    byte[] again = new byte[(temp) + sB.Length];
                                    Array.Copy(again, 0, fileBytes, 0, fileBytes.Length);
                                    fileBytes = new byte[(temp) + sB.Length];
                                    Array.Copy(fileBytes, 0, again, 0, again.Length);
                                }
                            }
                            try
                            {
                                // The cycle is the first index and the station the second, as
                                // FileIO writes them.
                                _dh.ACSL[i].Record[k, j] = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                            }
                            catch (Exception ex)
                            {
                                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                                    _dh.ACSL[i].Record[k, j] = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                            }

                            temp += 4;
                        }
                    }
                }

                //if file does not contain any arm-cycle settings or does not contain type number than file contents are invalid
                if (_dh.ACSL.Count > 0 && _dh.MT.TypeNumber >= 0)
                {
                    // ACSL already holds the placeholder and four arms here, so the outcome
                    // depends on TypeNumber. The -1 given to a blank type slot leaves the flag
                    // untouched.
                    IsSuccessful = true;
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Read old file version
        /// </summary>
        private static void ReadOldFile(out int temp, ref DataHolder _dh, byte[] fileBytes)
        {
            // The "1.2" layout has a 3-byte identifier, so its type number sits at offsets 3 to 32
            // and every later header field is one byte earlier than in ReadFile.
            temp = 0;
            // This method has no outer try; its exceptions go straight to FileIO, which rethrows
            // them.
            byte[] sB = new byte[30];
            Array.Copy(fileBytes, 3, sB, 0, sB.Length);
            try
            {
                _dh.MT.TypeNumber = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.TypeNumber = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "-1" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            // Two-byte machine fields are read at offsets 33, 35 and so on up to 51, ending the
            // header at 53.
            sB = new byte[2];
            Array.Copy(fileBytes, 33, sB, 0, sB.Length);
            try
            {
                _dh.MT.NumberArm = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.NumberArm = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 35, sB, 0, sB.Length);
            try
            {
                _dh.MT.NumberOven = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.NumberOven = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 37, sB, 0, sB.Length);
            try
            {
                _dh.MT.NumberWait = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.NumberWait = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 39, sB, 0, sB.Length);
            try
            {
                _dh.MT.NumberCool = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.NumberCool = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 41, sB, 0, sB.Length);
            try
            {
                _dh.MT.NumberDemold = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.NumberDemold = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 43, sB, 0, sB.Length);
            try
            {
                _dh.MT.NumberPreOven = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.NumberPreOven = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 45, sB, 0, sB.Length);
            try
            {
                _dh.MT.NumberStations = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.NumberStations = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 47, sB, 0, sB.Length);
            try
            {
                _dh.MT.ArmMove = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.ArmMove = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 49, sB, 0, sB.Length);
            try
            {
                _dh.MT.OvenDoor = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.OvenDoor = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            sB = new byte[2];
            Array.Copy(fileBytes, 51, sB, 0, sB.Length);
            try
            {
                _dh.MT.CoolDoor = Convert.ToInt32(Encoding.UTF8.GetString(sB)); //Cool Door
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    _dh.MT.CoolDoor = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            // The same placeholder at index 0 as in ReadFile keeps the arms at indexes 1 to 4.
            _dh.ACSL.Add(new ArmCycleSettings());
            //Arm Cycle Settings (1-231)
            temp = 53;
            // Arm blocks keep the 70-byte shape shifted back one byte: they start at 53, 123, 193
            // and 263 and end at 333.
            for (int i = 1; i <= 4; i++)
            {
                ArmCycleSettings _acs = new ArmCycleSettings();
                // The part-name slot is 30 bytes, the same as in the current layout.
                sB = new byte[30];
                Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                _acs.PartName = Encoding.UTF8.GetString(sB).Replace("\0", "");

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 30, sB, 0, sB.Length);
                try
                {
                    _acs.Oven = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Oven = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 34, sB, 0, sB.Length);
                try
                {
                    _acs.Wait = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Wait = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 38, sB, 0, sB.Length);
                try
                {
                    _acs.Cool1 = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Cool1 = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 42, sB, 0, sB.Length);
                try
                {
                    _acs.Cool2 = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Cool2 = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 46, sB, 0, sB.Length);
                try
                {
                    _acs.Demold = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Demold = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 50, sB, 0, sB.Length);
                try
                {
                    _acs.Delay = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Delay = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 54, sB, 0, sB.Length);
                try
                {
                    _acs.Period8hrs = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Period8hrs = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 58, sB, 0, sB.Length);
                try
                {
                    _acs.Period12hrs = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Period12hrs = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 62, sB, 0, sB.Length);
                try
                {
                    _acs.Period24hrs = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Period24hrs = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                sB = new byte[4];
                Array.Copy(fileBytes, temp + 66, sB, 0, sB.Length);
                try
                {
                    _acs.Period5days = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _acs.Period5days = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }

                temp += 70;
                _dh.ACSL.Add(_acs);
            }

            //Other Settings
            int cInt = 0;
            // The period code is read at offsets 333 to 336 and decoded the same way as in
            // ReadFile.
            sB = new byte[4];
            Array.Copy(fileBytes, temp, sB, 0, sB.Length);
            try
            {
                cInt = Convert.ToInt32(Encoding.UTF8.GetString(sB));
            }
            catch (Exception ex)
            {
                if (Encoding.UTF8.GetString(sB).Contains("\0"))
                    cInt = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
            }

            switch (cInt)
            {
                case 1:
                    _dh.MT.Period = 28800;
                    break;
                case 2:
                    _dh.MT.Period = 43200;
                    break;
                case 3:
                    _dh.MT.Period = 86400;
                    break;
                case 4:
                    _dh.MT.Period = 432000;
                    break;
            }

            temp += 4;

            // In this layout each cycle count is only 2 bytes, at offsets 337, 339, 341 and 343,
            // so a count is at most two characters.
            for (int i = 1; i <= 4; i++)
            {
                sB = new byte[2];
                Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                try
                {
                    _dh.ACSL[i].Cycle = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                }
                catch (Exception ex)
                {
                    if (Encoding.UTF8.GetString(sB).Contains("\0"))
                        _dh.ACSL[i].Cycle = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                }
                temp += 2;
            }

            // The 72 station values keep 4-byte slots, at offsets 345 to 632.
            for (int i = 1; i <= 4; i++) //Arm No.
            {
                for (int j = 1; j <= 18; j++) //Station No.
                {
                    sB = new byte[4];
                    Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                    try
                    {
                        _dh.ACSL[i].ArmData[j] = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                    }
                    catch (Exception ex)
                    {
                        if (Encoding.UTF8.GetString(sB).Contains("\0"))
                            _dh.ACSL[i].ArmData[j] = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                    }
                    temp += 4;
                }
            }

            // This is the last block. Unlike ReadFile, no type-number test follows, and FileIO
            // sets the flag once this method returns.
            for (int i = 1; i <= 4; i++) //Arm No.
            {
                for (int j = 1; j <= 18; j++) //Station No.
                {
                    for (int k = 1; k <= _dh.ACSL[i].Cycle; k++)
                    {
                        // Records in this layout use 2-byte slots, so each arm contributes 18 x
                        // Cycle x 2 bytes. With Cycle 2 on one arm and 0 on the others, that is 72
                        // bytes, at offsets 633 to 704.
                        sB = new byte[2];
                        try
                        {
                            Array.Copy(fileBytes, temp, sB, 0, sB.Length);
                        }
                        catch (Exception ex)
                        {
                            // End-of-file handling works as in ReadFile but in 2-byte steps:
                            // records past the end of the file read as 0.
                            if (fileBytes.Length == temp)
                            {
                                byte[] again = new byte[(temp) + sB.Length];
                                Array.Copy(again, 0, fileBytes, 0, fileBytes.Length);
                                fileBytes = new byte[(temp) + sB.Length];
                                Array.Copy(fileBytes, 0, again, 0, again.Length);
                            }
                        }
                        try
                        {
                            _dh.ACSL[i].Record[k, j] = Convert.ToInt32(Encoding.UTF8.GetString(sB));
                        }
                        catch (Exception ex)
                        {
                            if (Encoding.UTF8.GetString(sB).Contains("\0"))
                                _dh.ACSL[i].Record[k, j] = Convert.ToInt32(string.IsNullOrEmpty(Encoding.UTF8.GetString(sB).Replace("\0", "")) ? "0" : (Encoding.UTF8.GetString(sB)).Replace("\0", ""));
                        }
                        temp += 2;
                    }
                }
            }
        }
        #endregion
    }
}
