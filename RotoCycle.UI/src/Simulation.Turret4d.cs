/*
 * Simulates a turret machine over a fixed span of time by stepping a clock and moving each arm
 * through a numbered cycle of actions. Setup fills each arm's ArmData durations from the settings
 * text boxes, using the station flags in the machine type's Elements string, and places the arms
 * at staggered starting actions. The main loop advances Module.k by tstep and adds tstep to each
 * arm's timer in Module.tcurrent. It records each finished action's time into Record and sums
 * station time in k. Each time elapsed time passes a value in Module.periodset, completed cycles
 * are counted per arm into totals and shown on screen, and the final counts are stored on each arm
 * at the end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using RotoCycle.Helper;
using RotoCycle.Model;

namespace RotoCycle.UI
{
    public partial class Simulation : MetroWindow
    {
        private void Turret4d()
        {
            // Time accumulators indexed by the action counted: k[1] gathers time spent in action
            // 1, k[2] in action 4, k[3] in action 7 and k[5] in action 13. k[4] and k[6] are never
            // added to and stay 0, and k[0] is not used.
            long[] k = new long[7];

            // Any exception in setup or in the run lands in the catch at the end. Examples are a
            // FormatException from a non-numeric text box, or an ArgumentOutOfRangeException from
            // an Elements string shorter than 14 characters.
            try
            {
                // Arms are numbered from 1, so index 0 of ACSL, tcurrent, action and startpos is
                // not used here. ArmData is cleared first so that a station whose flag is off
                // keeps 0 in all three of its slots.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                {
                    //
                    // clear
                    //
                    Array.Clear(dh.ACSL[j].ArmData, 0, dh.ACSL[j].ArmData.Length);
                    // If the arm's grid is not found, its station durations in slots 1, 4, 7 and
                    // 13 stay 0 after the clear. The door-and-move slots are still filled from the
                    // shared boxes.
                    Grid g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + j);
                    //
                    // oven
                    //
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(1, 1).Equals("1"))
                    {
                        if (g != null)
                        {
                            // Text box names append the arm number, e.g. txtOvenArm2 for arm 2,
                            // and a missing box leaves the slot at 0.
                            TextBox t = TreeHelper.FindChild<TextBox>(g, "txtOvenArm" + j);
                            // The station duration for this arm is its text box value times 60,
                            // with an empty box read as 0; e.g. "10" gives 600.
                            if (t != null) dh.ACSL[j].ArmData[1] = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text) * 60;
                        }
                        // Slot 2 belongs to the wait action after the oven. With a duration of 0,
                        // the time check in the main loop passes on every step, so only
                        // Turret4Free decides when the wait ends.
                        dh.ACSL[j].ArmData[2] = 0;
                        // Slot 3 is the duration of transfer action 3: the shared oven door time
                        // plus the arm move time, e.g. 30 + 20 = 50.
                        dh.ACSL[j].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text)
                            + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    //
                    // cooler
                    //
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(4, 1).Equals("1"))
                    {
                        if (g != null)
                        {
                            TextBox t = TreeHelper.FindChild<TextBox>(g, "txtWaitArm" + j);
                            // Same scaling as the oven: arm j's wait value times 60 goes to slot
                            // 4, the duration of action 4.
                            if (t != null) dh.ACSL[j].ArmData[4] = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text) * 60;
                        }
                        // As with slot 2, a zero duration makes action 5 a pure wait on
                        // Turret4Free.
                        dh.ACSL[j].ArmData[5] = 0;
                        // Uses the cooler door time, while the oven and demolding stations both
                        // use the oven door box.
                        dh.ACSL[j].ArmData[6] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text)
                            + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    //
                    // cooler1
                    //
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1).Equals("1"))
                    {
                        if (g != null)
                        {
                            TextBox t = TreeHelper.FindChild<TextBox>(g, "txtCooler1Arm" + j);
                            // Slot 7 is the duration of action 7, and slots 8 and 9 follow the
                            // same wait-then-transfer pattern as slots 5 and 6.
                            if (t != null) dh.ACSL[j].ArmData[7] = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text) * 60;
                        }
                        dh.ACSL[j].ArmData[8] = 0;
                        dh.ACSL[j].ArmData[9] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text)
                            + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    //
                    // demolding
                    //
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(13, 1).Equals("1"))
                    {
                        if (g != null)
                        {
                            TextBox t = TreeHelper.FindChild<TextBox>(g, "txtDemoldingArm" + j);
                            // Slot numbers match the Elements position tested: character 13
                            // controls slots 13 to 15. Slots 10 to 12 are never filled here.
                            if (t != null) dh.ACSL[j].ArmData[13] = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text) * 60;
                        }
                        dh.ACSL[j].ArmData[14] = 0;
                        // The demolding transfer reuses the oven door time, not the cooler's.
                        dh.ACSL[j].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text)
                            + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    //
                    // start at counter
                    //
                    dh.ACSL[j].Cycle = 1;
                    // Each arm starts in cycle row 1 with a zeroed action timer and an empty
                    // Record, so rows from an earlier run cannot enter the counts.
                    Module.tcurrent[j] = 0;
                    Array.Clear(dh.ACSL[j].Record, 0, dh.ACSL[j].Record.Length);
                }
                //
                // start at demolding
                //
                Array.Clear(Module.action, 0, Module.action.Length);
                // Initial actions are staggered: arm 1 starts at action 1, arm 2 at 13, arm 3 at 7
                // and arm 4 at 4. Clearing first leaves every other slot at 0, a value that
                // matches no case in the switch below, so an arm at action 0 is never moved
                // forward.
                Module.action[1] = 1;
                Module.action[2] = 13;
                Module.action[3] = 7;
                Module.action[4] = 4;
                Array.Clear(Module.startpos, 0, Module.startpos.Length);
                // startpos keeps a copy of the start actions for as many arms as the machine type
                // has; it is not read again in this method.
                for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++) Module.startpos[i] = Module.action[i];
                //
                // clear
                //
                Array.Clear(k, 0, k.Length);
                // n is the next period boundary to test, starting at periodset[1]; p is the
                // matching column of totals, ranging from 1 to 4.
                long n = Module.periodset[1];
                int p = 1;
                // totals is cleared so that columns never reached in this run stay 0 when copied
                // to the Period fields at the end.
                Array.Clear(totals, 0, totals.Length);
                //
                // loop with time step
                //
                for (Module.k = 0.0m; Module.k <= Period; Module.k = Module.k + tstep)
                {
                    //
                    // arms
                    //
                    for (Module.i = 1; Module.i <= MTL[dh.MT.TypeNumber].NumberArm; Module.i++)
                    {
                        // The outer loop runs Module.k from 0 up to and including Period in steps
                        // of tstep, so tstep has to be positive. Within each step the arms are
                        // taken in order from 1 upward, with the index held in Module.i. Changes
                        // made to a lower arm are therefore in place when a higher arm is checked.
                        // Every action lasts at least one step, even with a duration of 0, because
                        // each arm is checked once per step.
                        Module.tcurrent[Module.i] = Module.tcurrent[Module.i] + tstep;
                        //
                        // this is a automatic cycle, so count
                        //
                        if (Module.action[Module.i] == 1) k[1] = k[1] + tstep;
                        if (Module.action[Module.i] == 4) k[2] = k[2] + tstep;
                        if (Module.action[Module.i] == 7) k[3] = k[3] + tstep;
                        if (Module.action[Module.i] == 13) k[5] = k[5] + tstep;
                        // An action ends once its timer reaches the duration held in the ArmData
                        // slot with the same number. For example, with ArmData[1] = 600 and tstep
                        // 7, the oven ends when tcurrent reaches 602.
                        if (!(Module.tcurrent[Module.i] < dh.ACSL[Module.i].ArmData[Module.action[Module.i]]))
                        {
                            switch (Module.action[Module.i])
                            {
                                // Timed actions subtract their duration instead of zeroing the
                                // timer, so overshoot carries into the next action: in the example
                                // above, 602 - 600 leaves 2.
                                case 1:
                                    //
                                    // record and reset
                                    //
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[1];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[1];
                                    // Slot 3 is restored to the full door-plus-move time here
                                    // because action 2 shrinks it while the arm waits.
                                    dh.ACSL[Module.i].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text)
                                        + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    // When Turret4Free returns 4 the arm skips the wait and goes
                                    // straight to action 3. In that case Record gets no entry in
                                    // column 2 for this cycle, and that cell stays 0.
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = 3;
                                    }
                                    else
                                    {
                                        Module.action[Module.i] = 2;
                                    }
                                    break;

                                // In this wait action the timer always passes its check, since
                                // slot 2 is 0. So this case runs on every step until Turret4Free
                                // returns 4.
                                case 2:
                                    //
                                    // resource free, go next
                                    //
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        // The time spent waiting, including any carried overshoot
                                        // and truncated to int, is recorded. The timer then
                                        // restarts at 0 for action 3, so no overshoot is carried
                                        // here.
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int) Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 3;
                                    }
                                    else
                                    {
                                        // Whichever branch runs, slot 3 then shrinks by tstep,
                                        // even on the step in which the wait ends, but never below
                                        // the arm move time. This lets the wait overlap the door
                                        // time: with door 30, move 20 and tstep 10, slot 3 goes
                                        // 50, 40, 30, 20 and then stays at 20.
                                        Module.action[Module.i] = 2;
                                    }
                                    //
                                    // move close, well that should be move time, so when the open and close is the same...
                                    //
                                    if (dh.ACSL[Module.i].ArmData[3] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[3] = dh.ACSL[Module.i].ArmData[3] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;

                                // Transfer action: its duration is slot 3, possibly shortened by
                                // the wait, and the arm then moves to action 4 without calling
                                // Turret4Free.
                                case 3:
                                    //
                                    // record and reset
                                    //
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[3];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[3];
                                    Module.action[Module.i] = 4;
                                    break;

                                // Action 4 repeats the pattern of action 1 using slots 4 to 6:
                                // record the time, carry the overshoot, restore slot 6, and wait
                                // in action 5 unless Turret4Free returns 4.
                                case 4:
                                    //
                                    // record and reset
                                    //
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[4];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[4];
                                    dh.ACSL[Module.i].ArmData[6] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text)
                                        + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = 6;
                                    }
                                    else
                                    {
                                        Module.action[Module.i] = 5;
                                    }
                                    break;

                                // Action 5 matches action 2, shrinking slot 6 toward the move time
                                // while the arm waits.
                                case 5:
                                    //
                                    // resource free, go next
                                    //
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int) Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 6;

                                    }
                                    else
                                    {
                                        Module.action[Module.i] = 5;
                                    }
                                    //
                                    // move close, well that should be move time, so when the open and close is the same...
                                    //
                                    if (dh.ACSL[Module.i].ArmData[6] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[6] = dh.ACSL[Module.i].ArmData[6] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[6] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);

                                    break;

                                case 6:
                                    //
                                    // record and reset
                                    //
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[6];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[6];
                                    Module.action[Module.i] = 7;
                                    break;

                                // Action 7 repeats the same pattern with slots 7 to 9.
                                case 7:
                                    //
                                    // record and reset
                                    //
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[7];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[7];
                                    dh.ACSL[Module.i].ArmData[9] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text)
                                        + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = 9;
                                    }
                                    else
                                    {
                                        Module.action[Module.i] = 8;
                                    }
                                    break;

                                case 8:
                                    //
                                    // resource free, go next
                                    //
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int) Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 9;
                                    }
                                    else
                                    {
                                        Module.action[Module.i] = 8;
                                    }
                                    //
                                    // move close, well that should be move time, so when the open and close is the same...
                                    //
                                    if (dh.ACSL[Module.i].ArmData[9] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[9] = dh.ACSL[Module.i].ArmData[9] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[9] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);

                                    break;

                                // After action 9 the arm goes straight to action 13, so actions 10
                                // to 12 are never entered.
                                case 9:
                                    //
                                    // record and reset
                                    //
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[9];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[9];
                                    Module.action[Module.i] = 13;
                                    break;

                                // Action 13 follows the same pattern: it restores slot 15 and
                                // waits in action 14 unless Turret4Free returns 4.
                                case 13:
                                    //
                                    // record and reset
                                    //
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[13];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[13];
                                    dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text)
                                        + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = 15;
                                    }
                                    else
                                    {
                                        Module.action[Module.i] = 14;
                                    }
                                    break;

                                case 14:
                                    //
                                    // resource free, go next
                                    //
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int) Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 15;

                                    }
                                    else
                                    {
                                        Module.action[Module.i] = 14;
                                    }
                                    //
                                    // move close, well that should be move time, so when the open and close is the same...
                                    //
                                    if (dh.ACSL[Module.i].ArmData[15] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[15] = dh.ACSL[Module.i].ArmData[15] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);

                                    break;

                                // Action 15 ends the cycle: after recording its time, the arm
                                // returns to action 1 and Cycle moves on to the next Record row.
                                case 15:
                                    //
                                    // record and reset
                                    //
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[15];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[15];
                                    Module.action[Module.i] = 1;   // back to start
                                    //
                                    // increment cycle
                                    //
                                    dh.ACSL[Module.i].Cycle = dh.ACSL[Module.i].Cycle + 1;
                                    // At 10000 cycles the run stops and the error is logged and
                                    // shown. The return skips the end-of-run counting, the
                                    // partial-cycle write and the copy into the Period fields,
                                    // which this method then leaves unwritten.
                                    if (dh.ACSL[Module.i].Cycle >= 10000)
                                    {
                                        clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "Turret4d", "The Simulation has exceeded the maximum number of possible cycles (10,000).");
                                        System.Windows.MessageBox.Show("The Simulation has exceeded the maximum number of possible cycles (10,000).",
                                            "Maximum Cycles Exceeded");                            
                                        return;
                                    }
                                    //
                                    // station usage in percent
                                    //
                                    for (int s = 1; s <= 6; s++)
                                        CTC[s - 1].ActionValue = 100d * (k[s] / (double) Module.k);
                                    // The loop just above sets each station percentage as 100 ×
                                    // k[s] / elapsed time; e.g. k[1] = 1800 at Module.k = 3600
                                    // gives 50. Because k sums time over all arms, a station's
                                    // figure includes every arm's time in it. This line shows
                                    // elapsed time in hours with up to two decimals, so 5400 gives
                                    // "1.5", and below one hour "#.##" drops the leading 0. Both
                                    // displays refresh only when some arm finishes a cycle.
                                    txtPercentStation.Text = (Module.k / 3600).ToString("#.##");
                                    break;
                            }

                        }
                    }
                    //
                    // increment time period
                    //
                    if (Module.k > n)
                    {
                        //
                        // pass 1 is 1-8
                        //
                        for (int x = 1; x <= MTL[dh.MT.TypeNumber].NumberArm; x++)
                        {
                            // This runs on every step once elapsed time is past n. A cycle row
                            // counts only if both its action 1 time and its action 13 time reach
                            // their full durations. An arm that starts at action 13 has 0 in
                            // column 1 of its first row, so that row counts only when ArmData[1]
                            // is 0. Rows are scanned up to the current Cycle, so a partial current
                            // row counts only if both cells are already filled.
                            totals[x, p] = 0;
                            for (int y = 1; y <= dh.ACSL[x].Cycle; y++)
                            {
                                //
                                // I don't understand this but this is how it counts cycles
                                //
                                if (dh.ACSL[x].Record[y, 1] >= dh.ACSL[x].ArmData[1]
                                    && !(dh.ACSL[x].Record[y, 13] < dh.ACSL[x].ArmData[13])) totals[x, p] = totals[x, p] + 1;
                            }
                        }
                        //
                        // update screen totals
                        //
                        for (int x = 1; x <= MTL[dh.MT.TypeNumber].NumberArm; x++)
                        {
                            // Column 1 is always written to the first box, while the second and
                            // third boxes are filled once p has reached 2 and 3. Column 4 is not
                            // shown here.
                            Grid g = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + x);
                            if (g != null)
                            {
                                TextBox t = TreeHelper.FindChild<TextBox>(g, "txt8HoursArm" + x);
                                if (t != null) t.Text = totals[x, 1].ToString();
                            }
                            //
                            // this enables pass 2, pass3, etc
                            //
                            if (p >= 2)
                            {
                                if (g != null)
                                {
                                    TextBox t = TreeHelper.FindChild<TextBox>(g, "txt12HoursArm" + x);
                                    if (t != null) t.Text = totals[x, 2].ToString();
                                }
                            }
                            if (p >= 3)
                            {
                                if (g != null)
                                {
                                    TextBox t = TreeHelper.FindChild<TextBox>(g, "txt24HoursArm" + x);
                                    if (t != null) t.Text = totals[x, 3].ToString();
                                }
                            }
                        }
                        // p stops at 4, after which n stays at periodset[4]. Once elapsed time is
                        // past that boundary, the counting above repeats on every step for column
                        // 4.
                        if (p < 4) p++;
                        //
                        // up to a max of 4, there is no 5 now, but this allow it, 
                        //
                        n = Module.periodset[p];
                    }
                }
                //
                // end of simulation, but stop halfway through a cycle, so we have to complete the cycle
                //
                //
                // pass 1 is 1-8
                //
                for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                {
                    // After the loop, the current column p is counted once more so that a period
                    // still in progress gets its final count. This happens before the
                    // partial-cycle write below, so the time written there cannot change the
                    // counts.
                    totals[i, p] = 0;
                    for (int j = 1; j <= dh.ACSL[i].Cycle; j++)
                    {
                        if (dh.ACSL[i].Record[j, 1] >= dh.ACSL[i].ArmData[1]
                            && !(dh.ACSL[i].Record[j, 13] < dh.ACSL[i].ArmData[13])) totals[i, p] = totals[i, p] + 1;
                    }
                }
                //
                // one more dump, for incomplete cycles
                //
                for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                    dh.ACSL[i].Record[dh.ACSL[i].Cycle, Module.action[i]] = (int) Module.tcurrent[i];

                // The loop just above writes each arm's running timer into the cell for its
                // current action, so Record holds the unfinished cycle's partial time. Columns 1
                // to 4 are then copied to the four Period fields, and columns for boundaries never
                // passed stay 0 from the earlier clear.
                for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                {
                    dh.ACSL[i].Period8hrs = totals[i, 1];
                    dh.ACSL[i].Period12hrs = totals[i, 2];
                    dh.ACSL[i].Period24hrs = totals[i, 3];
                    dh.ACSL[i].Period5days = totals[i, 4];
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the run; it is logged and passed on to RunSimulation,
                // which reports it instead of showing results.
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Turret4d", "");
                throw;
            }
        }
    }
}
