/*
 * Simulates, in fixed time steps, a turret whose arms cycle through oven, cooler and demolding
 * stations, where each station has a timed charge state, a wait state and a door-and-move state.
 * Turret3 reads set times from the window's text boxes into each arm's ArmData. It then steps
 * every arm through states held in Module.action and writes stage durations into the arm's Record
 * table. Turret3Free decides whether an arm may leave a station by looking at the other arms'
 * current states. Along the way the run refreshes gauge percentages and completed-cycle counters,
 * and at the end it stores per-period totals on each arm.
 */
using MahApps.Metro.Controls;
using RotoCycle.BL;
using RotoCycle.Helper;
using RotoCycle.Model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RotoCycle.UI
{
    public partial class Simulation : MetroWindow
    {
        /// <summary>
        /// Any exception is logged and rethrown. If one arm reaches 10,000 cycles, a message is
        /// shown and the method returns early, which skips the final recount, the leftover-time
        /// write and the period totals.
        /// </summary>
        private void Turret3()
        {
            // Slots 1 to 6 feed gauges CTC[0] to CTC[5], but only slots 1, 3 and 5 are incremented
            // here, so the other three gauges show zero.
            long[] total = new long[7];
            try
            {
                // Each arm's set times and records are rebuilt from the current text boxes before
                // the run, so nothing carries over from an earlier simulation.
                for (int arm = 1; arm <= MTL[dh.MT.TypeNumber].NumberArm; arm++)
                {
                    // ***save set cycle times to array

                    Array.Clear(dh.ACSL[arm].ArmData, 0, dh.ACSL[arm].ArmData.Length); // clearing the values

                    Grid ArmCurrent = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + arm.ToString());

                    // Characters 1, 7 and 13 of Elements switch the oven, cooler and demolding
                    // stations on. When a flag is not "1", that station's three ArmData slots stay
                    // zero after the clear, so those states finish on the first step they are
                    // checked. An Elements string shorter than 14 characters makes Substring throw
                    // into the catch.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(1, 1).Equals("1"))
                    {
                        if (ArmCurrent != null)
                        {
                            var tbox = TreeHelper.FindChild<TextBox>(ArmCurrent, "txtOvenArm" + arm.ToString());
                            // The box holds minutes and is stored as seconds, so "20" becomes
                            // 1200. Empty text counts as 0, and non-numeric text throws a
                            // FormatException.
                            if (tbox != null)
                                dh.ACSL[arm].ArmData[1] = Convert.ToInt32(String.IsNullOrEmpty(tbox.Text) ? "0" : tbox.Text) * 60;
                        }
                        // With the wait slot at zero, the test tcurrent >= 0 passes on every step,
                        // so the wait state checks Turret3Free once per step.
                        dh.ACSL[arm].ArmData[2] = 0;
                        // The exit stage lasts door time plus move time, so door 30 and move 20
                        // gives 50 seconds.
                        dh.ACSL[arm].ArmData[3] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1).Equals("1"))
                    {
                        if (ArmCurrent != null)
                        {
                            var tbox = TreeHelper.FindChild<TextBox>(ArmCurrent, "txtCooler1Arm" + arm.ToString());
                            if (tbox != null)
                                dh.ACSL[arm].ArmData[7] = Convert.ToInt32(String.IsNullOrEmpty(tbox.Text) ? "0" : tbox.Text) * 60;
                        }

                        dh.ACSL[arm].ArmData[8] = 0;
                        dh.ACSL[arm].ArmData[9] = Convert.ToInt32(String.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }

                    if (MTL[dh.MT.TypeNumber].Elements.Substring(13, 1).Equals("1"))
                    {
                        if (ArmCurrent != null)
                        {
                            var tbox = TreeHelper.FindChild<TextBox>(ArmCurrent, "txtDemoldingArm" + arm.ToString());
                            if (tbox != null)
                                dh.ACSL[arm].ArmData[13] = Convert.ToInt32(String.IsNullOrEmpty(tbox.Text) ? "0" : tbox.Text) * 60;
                        }
                        dh.ACSL[arm].ArmData[14] = 0;
                        // The demolding exit uses the oven door time, not the cooler's.
                        dh.ACSL[arm].ArmData[15] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }

                    // Cycles are numbered from 1, so Record row 0 is never used by the state
                    // machine.
                    dh.ACSL[arm].Cycle = 1;
                    Module.tcurrent[arm] = 0;
                    // Clear record array
                    Array.Clear(dh.ACSL[arm].Record, 0, dh.ACSL[arm].Record.Length); // clearing the values

                } // next arm


                // setup start condition and turret position
                Array.Clear(Module.action, 0, Module.action.Length);
                // posistion action tags            
                Module.action[1] = 1;
                // The three arms start staggered, one in each charge state, so the oven, demolding
                // and cooler stations each begin occupied.
                Module.action[2] = 13;
                Module.action[3] = 7;
                
                // setup starting position for Turret
                Array.Clear(Module.startpos, 0, Module.startpos.Length); // clearing the values
                for (int arm = 1; arm <= MTL[dh.MT.TypeNumber].NumberArm; arm++)
                    Module.startpos[arm] = Module.action[arm]; // 1 second resolution

                // Now call cycle types
                Array.Clear(total, 0, total.Length);

                // i is the simulated time of the next counter checkpoint, and j is the totals
                // column (1 to 4) that the checkpoint fills.
                long i = Module.periodset[1];
                int j = 1;
                Array.Clear(totals, 0, totals.Length);
                // Module.k is the simulated clock. It runs from 0 up to and including Period in
                // steps of tstep.
                for (Module.k = 0; Module.k <= Period; Module.k += tstep)
                {
                    // Arms are updated in order within a step, so a state change made by a
                    // lower-numbered arm is already visible to Turret3Free when a later arm
                    // checks.
                    for (Module.i = 1; Module.i <= MTL[dh.MT.TypeNumber].NumberArm; Module.i++) // Start engine on machines
                    {
                        // tcurrent counts time spent in the arm's current state. Exits subtract
                        // the stage length rather than zeroing, so overshoot carries into the next
                        // state.
                        Module.tcurrent[Module.i] = Module.tcurrent[Module.i] + tstep;

                        // Charge time is summed over all arms into one slot per station.
                        if (Module.action[Module.i] == 1) total[1] = total[1] + tstep; // Charge in Oven	
                        if (Module.action[Module.i] == 7) total[3] = total[3] + tstep; // Charge in Cooler	
                        if (Module.action[Module.i] == 13) total[5] = total[5] + tstep;

                        // State numbers double as ArmData indices, so a state ends once its
                        // accumulated time reaches the set time stored under the same number.
                        if (Module.tcurrent[Module.i] >= dh.ACSL[Module.i].ArmData[Module.action[Module.i]])
                        {
                            switch (Module.action[Module.i])
                            {
                                case 1:
                                    // The set time is recorded, not the elapsed time. With tstep 7
                                    // and an oven time of 1200, tcurrent first passes at 1204, and
                                    // the extra 4 seconds carry into the next state.
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[1]; // 1
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[1];
                                    // Slot 3 is restored to its full length because the wait state
                                    // may have shortened it during the previous cycle.
                                    dh.ACSL[Module.i].ArmData[3] = System.Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + System.Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    // The arm skips waiting only if Turret3Free returns 3 at this
                                    // moment.
                                    if (Turret3Free(Module.i) == 3)
                                    {
                                        Module.action[Module.i] = 3; //3
                                    }
                                    else
                                        Module.action[Module.i] = 2; //2
                                    break;
                                // On release the actual waited time is recorded and tcurrent is
                                // zeroed, so no leftover carries. The shortening below also runs
                                // on the release step itself, so the exit stage is already one
                                // step shorter when state 3 begins.
                                case 2:  // wait state	  ***************************2	
                                    if (Turret3Free(Module.i) == 3)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];//2
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 3; // 3
                                    }
                                    else
                                        Module.action[Module.i] = 2; // 2

                                    // While waiting, the exit time is cut by one step on each
                                    // waiting step, down to the move time alone. With door 30, move
                                    // 20 and tstep 10, it goes 40, 30, 20 and stays at 20.
                                    if (dh.ACSL[Module.i].ArmData[3] > Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[3] = dh.ACSL[Module.i].ArmData[3] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[3] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);

                                    break;

                                case 3: // Open Oven Actuation stage          *********3	
                                    // The door-and-move stage records its possibly shortened
                                    // length from slot 3.
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[3];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[3];
                                    // After the oven exit the arm moves on to the cooler charge
                                    // state.
                                    Module.action[Module.i] = 7; // 7	
                                    break;

                                // Cooler charge works like oven charge, using slots 7 and 9.
                                case 7: // Careless move time transfer to cooler ***********7	
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[7];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[7];
                                    dh.ACSL[Module.i].ArmData[9] = Convert.ToInt32(String.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret3Free(Module.i) == 3)
                                    {
                                        Module.action[Module.i] = 9;//09
                                    }
                                    else
                                        Module.action[Module.i] = 8;

                                    break;
                                // Cooler wait works like the oven wait, shortening slot 9.
                                case 8: // wait state	  ***********8	
                                    if (Turret3Free(Module.i) == 3)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 9; // 9

                                    }
                                    else
                                        Module.action[Module.i] = 8; // 8	

                                    // The same one-step-per-wait shortening as in state 2, floored
                                    // at the move time.
                                    if (dh.ACSL[Module.i].ArmData[9] > Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[9] = dh.ACSL[Module.i].ArmData[9] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[9] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);

                                    break;

                                // Records the cooler exit length and moves the arm to the
                                // demolding charge.
                                case 9: // Open Cooler Door Actuation stage          *********9	
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[9];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[9];
                                    Module.action[Module.i] = 13;//13
                                    break;

                                // Demolding charge works like oven charge, using slots 13 and 15.
                                case 13: // Careless move time transfer to Demolding ***********13	
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[13]; //13
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[13];
                                    dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret3Free(Module.i) == 3)
                                    {
                                        Module.action[Module.i] = 15; //15
                                    }
                                    else
                                        Module.action[Module.i] = 14;

                                    break;

                                // Demolding wait works like the oven wait, shortening slot 15.
                                case 14: // wait state	  ***********14	
                                    if (Turret3Free(Module.i) == 3)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 15; // 15
                                    }
                                    else
                                        Module.action[Module.i] = 14; //14		

                                    // The same shortening rule, applied to the demolding exit
                                    // slot.
                                    if (dh.ACSL[Module.i].ArmData[15] > Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[15] = dh.ACSL[Module.i].ArmData[15] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);

                                    break;

                                // Finishing the demolding exit closes the cycle. The arm returns
                                // to oven charge, and the Cycle number advances to a fresh,
                                // still-zero Record row.
                                case 15: // Open Oven Door Actuation stage          *********15	
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[15];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[15];
                                    Module.action[Module.i] = 1;
                                    dh.ACSL[Module.i].Cycle = dh.ACSL[Module.i].Cycle + 1;
                                    // The check runs after the increment, so the last row any
                                    // state writes is 9999.
                                    if (dh.ACSL[Module.i].Cycle >= 10000)
                                    {
                                        clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "Turret3", "The Simulation has exceeded the maximum number of possible cycles (10,000).");
                                        MessageBox.Show("The Simulation has exceeded the maximum number of possible cycles (10,000).", "Maximum Cycles Exceeded");
                                        return;
                                    }
                                    // Each gauge shows charge time as a share of elapsed time. For
                                    // example, total[1] = 3600 at k = 7200 gives 50. The gauges
                                    // refresh only when some arm completes a cycle.
                                    for (int c = 1; c <= 6; c++) CTC[c - 1].ActionValue = 100 * (total[c] / (double)Module.k);
                                    // Shows elapsed simulated seconds divided by 3600. The "#.##"
                                    // format renders zero as an empty string.
                                    txtPercentStation.Text = (Module.k / 3600).ToString("#.##");
                                    break;

                            }
                        }
                    } // next engine	
                      // take 8 hour readings and update summary on home page


                    if (Module.k > i)
                    {
                        // Fires only once k is strictly past the checkpoint: with periodset[1] =
                        // 100 and tstep 10, it fires at k = 110. A cycle counts when its oven
                        // record reached ArmData[1] and its demolding record reached ArmData[13].
                        // The current row is still zero, so it fails unless both set times are
                        // zero.
                        for (int c = 1; c <= MTL[dh.MT.TypeNumber].NumberArm; c++)
                        {
                            totals[c, j] = 0;
                            for (int d = 1; d <= dh.ACSL[c].Cycle; d++)
                            {
                                if (dh.ACSL[c].Record[d, 1] >= dh.ACSL[c].ArmData[1] // Not using resolution field, default mould charge time
                                        & !(dh.ACSL[c].Record[d, 13] < dh.ACSL[c].ArmData[13]))
                                    totals[c, j] = totals[c, j] + 1;
                            }
                        }

                        // The 8-hour box always shows column 1, which is only recomputed while j
                        // is 1. The 12-hour box appears once j reaches 2, and the 24-hour box once
                        // j reaches 3.
                        for (int c = 1; c <= MTL[dh.MT.TypeNumber].NumberArm; c++)
                        {
                            var grdHours = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + c.ToString());
                            if (grdHours != null)
                            {
                                var ArmCounter = TreeHelper.FindChild<TextBox>(grdHours, "txt8HoursArm" + c.ToString());
                                if (ArmCounter != null)
                                    ArmCounter.Text = totals[c, 1].ToString();
                            }
                            if (j >= 2)
                            {
                                if (grdHours != null)
                                {
                                    var ArmCounter = TreeHelper.FindChild<TextBox>(grdHours, "txt12HoursArm" + c.ToString());
                                    if (ArmCounter != null)
                                        ArmCounter.Text = totals[c, 2].ToString();
                                }
                            }
                            if (j >= 3)
                            {
                                if (grdHours != null)
                                {
                                    var ArmCounter = TreeHelper.FindChild<TextBox>(grdHours, "txt24HoursArm" + c.ToString());
                                    if (ArmCounter != null)
                                        ArmCounter.Text = totals[c, 3].ToString();
                                }
                            }
                        }
                        // j stops at 4, so after periodset[4] passes, column 4 is recounted on
                        // every later step.
                        if (j < 4) j = j + 1;
                        i = Module.periodset[j];
                    }
                }

                //  Update number of cycles per arm
                for (int m = 1; m <= MTL[dh.MT.TypeNumber].NumberArm; m++)
                {
                    // A final recount into the current column. Columns never reached stay zero
                    // from the earlier clear. This runs before each arm's leftover time in its
                    // unfinished state is written into its current Record row, so that write does
                    // not affect the counts.
                    totals[m, j] = 0;
                    for (int n = 1; n <= dh.ACSL[m].Cycle; n++)
                    {
                        if (dh.ACSL[m].Record[n, 1] >= dh.ACSL[m].ArmData[1] // Not using resolution field, default mould charge time
                         & !(dh.ACSL[m].Record[n, 13] < dh.ACSL[m].ArmData[13]))
                            totals[m, j] = totals[m, j] + 1;
                    }
                }
                // fill final cycle data


                for (int m = 1; m <= MTL[dh.MT.TypeNumber].NumberArm; m++)
                    dh.ACSL[m].Record[dh.ACSL[m].Cycle, Module.action[m]] = (int)Module.tcurrent[m];
                // Columns 1 to 4 of totals become the arm's 8-hour, 12-hour, 24-hour and 5-day
                // counts.
                for (int m = 1; m <= MTL[dh.MT.TypeNumber].NumberArm; m++)
                {
                    dh.ACSL[m].Period8hrs = totals[m, 1];
                    dh.ACSL[m].Period12hrs = totals[m, 2];
                    dh.ACSL[m].Period24hrs = totals[m, 3];
                    dh.ACSL[m].Period5days = totals[m, 4];
                }
            }
            catch (Exception ex)
            {
                // Rethrowing hands the failure to the caller after it is logged.
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Turret3", "");
                throw;
            }
        }

        /// <summary>
        /// Returns 3 when neither of the other two arms is in a charge state (1, 7 or 13), and 0
        /// otherwise. For example, arm 1 asking while arm 2 is in state 8 and arm 3 in state 14
        /// gets 3, but gets 0 if arm 3 is in state 13. Arm numbers other than 1 to 3 always get 0.
        /// </summary>
        private int Turret3Free(int armcurrent)
        {
            // Find whether engine free or not, this depends upon the positons of the otehr engines

            int free = 0;
            try
            {
                // Each case tests the other two arms. The non-short-circuit & evaluates every
                // comparison.
                switch (armcurrent)
                {
                    case 1:
                        if ((((Module.action[2] != 1 & Module.action[2] != 7) //1,7
                        & Module.action[2] != 13) & (Module.action[3] != 1 //13
                        & Module.action[3] != 7) & Module.action[3] != 13)) // 1, 7, 13
                            free = 3; // 3
                        break;
                    case 2:
                        if ((((Module.action[1] != 1 & Module.action[1] != 7) //1
                       & Module.action[1] != 13) & (Module.action[3] != 1
                        & Module.action[3] != 7) & Module.action[3] != 13))
                            free = 3; // 3
                        break;
                    case 3:
                        if ((((Module.action[1] != 1 & Module.action[1] != 7) //1
                        & Module.action[1] != 13) & (Module.action[2] != 1)
                        & Module.action[2] != 7) & Module.action[2] != 13)
                            free = 3; // 3//      1, 7, 13
                        break;
                }
            }
            catch (Exception ex)
            {
                // Unlike Turret3, the exception is only logged, and the method still returns its
                // current value.
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Turret3Free", "");
            }
            return free;
        }
    }
}
