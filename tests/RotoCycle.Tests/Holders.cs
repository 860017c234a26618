/*
 * Builds the holder that the file and report tests start from. Every value follows a simple
 * formula of arm, stage and cycle, so a test can work out any expected number by hand.
 */
using System.Collections.Generic;
using RotoCycle.Model;

namespace RotoCycle.Tests
{
    /// <summary>
    /// Builds a holder as the main window leaves it after a run: arms at ACSL[1..4] behind an
    /// empty entry at ACSL[0], and the machine's labels in IText and OText.
    /// </summary>
    internal static class Holders
    {
        /// <summary>
        /// Four arms are always built; numberArm only sets the stored count. The period is given in
        /// seconds.
        /// </summary>
        public static DataHolder Recorded(int numberArm, int period)
        {
            DataHolder dh = new DataHolder();
            dh.FD = new FileDetail { Name = "run.cyc" };
            dh.MT.TypeNumber = 10;
            dh.MT.Type = "Turret - 4 Arm - 2 Load/Unload";
            dh.MT.NumberArm = numberArm;
            dh.MT.NumberOven = 1;
            dh.MT.NumberCool = 2;
            dh.MT.NumberDemold = 2;
            dh.MT.NumberStations = 12;
            dh.MT.ArmMove = 20;
            dh.MT.OvenDoor = 10;
            dh.MT.CoolDoor = 15;
            dh.MT.Period = period;
            dh.MT.IText = new List<string> { "Parts", "Oven", "Wait", "Cooler 1", "Cooler 2", "Demold", "Delay" };
            dh.MT.OText = new List<string>();
            // Eighteen stage labels, "Step 0" to "Step 17", one for each of the 18 stage columns.
            for (int i = 0; i < 18; i++)
                dh.MT.OText.Add("Step " + i);
            // The empty entry at index 0 keeps arm a at ACSL[a].
            dh.ACSL.Add(new ArmCycleSettings());
            for (int a = 1; a <= 4; a++)
            {
                ArmCycleSettings acs = new ArmCycleSettings
                {
                    PartName = "Tank " + a,
                    Oven = 10 + a,
                    Wait = a,
                    Cool1 = 20 + a,
                    Cool2 = 30 + a,
                    Demold = 15,
                    Delay = 0,
                    Period8hrs = 12 + a,
                    Period12hrs = 18 + a,
                    Period24hrs = 36 + a,
                    Period5days = 180 + a,
                    Cycle = 2 + a
                };
                for (int j = 1; j <= 18; j++)
                {
                    // Stage j of arm a is worth 60j + a; arm 2 stage 18 gives 1082.
                    acs.ArmData[j] = 60 * j + a;
                    // Each record is worth 600 + 100a + 10j + k; arm 2, stage 13, cycle 4 gives
                    // 934.
                    for (int k = 1; k <= acs.Cycle; k++)
                        acs.Record[k, j] = 600 + 100 * a + 10 * j + k;
                }
                dh.ACSL.Add(acs);
            }
            return dh;
        }
    }
}
