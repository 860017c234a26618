/*
 * Runs a fixed-step time simulation of two arms, each cycling through oven, door/move, cooler,
 * demolding and return stages, where the move into the return stage depends on the other arm's
 * stage. Shuttle2 loads stage durations from the window's text boxes into dh.ACSL[arm].ArmData,
 * indexed by stage number. It then steps Module.k from 0 to Period, advancing each arm's
 * Module.tcurrent and moving the arm on when its stage's duration is reached. Shuttle2Free reads
 * the other arm's Module.action to decide whether an arm leaving demolding may go straight to
 * return. Completed cycles are counted at each Module.periodset checkpoint, shown in the summary
 * grid and finally stored in the Period fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using MahApps.Metro.Controls;
using RotoCycle.Helper;
using RotoCycle.BL;
using RotoCycle.Model;
using Microsoft.Win32;
using System.Resources;
using System.Reflection;
using Module = RotoCycle.Helper.Module;


namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    public partial class Simulation : MetroWindow
    {
        /// <summary>
        /// Stage numbers double as ArmData and Record column indices: 1 oven, 3 door open/close
        /// plus arm move, 7 cooler, 13 demolding, 14 waiting for the other arm, 15 return. Any
        /// non-numeric text in a duration box makes Convert.ToInt32 throw a FormatException, which
        /// this method does not catch.
        /// </summary>
        private void Shuttle2()
        {
            // Slots 2 and 6 of t are never added to, so a CTC entry that reads them always shows 0
            // percent.
            long[] t = new long[7];
            // Both arms' ArmData are cleared first, so any duration whose text box is not found
            // stays 0 and that stage ends on the first tick it is checked.
            Array.Clear(dh.ACSL[1].ArmData, 0, dh.ACSL[1].ArmData.Length);
            Array.Clear(dh.ACSL[2].ArmData, 0, dh.ACSL[2].ArmData.Length);
            // ***************** Arm 1 ***************************   
            var armGrid = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm1");
            if (armGrid != null)
            {
                // The oven box value is multiplied by 60 into the units that tcurrent and tstep
                // count in, e.g. "45" becomes 2700.
                var oven = TreeHelper.FindChild<TextBox>(armGrid, "txtOvenArm1");
                if (oven != null)
                    dh.ACSL[1].ArmData[1] = Convert.ToInt32(string.IsNullOrEmpty(oven.Text) ? "0" : oven.Text) * 60;
            }
            // The zero entries at 2, 8 and 14 fill slots between stage numbers; because slot 14 is
            // 0, the waiting stage is re-checked on every tick.
            dh.ACSL[1].ArmData[2] = 0;
            // The door/move time is the sum of the two shared boxes, not scaled by 60, e.g. 30 and
            // 20 give 50.
            dh.ACSL[1].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty((txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) +
                              Convert.ToInt32(string.IsNullOrEmpty((txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);

            if (armGrid != null)
            {
                // Arm 1 reads its cooler time from the Cooler1 box, while arm 2 reads it from the
                // Cooler2 box.
                var cooler = TreeHelper.FindChild<TextBox>(armGrid, "txtCooler1Arm1");
                if (cooler != null)
                    dh.ACSL[1].ArmData[7] = Convert.ToInt32(string.IsNullOrEmpty(cooler.Text) ? "0" : cooler.Text) * 60;
            }
            dh.ACSL[1].ArmData[8] = 0;

            if (armGrid != null)
            {
                var demold = TreeHelper.FindChild<TextBox>(armGrid, "txtDemoldingArm1");
                if (demold != null)
                    dh.ACSL[1].ArmData[13] = Convert.ToInt32(string.IsNullOrEmpty(demold.Text) ? "0" : demold.Text) * 60;
            }
            dh.ACSL[1].ArmData[14] = 0;
            // This is only the starting return time; it is reloaded at each demolding finish
            // because waiting in stage 14 shortens it.
            dh.ACSL[1].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty((txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) +
                                    Convert.ToInt32(string.IsNullOrEmpty((txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
           

            // Cycle indexes Record rows and starts at 1, so row 0 is never written here.
            dh.ACSL[1].Cycle = 1;
            Module.tcurrent[1] = 0;

            // ***************** Arm 2 ***************************   
            armGrid = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm2");
            if (armGrid != null)
            {
                var oven = TreeHelper.FindChild<TextBox>(armGrid, "txtOvenArm2");
                if (oven != null)
                    dh.ACSL[2].ArmData[1] = Convert.ToInt32(string.IsNullOrEmpty(oven.Text) ? "0" : oven.Text) * 60;
            }
            dh.ACSL[2].ArmData[2] = 0;
            dh.ACSL[2].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty((txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) +
                              Convert.ToInt32(string.IsNullOrEmpty((txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);

            if (armGrid != null)
            {
                var cooler = TreeHelper.FindChild<TextBox>(armGrid, "txtCooler2Arm2");
                if (cooler != null)
                    dh.ACSL[2].ArmData[7] = Convert.ToInt32(string.IsNullOrEmpty(cooler.Text) ? "0" : cooler.Text) * 60;
            }
            dh.ACSL[2].ArmData[8] = 0;

            if (armGrid != null)
            {
                var demold = TreeHelper.FindChild<TextBox>(armGrid, "txtDemoldingArm2");
                if (demold != null)
                    dh.ACSL[2].ArmData[13] = Convert.ToInt32(string.IsNullOrEmpty(demold.Text) ? "0" : demold.Text) * 60;
            }
            dh.ACSL[2].ArmData[14] = 0;
            dh.ACSL[2].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty((txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) +
                                     Convert.ToInt32(string.IsNullOrEmpty((txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
            
            dh.ACSL[2].Cycle = 1;
            Module.tcurrent[2] = 0;

            // ********************************************            
            Array.Clear(dh.ACSL[1].Record, 0, dh.ACSL[1].Record.Length);
            Array.Clear(dh.ACSL[2].Record, 0, dh.ACSL[2].Record.Length);
            // The arms start out of phase: arm 1 begins in the oven and arm 2 begins in demolding.
            Module.action[1] = 1;
            Module.action[2] = 13;
            // startpos records each arm's starting stage; slots above NumberArm stay 0.
            Array.Clear(Module.startpos, 0, Module.startpos.Length);
            for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                Module.startpos[i] = Module.action[i];
            Array.Clear(t, 0, t.Length);
            // p is the next checkpoint time and j is the totals column it fills, from 1 to 4,
            // matching the 8-hour, 12-hour, 24-hour and 5-day fields set at the end.
            long p = Module.periodset[1];
            int j = 1;
            Array.Clear(totals, 0, totals.Length);

            for (Module.k = 0; Module.k <= Period; Module.k = Module.k + tstep)
            {
                // t[3] and t[4] track cooling time of arm 1 and arm 2 separately, once per
                // step, while t[1] and t[5] add oven and demoulding time for both arms.
                if (Module.action[1] == 7) t[3] = t[3] + tstep;
                if (Module.action[2] == 7) t[4] = t[4] + tstep;
                // Arm 1 is handled before arm 2 on each tick, so Shuttle2Free for arm 2 already
                // sees arm 1's stage as updated on that tick.
                for (Module.i = 1; Module.i <= MTL[dh.MT.TypeNumber].NumberArm; Module.i++)
                {
                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] + tstep;
                    if (Module.action[Module.i] == 1) t[1] = t[1] + tstep;
                    if (Module.action[Module.i] == 13) t[5] = t[5] + tstep;

                    // A stage ends once its time reaches its duration, with at most one transition
                    // per arm per tick. Each case subtracts the duration, so any overshoot carries
                    // into the next stage: with a duration of 55 and a tstep of 10, tcurrent
                    // reaches 60 and 5 carries over.
                    if (Module.tcurrent[Module.i] >= dh.ACSL[Module.i].ArmData[Module.action[Module.i]])
                    {
                        switch (Module.action[Module.i])
                        {

                            case 1:
                                // Record stores the configured duration, not the elapsed time
                                // including the overshoot.
                                dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[1];
                                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[1];
                                Module.action[Module.i] = 3; // open door
                                // The door/move time is reloaded from the boxes on every oven
                                // exit.
                                dh.ACSL[Module.i].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty((txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) +
                                                               Convert.ToInt32(string.IsNullOrEmpty((txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                break;

                            case 3:
                                dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[3];
                                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[3];
                                Module.action[Module.i] = 7;
                                break;

                            case 7:
                                // Arm 2's cooler time is written to column 10 instead of 7; the
                                // end-of-run record uses the same split.
                                if (Module.i == 1)
                                {
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, 7] = dh.ACSL[Module.i].ArmData[7];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[7];
                                }
                                else
                                {
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, 10] = dh.ACSL[Module.i].ArmData[7];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[7];
                                }
                                Module.action[Module.i] = 13;
                                break;


                            case 13:
                                dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[13];
                                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[13];
                                // Return time is reset to the full door plus move time because
                                // waiting in stage 14 may have shortened it during the last cycle.
                                dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty((txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) +
                                Convert.ToInt32(string.IsNullOrEmpty((txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                // If the other arm is not in the oven, door or return stage, this
                                // arm goes straight to return; otherwise it waits in stage 14.
                                if (Shuttle2Free(Module.i) == Module.i)
                                {
                                    Module.action[Module.i] = 15;
                                }
                                else Module.action[Module.i] = 14;
                                break;

                            case 14:
                                // Worked example of the shortening below, with door 30, move 20
                                // and tstep 10: successive waiting ticks give 50, 40, 30, then 20
                                // from then on.
                                if (Shuttle2Free(Module.i) == Module.i)
                                {
                                    // On release, the wait time is recorded, i.e. the demolding
                                    // overshoot plus a tstep for each waiting tick. tcurrent is
                                    // then reset to 0 instead of being carried over.
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                    Module.tcurrent[Module.i] = 0;
                                    Module.action[Module.i] = 15;
                                }
                                else Module.action[Module.i] = 14;
                                // While waiting, the return time is shortened by one tick on every
                                // waiting tick while it still includes door time, then held at the
                                // arm move time alone.
                                if (dh.ACSL[Module.i].ArmData[15] > Convert.ToInt32(string.IsNullOrEmpty((txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text))
                                    dh.ACSL[Module.i].ArmData[15] = dh.ACSL[Module.i].ArmData[15] - tstep;
                                else
                                    dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty((txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                break;

                            case 15:
                                // The recorded return time is the possibly shortened value.
                                dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[15];
                                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[15];
                                Module.action[Module.i] = 1;
                                // Moving to a new Record row closes the finished cycle.
                                dh.ACSL[Module.i].Cycle = dh.ACSL[Module.i].Cycle + 1;

                                // Returning here skips the end-of-run totals, so the Period fields
                                // keep whatever values they held before this run.
                                if (dh.ACSL[Module.i].Cycle >= 10000)
                                {
                                    clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "Shuttle1", "The Simulation has exceeded the maximum number of possible cycles (10,000).");
                                    MessageBox.Show(this, "The Simulation has exceeded the maximum number of possible cycles (10 000).", "Maximum Cycles Exceeded", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                                    return;
                                }

                                for (int i = 1; i <= CTC.Count; i++)
                                {
                                    // Each CTC entry gets the percentage of elapsed time spent in
                                    // its t slot, e.g. t[1] = 3600 and k = 7200 give 50; the
                                    // values update only at cycle ends. CTC must have no more than
                                    // 6 entries, since t has indices 0 to 6.
                                    CTC[i - 1].ActionValue = 100 * (t[i] / (double)Module.k);
                                }

                                // Shows elapsed hours with up to two decimals, e.g. k = 5400 gives
                                // "1.5".
                                txtPercentStation.Text = (Module.k / 3600m).ToString("#.##");
                                break;
                        }
                    }
                }

                // A checkpoint counts only once k is strictly past it.
                if (Module.k > p)
                {
                    for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                    {
                        totals[i, j] = 0;
                        for (int l = 1; l <= dh.ACSL[i].Cycle; l++)
                        {
                            // A cycle counts only if both its recorded oven and demolding times
                            // reach the configured durations. The unfinished current row is
                            // included but qualifies only once both of those stages have been
                            // written.
                            if (dh.ACSL[i].Record[l, 1] >= dh.ACSL[i].ArmData[1] && dh.ACSL[i].Record[l, 13] >= dh.ACSL[i].ArmData[13])
                                totals[i, j] = totals[i, j] + 1;
                        }
                    }

                    for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                    {
                        // The 8-hour box is always refreshed, the 12-hour box only once j reaches
                        // 2 and the 24-hour box only once j reaches 3; column 4 is never shown
                        // here.
                        armGrid = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + i.ToString());
                        if (armGrid != null)
                        {
                            var txtHours = TreeHelper.FindChild<TextBox>(armGrid, "txt8HoursArm" + i.ToString());
                            if (txtHours != null)
                                txtHours.Text = totals[i, 1].ToString();
                        }
                        if (j >= 2)
                        {
                            if (armGrid != null)
                            {
                                var txtHours = TreeHelper.FindChild<TextBox>(armGrid, "txt12HoursArm" + i.ToString());
                                if (txtHours != null)
                                    txtHours.Text = totals[i, 2].ToString();
                            }
                        }
                        if (j >= 3)
                        {
                            if (armGrid != null)
                            {
                                var txtHours = TreeHelper.FindChild<TextBox>(armGrid, "txt24HoursArm" + i.ToString());
                                if (txtHours != null)
                                    txtHours.Text = totals[i, 3].ToString();
                            }
                        }
                    }
                    // j stops at 4, after which p stays at periodset[4], so column 4 is recounted
                    // on every step past that time.
                    if (j < 4) j = j + 1;
                    p = Module.periodset[j];
                }
            }

            // A final count goes into the current column j, covering the span after the last
            // checkpoint crossed.
            for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
            {
                totals[i, j] = 0;
                for (int l = 1; l <= dh.ACSL[i].Cycle; l++)
                {
                    if (dh.ACSL[i].Record[l, 1] >= dh.ACSL[i].ArmData[1] && dh.ACSL[i].Record[l, 13] >= dh.ACSL[i].ArmData[13])
                        totals[i, j] = totals[i, j] + 1;
                }
            }
            // The time spent in each arm's unfinished stage is stored in that stage's column,
            // again putting arm 2's cooler time in column 10.
            dh.ACSL[1].Record[dh.ACSL[1].Cycle, Module.action[1]] = (int)Module.tcurrent[1];
            if (Module.action[2] == 7) dh.ACSL[2].Record[dh.ACSL[2].Cycle, 10] = (int)Module.tcurrent[2];
            else
            dh.ACSL[2].Record[dh.ACSL[2].Cycle, Module.action[2]] = (int)Module.tcurrent[2];

            for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
            {
                // Columns never reached during the run hold 0 from the earlier Array.Clear of
                // totals.
                dh.ACSL[i].Period8hrs = totals[i, 1];
                dh.ACSL[i].Period12hrs = totals[i, 2];
                dh.ACSL[i].Period24hrs = totals[i, 3];
                dh.ACSL[i].Period5days = totals[i, 4];
            }
        }

        /// <summary>
        /// Returns armcurrent when the other arm is not in stage 1, 3 or 15, and 0 otherwise; any
        /// armcurrent other than 1 or 2 also gives 0. Callers compare the result with their own arm
        /// number.
        /// </summary>
        private int Shuttle2Free(int armcurrent)
        {
            int n = 0;
            // If an exception occurs, it is logged and 0 is returned, which the caller treats as
            // not free.
            try
            {
                switch (armcurrent)
                {
                    case 2:
                        if ((Module.action[1] != 1) && (Module.action[1] != 3) && (Module.action[1] != 15))
                            n = 2;
                        break;

                    case 1:
                        if ((Module.action[2] != 1) && (Module.action[2] != 3) && (Module.action[2] != 15))
                            n = 1;
                        break;
                }
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Shuttle2Free", "");
            }
            return n;
        }
    }
}
