/*
 * Simulates arms cycling through four timed stations (states 1, 7, 10 and 13) in fixed time steps
 * and counts how many complete cycles each arm finishes. Station times are read from the window's
 * text boxes into each arm's ArmData, indexed by the same state codes the state machine uses, so
 * ArmData[action] is the limit for the arm's current state. Each step advances every arm's timer,
 * moves arms that reached their limit to the next state and writes the time spent into
 * Record[Cycle, state]. Whenever the shared clock Module.k passes the next Module.periodset
 * threshold, finished cycles are counted and shown, and at the end the counts are stored on ACSL.
 */
using System;
using MahApps.Metro.Controls;
using RotoCycle.BL;
using RotoCycle.Helper;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Module = RotoCycle.Helper.Module;
using System.Windows.Markup;
using Microsoft.Win32;
using System.IO.Packaging;

namespace RotoCycle.UI
{
    public partial class Simulation : MetroWindow
    {       

        /// <summary>
        /// Runs the whole simulation in one call: it reads settings from text boxes, changes the
        /// shared Module arrays and each arm's ACSL entry, and writes results into text boxes and
        /// CTC as it goes. It needs Elements to have at least 14 characters and Module.periodset to
        /// have entries up to index 4.
        /// </summary>
        void Turret4a()
        {
            try
            {
                // Time spent in each station, summed over all arms: slot 1 for state 1, slot 3 for
                // 7, slot 4 for 10 and slot 5 for 13. Slots 0, 2 and 6 are never added to.
                long[] actiontotal = new long[7];
                // Arms are numbered from 1, so index 0 of ACSL, tcurrent and action is not used
                // here.
                for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; ++i)
                {
                    // Because the arm's data is cleared first, a station whose Elements flag is
                    // not "1" keeps a limit of 0, and an arm passes through it on the first step
                    // it arrives.
                    Array.Clear(dh.ACSL[i].ArmData, 0, dh.ACSL[i].ArmData.Length);
                    Grid grdTbmArm = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                    // Character 1 of Elements (zero-based) enables the oven inputs; if the string
                    // is too short, Substring throws, and the catch logs the error and rethrows
                    // it.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(1, 1).Equals("1"))
                    {
                        if (grdTbmArm != null)
                        {
                            TextBox txtOven = TreeHelper.FindChild<TextBox>(grdTbmArm, "txtOvenArm" + i.ToString());
                            // Minutes are multiplied by 60, so ArmData holds seconds; "15" becomes
                            // 900. An empty box counts as 0, but non-numeric text makes
                            // Convert.ToInt32 throw. If the arm's grid or box is not found, the
                            // value stays 0.
                            if (txtOven != null) dh.ACSL[i].ArmData[1] = Convert.ToInt32(string.IsNullOrEmpty(txtOven.Text) ? "0" : txtOven.Text) * 60;
                        }
                        // Slot 2 is the wait state after the oven; its limit of 0 makes the wait
                        // case run on every step until the arm can move on.
                        dh.ACSL[i].ArmData[2] = 0;
                        // Transfer time is door time plus arm move time, for example 30 + 20 = 50
                        // seconds; the wait case later counts it down.
                        dh.ACSL[i].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    // Character 7 enables the first cooler, whose dwell, wait and transfer times
                    // go into slots 7, 8 and 9.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1).Equals("1"))
                    {
                        if (grdTbmArm != null)
                        {
                            TextBox txtBuffer = TreeHelper.FindChild<TextBox>(grdTbmArm, "txtCooler1Arm" + i.ToString());
                            if (txtBuffer != null) dh.ACSL[i].ArmData[7] = Convert.ToInt32(string.IsNullOrEmpty(txtBuffer.Text) ? "0" : txtBuffer.Text) * 60;
                        }
                        dh.ACSL[i].ArmData[8] = 0;
                        // Case 7 rebuilds slot 9 from the cooler door box each time an arm leaves
                        // state 7, replacing this starting value.
                        dh.ACSL[i].ArmData[9] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    // Character 10 enables the second cooler, using slots 10, 11 and 12.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(10, 1).Equals("1"))
                    {
                        if (grdTbmArm != null)
                        {
                            TextBox txtBuffer = TreeHelper.FindChild<TextBox>(grdTbmArm, "txtCooler2Arm" + i.ToString());
                            if (txtBuffer != null) dh.ACSL[i].ArmData[10] = Convert.ToInt32(string.IsNullOrEmpty(txtBuffer.Text) ? "0" : txtBuffer.Text) * 60;
                        }
                        dh.ACSL[i].ArmData[11] = 0;
                        dh.ACSL[i].ArmData[12] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    // Character 13 enables demolding, using slots 13, 14 and 15.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(13, 1).Equals("1"))
                    {
                        if (grdTbmArm != null)
                        {
                            TextBox txtBuffer = TreeHelper.FindChild<TextBox>(grdTbmArm, "txtDemoldingArm" + i.ToString());
                            if (txtBuffer != null) dh.ACSL[i].ArmData[13] = Convert.ToInt32(string.IsNullOrEmpty(txtBuffer.Text) ? "0" : txtBuffer.Text) * 60;
                        }
                        dh.ACSL[i].ArmData[14] = 0;
                        dh.ACSL[i].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    // Cycle starts at 1, so Record row 0 stays unused and the counting loops below
                    // start from 1.
                    dh.ACSL[i].Cycle = 1;
                    Module.tcurrent[i] = 0;
                    // Clearing Record makes rows for cycles not yet reached read 0, so they fail
                    // the counting test below.
                    Array.Clear(dh.ACSL[i].Record, 0, dh.ACSL[i].Record.Length);
                }
                // After this clear, any arm numbered above 4 keeps action 0, which no case
                // handles, so it never changes state.
                Array.Clear(Module.action, 0, Module.action.Length);
                // Start matrix arm 1 at 1 arm 2 at 13 arm 3 at 10 arm 4 at 7
                Module.action[1] = 1;
                Module.action[2] = 13;
                Module.action[3] = 10;
                Module.action[4] = 7;
                Array.Clear(Module.startpos, 0, Module.startpos.Length);
                // startpos keeps each arm's starting state next to the live action value.
                for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; ++i) Module.startpos[i] = Module.action[i];
                Array.Clear(actiontotal, 0, actiontotal.Length);

                // periodset[1] is the first reporting threshold, in the same units as Module.k;
                // periodindex is the totals column it fills.
                long periodEnd = Module.periodset[1];
                int periodindex = 1;
                Array.Clear(totals, 0, totals.Length);

                // Module.k and Module.i are shared fields used as loop counters, so their values
                // stay visible outside this method; k runs up to and including Period in steps of
                // tstep.
                for (Module.k = 0; Module.k <= Period; Module.k = Module.k + tstep)
                {
                    for (Module.i = 1; Module.i <= MTL[dh.MT.TypeNumber].NumberArm; ++Module.i)
                    {
                        // The timer advances before the state check, so at k = 0 every arm already
                        // has tstep on its timer.
                        Module.tcurrent[Module.i] += tstep;
                        if (Module.action[Module.i] == 1) actiontotal[1] = actiontotal[1] + tstep;
                        if (Module.action[Module.i] == 7) actiontotal[3] = actiontotal[3] + tstep;
                        if (Module.action[Module.i] == 10) actiontotal[4] = actiontotal[4] + tstep;
                        if (Module.action[Module.i] == 13) actiontotal[5] = actiontotal[5] + tstep;
                        // Since ArmData is indexed by state code, the current state's own slot is
                        // its time limit. Cases that subtract that limit carry any overshoot into
                        // the next state.
                        if (Module.tcurrent[Module.i] >= dh.ACSL[Module.i].ArmData[Module.action[Module.i]])
                        {
                            switch (Module.action[Module.i])
                            {
                                // Leaving the oven: the full oven time is recorded, any surplus
                                // stays on the timer (905 against 900 leaves 5), and the transfer
                                // time in slot 3 is rebuilt. The arm goes straight to transfer
                                // state 3 when Turret4Free returns 4 for it, otherwise to wait
                                // state 2.
                                case 1:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[1];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[1]; // Subtract time at position
                                    dh.ACSL[Module.i].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = 3;

                                    }
                                    else
                                        Module.action[Module.i] = 2;
                                    break;
                                // Waiting: this case runs every step because its limit is 0. Once
                                // Turret4Free returns 4, the whole waited time goes into Record
                                // column 2 and the timer restarts at 0. On every step here,
                                // including the one that ends the wait, slot 3 drops by tstep but
                                // not below the arm move time: with door 30, move 20 and tstep 10
                                // it goes 50, 40, 30, 20, 20.
                                case 2:
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 3;
                                    }
                                    else
                                        Module.action[Module.i] = 2;

                                    if (dh.ACSL[Module.i].ArmData[3] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[3] = dh.ACSL[Module.i].ArmData[3] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Transfer done: records the transfer time actually used, which
                                // waiting may have shortened, and moves the arm into the first
                                // cooler, state 7.
                                case 3:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[3];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[3]; // Subtract time at position
                                    Module.action[Module.i] = 7;
                                    break;
                                // Leaving the first cooler works like case 1, but slot 9 is
                                // rebuilt from the cooler door time, and the arm goes to 9 or
                                // waits in 8.
                                case 7:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[7];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[7]; // Subtract time at position
                                    dh.ACSL[Module.i].ArmData[9] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = 9;
                                    }
                                    else
                                        Module.action[Module.i] = 8;
                                    break;
                                // Same wait rule as case 2, recording into column 8 and counting
                                // slot 9 down toward the arm move time.
                                case 8:
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 9;
                                    }
                                    else
                                        Module.action[Module.i] = 8;

                                    if (dh.ACSL[Module.i].ArmData[9] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[9] = dh.ACSL[Module.i].ArmData[9] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[9] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // After this transfer the arm enters the second cooler, state 10.
                                case 9:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[9];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[9]; // Subtract time at position
                                    Module.action[Module.i] = 10;
                                    break;
                                // Leaving the second cooler rebuilds slot 12 from the cooler door
                                // time and goes to 12 or waits in 11.
                                case 10:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[10];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[10]; // Subtract time at position
                                    dh.ACSL[Module.i].ArmData[12] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = 12;
                                    }
                                    else
                                        Module.action[Module.i] = 11;
                                    break;
                                // Same wait rule as case 2, for slot 12.
                                case 11:
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 12;
                                    }
                                    else
                                        Module.action[Module.i] = 11;

                                    if (dh.ACSL[Module.i].ArmData[12] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[12] = dh.ACSL[Module.i].ArmData[12] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[12] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;                           
                                // After this transfer the arm enters demolding, state 13.
                                case 12:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[12];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[12]; // Subtract time at position
                                    Module.action[Module.i] = 13;
                                    break;
                                // Leaving demolding rebuilds slot 15 from the oven door time and
                                // goes to 15 or waits in 14.
                                case 13:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[13];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[13]; // Subtract time at position
                                    dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = 15;

                                    }
                                    else
                                        Module.action[Module.i] = 14;
                                    break;
                                // Same wait rule as case 2, for slot 15.
                                case 14:
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 15;
                                    }
                                    else
                                        Module.action[Module.i] = 14;

                                    if (dh.ACSL[Module.i].ArmData[15] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[15] = dh.ACSL[Module.i].ArmData[15] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Finishing transfer 15 closes the cycle: the arm returns to state
                                // 1 and later records go into a new Record row.
                                case 15:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[15];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[15]; // Subtract time at position
                                    Module.action[Module.i] = 1; // Set back to start
                                    dh.ACSL[Module.i].Cycle = dh.ACSL[Module.i].Cycle + 1;
                                    // The run stops once any one arm reaches 10,000 cycles. The
                                    // return skips the final counting, so the Period fields on
                                    // ACSL are not written in this run.
                                    if (dh.ACSL[Module.i].Cycle >= 10000)
                                    {
                                        clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "Turret4a", "The Simulation has exceeded the maximum number of possible cycles (10,000).");
                                        MessageBox.Show("The Simulation has exceeded the maximum number of possible cycles (10,000).", "Maximum Cycles Exceeded");
                                        return;
                                    }
                                    else
                                    {
                                        // Each CTC entry gets the share of elapsed time, as a
                                        // percentage, that arms spent in one station, summed over
                                        // all arms; 1,800 seconds in slot 1 at k = 3,600 gives 50.
                                        // Entries 1 and 5 stay 0 because slots 2 and 6 are never
                                        // added to. At k = 0 the division by a double zero gives
                                        // infinity or NaN instead of throwing.
                                        for (int j = 1; j <= 6; ++j)
                                        {
                                            CTC[j - 1].ActionValue = 100 * (actiontotal[j] / (double)Module.k);
                                        }
                                    }
                                    // Dividing by 3,600 turns the clock's seconds into hours. The
                                    // "#.##" format prints nothing for a value of 0.
                                    txtPercentStation.Text = (Module.k / 3600).ToString("#.##");
                                    break;
                            }
                        }
                    }

                    // Cycle counter
                    if (Module.k > periodEnd)
                    {
                        // Counts, for each arm, the cycles whose oven and demold records both
                        // reached their set times. Rows past the current cycle read 0, and the
                        // unfinished current cycle counts only once its demold time is recorded.
                        // An arm that starts mid-sequence, such as arm 2 at state 13, never fills
                        // row 1's oven column, so with an oven time above 0 its first partial
                        // cycle is not counted.
                        for (int arm = 1; arm <= MTL[dh.MT.TypeNumber].NumberArm; ++arm)
                        {
                            totals[arm, periodindex] = 0;
                            // This local k is separate from Module.k, which still holds the clock.
                            for (int k = 1; k <= dh.ACSL[arm].Cycle; ++k)
                            {
                                if (dh.ACSL[arm].Record[k, 1] >= dh.ACSL[arm].ArmData[1])
                                {
                                    if (dh.ACSL[arm].Record[k, 13] >= dh.ACSL[arm].ArmData[13]) // In demold
                                        totals[arm, periodindex] = totals[arm, periodindex] + 1;
                                }
                            }
                        }
                        // Refreshes the summary boxes. The 12-hour and 24-hour boxes are filled
                        // only once periodindex has reached their column.
                        for (int arm = 1; arm <= MTL[dh.MT.TypeNumber].NumberArm; ++arm)
                        {
                            Grid grdTbmArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + arm.ToString());
                            if (grdTbmArm != null)
                            {
                                TextBox txt8HoursArm = TreeHelper.FindChild<TextBox>(grdTbmArm, "txt8HoursArm" + arm.ToString());
                                if (txt8HoursArm != null) txt8HoursArm.Text = totals[arm, 1].ToString();
                            }
                            if (periodindex >= 2)
                            {
                                if (grdTbmArm != null)
                                {
                                    TextBox txt12HoursArm = TreeHelper.FindChild<TextBox>(grdTbmArm, "txt12HoursArm" + arm.ToString());
                                    if (txt12HoursArm != null) txt12HoursArm.Text = totals[arm, 2].ToString();
                                }
                            }
                            if (periodindex >= 3)
                            {
                                if (grdTbmArm != null)
                                {
                                    TextBox txt24HoursArm = TreeHelper.FindChild<TextBox>(grdTbmArm, "txt24HoursArm" + arm.ToString());
                                    if (txt24HoursArm != null) txt24HoursArm.Text = totals[arm, 3].ToString();
                                }
                            }
                        }
                        // Capping at 4 keeps the periodset and totals indices between 1 and 4.
                        if (periodindex < 4) periodindex++;
                        // The next threshold comes from Module.periodset. periodindex stops at
                        // 4, so after the last threshold the counts above are recalculated on
                        // every later step.
                        periodEnd = Module.periodset[periodindex];
                    }
                }
                // Period 5 days
                for (int arm = 1; arm <= MTL[dh.MT.TypeNumber].NumberArm; ++arm)
                {
                    // After the loop, periodindex is 4 if every threshold was passed. This stores
                    // the count for the full run in the 5-day column.
                    totals[arm, periodindex] = 0;
                    // Same count as inside the loop, over every row up to the last cycle reached.
                    // If the run ended before passing every threshold, periodindex is below 4, so
                    // this overwrites that column and column 4 stays 0.
                    for (int k = 1; k <= dh.ACSL[arm].Cycle; ++k)
                    {
                        if (dh.ACSL[arm].Record[k, 1] >= dh.ACSL[arm].ArmData[1])
                        {
                            if (dh.ACSL[arm].Record[k, 13] >= dh.ACSL[arm].ArmData[13])
                                totals[arm, periodindex] = totals[arm, periodindex] + 1;
                        }
                    }
                }

                // Stores the time spent so far in each arm's current state in its current row, so
                // the unfinished state is still kept in Record.
                for (int arm = 1; arm <= MTL[dh.MT.TypeNumber].NumberArm; ++arm) dh.ACSL[arm].Record[dh.ACSL[arm].Cycle, Module.action[arm]] = (int)Module.tcurrent[arm];    // final cycle part
                // Copies the four totals columns into the arm's period fields; a column that was
                // never filled stays 0 from the earlier clear.
                for (int arm = 1; arm <= MTL[dh.MT.TypeNumber].NumberArm; ++arm)
                {
                    dh.ACSL[arm].Period8hrs = totals[arm, 1];
                    dh.ACSL[arm].Period12hrs = totals[arm, 2];
                    dh.ACSL[arm].Period24hrs = totals[arm, 3];
                    dh.ACSL[arm].Period5days = totals[arm, 4];
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and passed on to RunSimulation, which reports it; the
                // totals from earlier in the run are not written back to ACSL.
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Turret4a", "");
                // A bare throw keeps the original stack trace.
                throw;
            }
        }




    }
}
