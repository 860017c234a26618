/*
 * Fills the machine-type list MTL with eleven fixed entries, at indices 0 to 10, and each entry
 * describes one machine layout. An entry holds arm and station counts, timing constants, an
 * 18-character Elements flag string and two lists of localized labels. The label lists are
 * positional. IText has seven slots: the part count plus six stage groups. OText has eighteen
 * slots, three per stage group: normal time, held-up time, and the move to the next stage. An
 * empty string fills every slot a layout does not use. In every entry, Elements has '1' exactly
 * where OText holds a label, so the flag string and the label list must be edited together.
 */
namespace RotoCycle.UI
{
    #region Using directive.

    using MahApps.Metro.Controls;
    using RotoCycle.BL;
    using RotoCycle.Helper;
    using RotoCycle.Model;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Xml.Serialization;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Point = System.Windows.Point;

    #endregion Using directive.
    public partial class Simulation : MetroWindow
    {

        #region Method.

        /// <summary>
        /// Each entry is built by Add and then filled through a fixed index, so MTL must be empty
        /// on entry. If items already exist, MTL[0] onward would address the old items, and the new
        /// ones would stay at their defaults. Application.Current must be set and every resource
        /// key must exist. TryFindResource returns null for an unknown key, and the ToString call
        /// on that null throws a NullReferenceException, which leaves MTL only partly filled.
        /// </summary>
        void LoadMachineData()
        {
            // Entry 0 is a three-arm layout with one each of oven, wait, cool and demould stations
            // and no pre-oven.
            MTL.Add(new MachineType());
            // TypeNumber repeats the list index in every entry, so an entry's position and its
            // number agree; inserting an entry out of order would break that match.
            MTL[0].TypeNumber = 0;
            // The Type caption is a literal English string, unlike the labels below, which are
            // resolved through resources.
            MTL[0].Type = "Indep. - 3 Arm / 4 Station";
            MTL[0].NumberArm = 3;
            MTL[0].NumberOven = 1;
            MTL[0].NumberWait = 1;
            MTL[0].NumberCool = 1;
            MTL[0].NumberDemold = 1;
            MTL[0].NumberPreOven = 0;
            // ArmMove 20 and OvenDoor 10 are the same in all eleven entries; CoolDoor is 10 except
            // in the two shuttle entries, which set it to 0.
            MTL[0].ArmMove = 20;
            MTL[0].OvenDoor = 10;
            MTL[0].CoolDoor = 10;
            // For every entry except the two shuttles, NumberStations equals the sum of the five
            // station counts above; here 1+1+1+1+0 gives 4.
            MTL[0].NumberStations = 4;
            // Elements is read as six groups of three flags, in the same order as the OText
            // triples: oven, wait, cool 1, cool 2, demould, pre-oven. Here "111 111 111 000 111
            // 000" turns on every group except cool 2 and pre-oven.
            MTL[0].Elements = "111111111000111000";
            // IText slot order is part count, oven, wait, cool 1, cool 2, demould, pre-oven. In
            // all eleven entries, slot k+1 is filled exactly when Elements group k is on.
            MTL[0].IText = new List<string>();

            // Each TryFindResource call reads the resource at this moment, and ToString copies its
            // text into the list, so a later change of resources does not reach labels already
            // stored.
            MTL[0].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[0].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[0].IText.Add(Application.Current.TryFindResource("Waitmins").ToString());
            MTL[0].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            // Slot 4 is empty because the cool 2 group is off; the empty string keeps the later
            // labels at their fixed positions instead of shifting them down.
            MTL[0].IText.Add("");
            MTL[0].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[0].IText.Add("");

            // OText takes three labels per group, so group k occupies indices 3k to 3k+2. For
            // example, the demould group (k = 4) sits at 12, 13 and 14.
            MTL[0].OText = new List<string>();
            MTL[0].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("MoveFromOvenToWait").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("WaitTime_NormalCycle").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("WaitTime_CycleHeld-Up").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("MoveFromWaitToCool1").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("MoveFromCool1ToDemold").ToString());
            // Indices 9 to 11 stay empty for the unused cool 2 group, matching "000" at the same
            // place in Elements.
            MTL[0].OText.Add("");
            MTL[0].OText.Add("");
            MTL[0].OText.Add("");
            MTL[0].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            // Index 13 here uses the key DemoldTime_OvenFull, where most other entries use
            // DemoldTime2_CycleHeld-up. With no pre-oven, the demould move at 14 goes straight to
            // the oven.
            MTL[0].OText.Add(Application.Current.TryFindResource("DemoldTime_OvenFull").ToString());
            MTL[0].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToOven").ToString());
            // The pre-oven triple at 15 to 17 is left empty, as Elements ends in "000".
            MTL[0].OText.Add("");
            MTL[0].OText.Add("");
            MTL[0].OText.Add("");

            // Entry 1 is entry 0 plus a pre-oven station: NumberPreOven 1 raises the station sum
            // to 1+1+1+1+1, which gives 5.
            MTL.Add(new MachineType());
            MTL[1].TypeNumber = 1;
            MTL[1].Type = "Indep. - 3 Arm / 5 Station";
            MTL[1].NumberArm = 3;
            MTL[1].NumberOven = 1;
            MTL[1].NumberWait = 1;
            MTL[1].NumberCool = 1;
            MTL[1].NumberDemold = 1;
            MTL[1].NumberPreOven = 1;
            MTL[1].ArmMove = 20;
            MTL[1].OvenDoor = 10;
            MTL[1].CoolDoor = 10;
            MTL[1].NumberStations = 5;
            // Only the last group differs from entry 0's flags, turning the pre-oven triple on.
            MTL[1].Elements = "111111111000111111";
            MTL[1].IText = new List<string>();

            MTL[1].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[1].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[1].IText.Add(Application.Current.TryFindResource("Waitmins").ToString());
            MTL[1].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[1].IText.Add("");
            MTL[1].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            // Slot 6, the pre-oven delay label, is filled only in entries whose Elements ends with
            // "111", which are entries 1, 2 and 3.
            MTL[1].IText.Add(Application.Current.TryFindResource("Pre_OvenDelaymins").ToString());

            MTL[1].OText = new List<string>();
            MTL[1].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("MoveFromOvenToWait").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("WaitTime_NormalCycle").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("WaitTime_CycleHeld-Up").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("MoveFromWaitToCool1").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("MoveFromCool1ToDemold").ToString());
            MTL[1].OText.Add("");
            MTL[1].OText.Add("");
            MTL[1].OText.Add("");
            MTL[1].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            // With a pre-oven present, the demould move targets the pre-oven rather than the oven,
            // and the pre-oven triple that follows closes the cycle with the move into the oven.
            MTL[1].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToPreOven").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("PreOvenTime_ForcedDelay").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("PreOvenTime_Ovenfull").ToString());
            MTL[1].OText.Add(Application.Current.TryFindResource("MoveFromPreOvenToOven").ToString());

            // Entry 2 drops the wait station and uses two coolers; its counts 1+0+2+1+1 give five
            // stations.
            MTL.Add(new MachineType());
            MTL[2].TypeNumber = 2;
            MTL[2].Type = "Indep. - 4 Arm / 5 Station";
            MTL[2].NumberArm = 4;
            MTL[2].NumberOven = 1;
            MTL[2].NumberWait = 0;
            MTL[2].NumberCool = 2;
            MTL[2].NumberDemold = 1;
            MTL[2].NumberPreOven = 1;
            MTL[2].ArmMove = 20;
            MTL[2].OvenDoor = 10;
            MTL[2].CoolDoor = 10;
            MTL[2].NumberStations = 5;
            // Here the wait group is the only one off in "111 000 111 111 111 111".
            MTL[2].Elements = "111000111111111111";
            MTL[2].IText = new List<string>();

            MTL[2].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[2].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            // The wait slot is empty, so the cool 1 and cool 2 labels keep slots 3 and 4.
            MTL[2].IText.Add("");
            MTL[2].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[2].IText.Add(Application.Current.TryFindResource("Cooler2mins").ToString());
            MTL[2].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[2].IText.Add(Application.Current.TryFindResource("Pre_OvenDelaymins").ToString());

            MTL[2].OText = new List<string>();
            MTL[2].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            // Without a wait stage, the oven move goes straight to cool 1, and the wait triple at
            // 3 to 5 is left empty.
            MTL[2].OText.Add(Application.Current.TryFindResource("MoveFromOvenToCool1").ToString());
            MTL[2].OText.Add("");
            MTL[2].OText.Add("");
            MTL[2].OText.Add("");
            MTL[2].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            // The cool 1 move now targets cool 2, whose triple at 9 to 11 is filled, and the cool
            // 2 move leads on to demould.
            MTL[2].OText.Add(Application.Current.TryFindResource("MoveFromCool1_Cool2").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("Cooltime2_Normalcycle").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("Cooltime2_CycleHeld-up").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("MoveFromCool2_Demold").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToPreOven").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("PreOvenTime_ForcedDelay").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("PreOvenTime_Ovenfull").ToString());
            MTL[2].OText.Add(Application.Current.TryFindResource("MoveFromPreOvenToOven").ToString());

            // Entry 3 is the only layout with all six groups on; every IText and OText slot holds
            // a label.
            MTL.Add(new MachineType());
            MTL[3].TypeNumber = 3;
            MTL[3].Type = "Indep. - 4 Arm / 6 Station";
            MTL[3].NumberArm = 4;
            MTL[3].NumberOven = 1;
            MTL[3].NumberWait = 1;
            MTL[3].NumberCool = 2;
            MTL[3].NumberDemold = 1;
            MTL[3].NumberPreOven = 1;
            MTL[3].ArmMove = 20;
            MTL[3].OvenDoor = 10;
            MTL[3].CoolDoor = 10;
            // The counts 1+1+2+1+1 give the six stations.
            MTL[3].NumberStations = 6;

            MTL[3].Elements = "111111111111111111";
            MTL[3].IText = new List<string>();

            MTL[3].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[3].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[3].IText.Add(Application.Current.TryFindResource("Waitmins").ToString());
            MTL[3].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[3].IText.Add(Application.Current.TryFindResource("Cooler2mins").ToString());
            MTL[3].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[3].IText.Add(Application.Current.TryFindResource("Pre_OvenDelaymins").ToString());

            MTL[3].OText = new List<string>();
            MTL[3].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("MoveFromOvenToWait").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("WaitTime_NormalCycle").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("WaitTime_CycleHeld-Up").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("MoveFromWaitToCool1").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("MoveFromCool1_Cool2").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("Cooltime2_Normalcycle").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("Cooltime2_CycleHeld-up").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("MoveFromCool2_Demold").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToPreOven").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("PreOvenTime_ForcedDelay").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("PreOvenTime_Ovenfull").ToString());
            MTL[3].OText.Add(Application.Current.TryFindResource("MoveFromPreOvenToOven").ToString());

            // Entry 4 is the first of the two shuttle layouts. Its counts 1+0+1+1+0 sum to 3, but
            // NumberStations is 2, so for shuttles the station count is not the sum of the counts.
            MTL.Add(new MachineType());
            MTL[4].TypeNumber = 4;
            MTL[4].Type = "Shuttle - 1 Arm";
            MTL[4].NumberArm = 1;
            MTL[4].NumberOven = 1;
            MTL[4].NumberWait = 0;
            MTL[4].NumberCool = 1;
            MTL[4].NumberDemold = 1;
            MTL[4].NumberPreOven = 0;
            MTL[4].ArmMove = 20;
            MTL[4].OvenDoor = 10;
            // CoolDoor is 0 only here and in entry 5, the two shuttle entries.
            MTL[4].CoolDoor = 0;
            MTL[4].NumberStations = 2;
            // Oven, cool 1 and demould are on; wait, cool 2 and pre-oven are off.
            MTL[4].Elements = "111000111000111000";
            MTL[4].IText = new List<string>();

            MTL[4].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[4].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[4].IText.Add("");
            MTL[4].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[4].IText.Add("");
            MTL[4].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[4].IText.Add("");

            MTL[4].OText = new List<string>();
            MTL[4].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[4].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[4].OText.Add(Application.Current.TryFindResource("MoveFromOvenToCool1").ToString());
            MTL[4].OText.Add("");
            MTL[4].OText.Add("");
            MTL[4].OText.Add("");
            MTL[4].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[4].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            MTL[4].OText.Add(Application.Current.TryFindResource("MoveFromCool1ToDemold").ToString());
            MTL[4].OText.Add("");
            MTL[4].OText.Add("");
            MTL[4].OText.Add("");
            MTL[4].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[4].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            // Without a pre-oven, the demould move returns to the oven, closing the cycle.
            MTL[4].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToOven").ToString());
            MTL[4].OText.Add("");
            MTL[4].OText.Add("");
            MTL[4].OText.Add("");

            // Entry 5 is the second shuttle. Its counts 1+0+2+2+0 sum to 5, while NumberStations
            // is 3.
            MTL.Add(new MachineType());
            MTL[5].TypeNumber = 5;
            MTL[5].Type = "Shuttle - 2 Arm";
            MTL[5].NumberArm = 2;
            MTL[5].NumberOven = 1;
            MTL[5].NumberWait = 0;
            MTL[5].NumberCool = 2;
            // NumberDemold is 2 here, yet Elements turns on a single demould group; the cool 2
            // group, which is on, carries the cool 2 labels in IText and OText.
            MTL[5].NumberDemold = 2;
            MTL[5].NumberPreOven = 0;
            MTL[5].ArmMove = 20;
            MTL[5].OvenDoor = 10;
            MTL[5].CoolDoor = 0;
            MTL[5].NumberStations = 3;
            MTL[5].Elements = "111000111111111000";
            MTL[5].IText = new List<string>();

            MTL[5].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[5].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[5].IText.Add("");
            MTL[5].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[5].IText.Add(Application.Current.TryFindResource("Cooler2mins").ToString());
            MTL[5].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[5].IText.Add("");

            MTL[5].OText = new List<string>();
            MTL[5].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("MoveFromOvenToCool1").ToString());
            MTL[5].OText.Add("");
            MTL[5].OText.Add("");
            MTL[5].OText.Add("");
            MTL[5].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("MoveFromCool1ToDemold").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("Cooltime2_Normalcycle").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("Cooltime2_CycleHeld-up").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("MoveFromCool2_Demold").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            MTL[5].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToOven").ToString());
            MTL[5].OText.Add("");
            MTL[5].OText.Add("");
            MTL[5].OText.Add("");

            // Entry 6 is a three-arm turret with one each of oven, cool and demould, giving three
            // stations. Its Elements, IText and OText equal entry 4's; it differs from entry 4
            // only in NumberArm, NumberStations and CoolDoor.
            MTL.Add(new MachineType());
            MTL[6].TypeNumber = 6;
            MTL[6].Type = "Turret - 3 Arm";
            MTL[6].NumberArm = 3;
            MTL[6].NumberOven = 1;
            MTL[6].NumberWait = 0;
            MTL[6].NumberCool = 1;
            MTL[6].NumberDemold = 1;
            MTL[6].NumberPreOven = 0;
            MTL[6].ArmMove = 20;
            MTL[6].OvenDoor = 10;
            MTL[6].CoolDoor = 10;
            MTL[6].NumberStations = 3;
            MTL[6].Elements = "111000111000111000";
            MTL[6].IText = new List<string>();

            MTL[6].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[6].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[6].IText.Add("");
            MTL[6].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[6].IText.Add("");
            MTL[6].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[6].IText.Add("");

            MTL[6].OText = new List<string>();
            MTL[6].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[6].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[6].OText.Add(Application.Current.TryFindResource("MoveFromOvenToCool1").ToString());
            MTL[6].OText.Add("");
            MTL[6].OText.Add("");
            MTL[6].OText.Add("");
            MTL[6].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[6].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            MTL[6].OText.Add(Application.Current.TryFindResource("MoveFromCool1ToDemold").ToString());
            MTL[6].OText.Add("");
            MTL[6].OText.Add("");
            MTL[6].OText.Add("");
            MTL[6].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[6].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            MTL[6].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToOven").ToString());
            MTL[6].OText.Add("");
            MTL[6].OText.Add("");
            MTL[6].OText.Add("");

            // Entry 7 adds a second cooler to the turret; its counts 1+0+2+1+0 give four stations,
            // and the cool 2 group turns on in Elements.
            MTL.Add(new MachineType());
            MTL[7].TypeNumber = 7;
            MTL[7].Type = "Turret - 4 Arm - 2 Cool";
            MTL[7].NumberArm = 4;
            MTL[7].NumberOven = 1;
            MTL[7].NumberWait = 0;
            MTL[7].NumberCool = 2;
            MTL[7].NumberDemold = 1;
            MTL[7].NumberPreOven = 0;
            MTL[7].ArmMove = 20;
            MTL[7].OvenDoor = 10;
            MTL[7].CoolDoor = 10;
            MTL[7].NumberStations = 4;
            MTL[7].Elements = "111000111111111000";
            MTL[7].IText = new List<string>();

            MTL[7].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[7].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[7].IText.Add("");
            MTL[7].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[7].IText.Add(Application.Current.TryFindResource("Cooler2mins").ToString());
            MTL[7].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[7].IText.Add("");

            MTL[7].OText = new List<string>();
            MTL[7].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("MoveFromOvenToCool1").ToString());
            MTL[7].OText.Add("");
            MTL[7].OText.Add("");
            MTL[7].OText.Add("");
            MTL[7].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            // The cool 1 move targets cool 2 here, whereas entry 6 moves from cool 1 straight to
            // demould.
            MTL[7].OText.Add(Application.Current.TryFindResource("MoveFromCool1_Cool2").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("Cooltime2_Normalcycle").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("Cooltime2_CycleHeld-up").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("MoveFromCool2_Demold").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            MTL[7].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToOven").ToString());
            MTL[7].OText.Add("");
            MTL[7].OText.Add("");
            MTL[7].OText.Add("");

            // Entry 8 has two ovens and no wait station, yet its Elements turns the wait group on.
            // That second group carries the oven 2 labels in IText and OText, so which groups are
            // on is set by Elements, not by the NumberWait count.
            MTL.Add(new MachineType());
            MTL[8].TypeNumber = 8;
            MTL[8].Type = "Turret - 4 Arm - 2 Oven";
            MTL[8].NumberArm = 4;
            // The counts 2+0+1+1+0 give its four stations.
            MTL[8].NumberOven = 2;
            MTL[8].NumberWait = 0;
            MTL[8].NumberCool = 1;
            MTL[8].NumberDemold = 1;
            MTL[8].NumberPreOven = 0;
            MTL[8].ArmMove = 20;
            MTL[8].OvenDoor = 10;
            MTL[8].CoolDoor = 10;
            MTL[8].NumberStations = 4;
            MTL[8].Elements = "111111111000111000";
            MTL[8].IText = new List<string>();

            MTL[8].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            // The oven 1 and oven 2 labels take the oven and wait slots, 1 and 2.
            MTL[8].IText.Add(Application.Current.TryFindResource("Oven1mins").ToString());
            MTL[8].IText.Add(Application.Current.TryFindResource("Oven2mins").ToString());
            MTL[8].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[8].IText.Add("");
            MTL[8].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[8].IText.Add("");

            MTL[8].OText = new List<string>();
            MTL[8].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            // The oven 1 move leads to oven 2, whose triple at 3 to 5 ends with the move to cool
            // 1.
            MTL[8].OText.Add(Application.Current.TryFindResource("MoveFromOven1ToOven2").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("OvenTime2_NormalCycle").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("OvenTime2_CycleHelpUp").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("MoveFromOven2ToCool1").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("MoveFromCool1ToDemold").ToString());
            MTL[8].OText.Add("");
            MTL[8].OText.Add("");
            MTL[8].OText.Add("");
            MTL[8].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            MTL[8].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToOven").ToString());
            MTL[8].OText.Add("");
            MTL[8].OText.Add("");
            MTL[8].OText.Add("");

            // Entry 9 has one cooler and two demould stations. Its counts 1+0+1+2+0 give four
            // stations, with Elements "111 000 111 111 111 000".
            MTL.Add(new MachineType());
            MTL[9].TypeNumber = 9;
            MTL[9].Type = "Turret - 4 Arm - 2 Load/Unload";
            MTL[9].NumberArm = 4;
            MTL[9].NumberOven = 1;
            MTL[9].NumberWait = 0;
            MTL[9].NumberCool = 1;
            MTL[9].NumberDemold = 2;
            MTL[9].NumberPreOven = 0;
            MTL[9].ArmMove = 20;
            MTL[9].OvenDoor = 10;
            MTL[9].CoolDoor = 10;
            MTL[9].NumberStations = 4;
            MTL[9].Elements = "111000111111111000";
            MTL[9].IText = new List<string>();

            MTL[9].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[9].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[9].IText.Add("");
            MTL[9].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            // The demould 1 and demould 2 labels take slots 4 and 5, which are on in Elements.
            MTL[9].IText.Add(Application.Current.TryFindResource("Demolding1mins").ToString());
            MTL[9].IText.Add(Application.Current.TryFindResource("Demolding2mins").ToString());
            MTL[9].IText.Add("");

            MTL[9].OText = new List<string>();
            MTL[9].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[9].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[9].OText.Add(Application.Current.TryFindResource("MoveFromOvenToCool1").ToString());
            MTL[9].OText.Add("");
            MTL[9].OText.Add("");
            MTL[9].OText.Add("");
            MTL[9].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[9].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            // The cool 1 move names demould 1 as its target, not the single demould station of
            // entries 6 to 8.
            MTL[9].OText.Add(Application.Current.TryFindResource("MoveFromCool1ToDemold1").ToString());
            // Demould 1 fills the second cooler group and demould 2 the demould group, where
            // Turret4c records them; the last move returns to the oven and the pre-oven group
            // stays empty.
            MTL[9].OText.Add(Application.Current.TryFindResource("DemoldTime1_Normalcycle").ToString());
            MTL[9].OText.Add(Application.Current.TryFindResource("DemoldTime1_CycleHeld-up").ToString());
            MTL[9].OText.Add(Application.Current.TryFindResource("MoveFromDemold1ToDemold2").ToString());
            // Indices 12 and 13 use DemoldTime3 keys, while every other entry places the
            // DemoldTime2 normal-cycle key at index 12.
            MTL[9].OText.Add(Application.Current.TryFindResource("DemoldTime3_Normalcycle").ToString());
            MTL[9].OText.Add(Application.Current.TryFindResource("DemoldTime3_CycleHeldUp").ToString());
            MTL[9].OText.Add(Application.Current.TryFindResource("MoveFromDemold2ToOven").ToString());
            MTL[9].OText.Add("");
            MTL[9].OText.Add("");
            MTL[9].OText.Add("");

            // Entry 10 is a four-arm turret with a wait stage beside its cooler; its counts
            // 1+1+1+1+0 give four stations.
            MTL.Add(new MachineType());
            MTL[10].TypeNumber = 10;
            MTL[10].Type = "Turret - 4 Arm - Cool/Wait";
            MTL[10].NumberArm = 4;
            MTL[10].NumberOven = 1;
            MTL[10].NumberWait = 1;
            MTL[10].NumberCool = 1;
            MTL[10].NumberDemold = 1;
            MTL[10].NumberPreOven = 0;
            MTL[10].ArmMove = 20;
            MTL[10].OvenDoor = 10;
            MTL[10].CoolDoor = 10;
            MTL[10].NumberStations = 4;
            // The Elements string and the IText slots match entry 0's, and its OText matches entry
            // 0's except for the demould held-up key at index 13.
            MTL[10].Elements = "111111111000111000";
            MTL[10].IText = new List<string>();

            MTL[10].IText.Add(Application.Current.TryFindResource("NumberOfParts").ToString());
            MTL[10].IText.Add(Application.Current.TryFindResource("Ovenmins").ToString());
            MTL[10].IText.Add(Application.Current.TryFindResource("Waitmins").ToString());
            MTL[10].IText.Add(Application.Current.TryFindResource("Cooler1mins").ToString());
            MTL[10].IText.Add("");
            MTL[10].IText.Add(Application.Current.TryFindResource("Demoldingmins").ToString());
            MTL[10].IText.Add("");


            // The wait group occupies indices 3 to 5, between the oven move and the cool 1 triple.
            MTL[10].OText = new List<string>();
            MTL[10].OText.Add(Application.Current.TryFindResource("OvenTime_NormalCycle").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("OvenTime_CycleHeld-Up").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("MoveFromOvenToWait").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("WaitTime_NormalCycle").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("WaitTime_CycleHeld-Up").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("MoveFromWaitToCool1").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("CoolTime1_Normalcycle").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("CoolTime1_CycleHeld-up").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("MoveFromCool1ToDemold").ToString());
            MTL[10].OText.Add("");
            MTL[10].OText.Add("");
            MTL[10].OText.Add("");
            MTL[10].OText.Add(Application.Current.TryFindResource("DemoldTime2_Normalcycle").ToString());
            MTL[10].OText.Add(Application.Current.TryFindResource("DemoldTime2_CycleHeld-up").ToString());
            // This is the last entry, so the list holds eleven items and valid indices into MTL
            // run from 0 to 10; the pre-oven triple below stays empty.
            MTL[10].OText.Add(Application.Current.TryFindResource("MoveFromDemoldToOven").ToString());
            MTL[10].OText.Add("");
            MTL[10].OText.Add("");
            MTL[10].OText.Add("");

        }
    }
    #endregion Method.
}
