/*
 * Simulates a turret machine whose arms step through a fixed ring of station, wait and move
 * states, and counts how many cycles each arm completes within successive reporting periods.
 * Turret4b first loads each arm's station times and door-plus-move times from the window's text
 * boxes into dh.ACSL[j].ArmData. It then advances a clock k by tstep up to Period, moving an arm
 * to its next action state once its accumulated time tcurrent reaches the ArmData value at that
 * state's index. Leaving a station goes through Turret4Free, which decides whether the arm moves
 * on or queues in a wait state. Durations are stored per cycle in Record, and at each boundary in
 * periodset the counted cycles go to totals and the summary boxes, and finally to the Period
 * fields.
 */
using MahApps.Metro.Controls;
using RotoCycle.Helper;
using System;
using System.Windows;
using System.Windows.Controls;
using static RotoCycle.Helper.Module;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
	public partial class Simulation : MetroWindow
	{
        /// <summary>
        /// Expects MTL to be indexed by dh.MT.TypeNumber and dh.ACSL to hold entries 1 to NumberArm
        /// with ArmData and Record already allocated; Record is addressed as [cycle, state] with
        /// states up to 15.
        /// </summary>
        private void Turret4b()
        {
            // Station occupancy time summed over all arms: e[1], e[2], e[3] and e[5] collect ticks
            // spent in states 1, 4, 7 and 13; no other index is added to in this method.
            long[] e = new long[7];
            // Any exception, including a FormatException from non-numeric box text, is logged
            // under this method's name and rethrown to the caller.
            try
            {
                // Arms are numbered from 1, so index 0 of the arm-indexed arrays is not used here.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                {
                    // Clearing first means a station whose Elements flag is not "1" keeps duration
                    // 0, so an arm passes through that state in a single tick.
                    Array.Clear(dh.ACSL[j].ArmData, 0, dh.ACSL[j].ArmData.Length);
                    // When this grid is missing, the station times stay 0 but the move times below
                    // are still set.
                    var myGrid = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + j.ToString());

                    // Characters 1, 4, 7 and 13 of Elements enable the stations whose times go
                    // into ArmData slots 1, 4, 7 and 13, the same numbers used as action states
                    // below.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(1, 1).Equals("1"))
                    {
                        //txtOvenArm
                        if (myGrid != null)
                        {
                            var myTextBox = TreeHelper.FindChild<TextBox>(myGrid, "txtOvenArm" + j.ToString());
                            // The entered value is multiplied by 60, so 20 becomes 1200. Empty
                            // text counts as 0; non-numeric text makes Convert.ToInt32 throw.
                            if (myTextBox != null)
                                dh.ACSL[j].ArmData[1] = Convert.ToInt32((string.IsNullOrEmpty(myTextBox.Text)) ? "0" : myTextBox.Text) * 60;
                        }
                        // Slot 2 is the wait state's duration. At 0, tcurrent >= 0 holds on every
                        // tick, so the wait case runs each step and polls Turret4Free.
                        dh.ACSL[j].ArmData[2] = 0;
                        // Move time out of the oven: oven door time plus arm move time, so 30 and
                        // 15 give 45. It is set again each time the arm leaves state 1, because
                        // waiting shortens it.
                        dh.ACSL[j].ArmData[3] = Convert.ToInt32((string.IsNullOrEmpty(txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                    }
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(4, 1).Equals("1"))
                    {
                        //txtWaitArm
                        if (myGrid != null)
                        {
                            var myTextBox = TreeHelper.FindChild<TextBox>(myGrid, "txtWaitArm" + j.ToString());
                            if (myTextBox != null)
                                dh.ACSL[j].ArmData[4] = Convert.ToInt32((string.IsNullOrEmpty(myTextBox.Text)) ? "0" : myTextBox.Text) * 60;
                        }
                        // Same zero-duration wait slot as slot 2, for the station read from
                        // txtWaitArm.
                        dh.ACSL[j].ArmData[5] = 0;
                        // Move out of the txtWaitArm station also uses the oven door time.
                        dh.ACSL[j].ArmData[6] = Convert.ToInt32((string.IsNullOrEmpty(txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                    }
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1).Equals("1"))
                    {
                        //txtCooler1Arm
                        if (myGrid != null)
                        {
                            var myTextBox = TreeHelper.FindChild<TextBox>(myGrid, "txtCooler1Arm" + j.ToString());
                            if (myTextBox != null)
                                dh.ACSL[j].ArmData[7] = Convert.ToInt32((string.IsNullOrEmpty(myTextBox.Text)) ? "0" : myTextBox.Text) * 60;
                        }
                        // Zero-duration wait slot for the cooler station.
                        dh.ACSL[j].ArmData[8] = 0;
                        // The move out of the cooler is the only one that uses the cooler door
                        // time instead of the oven door time.
                        dh.ACSL[j].ArmData[9] = Convert.ToInt32((string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text)) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                    }
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(13, 1).Equals("1"))
                    {
                        //txtDemoldingArm
                        if (myGrid != null)
                        {
                            var myTextBox = TreeHelper.FindChild<TextBox>(myGrid, "txtDemoldingArm" + j.ToString());
                            if (myTextBox != null)
                                dh.ACSL[j].ArmData[13] = Convert.ToInt32((string.IsNullOrEmpty(myTextBox.Text)) ? "0" : myTextBox.Text) * 60;
                        }
                        // Zero-duration wait slot for the demolding station.
                        dh.ACSL[j].ArmData[14] = 0;
                        dh.ACSL[j].ArmData[15] = Convert.ToInt32((string.IsNullOrEmpty(txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                    }
                    // Cycle is the Record row for the cycle in progress and starts at 1.
                    dh.ACSL[j].Cycle = 1;
                    tcurrent[j] = 0;
                    Array.Clear(dh.ACSL[j].Record, 0, dh.ACSL[j].Record.Length);
                }

                
                // initialise to start as keenly as possible
                Array.Clear(action, 0, action.Length);
                // Arms start in different states: arm 1 at 1, arm 2 at 13, arm 3 at 7 and arm 4 at
                // 4, so four stations are occupied from time 0.
                action[1] = 1;
                action[2] = 13;
                action[3] = 7;
                action[4] = 4;
                Array.Clear(startpos, 0, startpos.Length);
                // startpos keeps a copy of each arm's starting state; it is not read again in this
                // method.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                    startpos[j] =  action[j];
                // initialise end

                // ******** main program *********
                Array.Clear(e, 0, e.Length);
                // periodset[1] is the first reporting boundary, and p is the totals column
                // currently being filled.
                long periodEnd = periodset[1];
                int p = 1;
                
                Array.Clear(totals, 0, totals.Length);


                // Within each tick the arms are advanced in order 1 to NumberArm, one tstep each.
                for (k = 0; k <= Period; k += tstep)
                {
                    for (i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                    {

                        // Incremented before the check, so with tstep 10 the first comparison in a
                        // state sees 10, not 0.
                        tcurrent[i] = tcurrent[i] + tstep;
                        // Only station states are counted here; time spent waiting or moving adds
                        // nothing to e.
                        if (action[i] == 1 )
                            e[1] = e[1] + tstep;
                        if( action[i] == 4 )
                            e[2] = e[2] + tstep;
                        if( action[i] == 7 )
                            e[3] = e[3] + tstep;
                        if( action[i] == 13 )
                            e[5] = e[5] + tstep;


                        // At most one transition per arm per tick; leftover time stays in tcurrent
                        // and is tested against the new state's duration on the next tick.
                        if( tcurrent[i] >= dh.ACSL[i].ArmData[action[i]] )
                        {
                            // The ring runs 1, 2, 3, 4, 5, 6, 7, 8, 9, 13, 14, 15, then back to 1;
                            // states 10 to 12 are not used. Station states subtract their duration
                            // so any overshoot carries over: duration 1205 with tstep 10 ends at
                            // 1210 and 5 carries into the next state.
                            switch( action[i] )
                            {
                                // Oven station finished: Record gets the set oven time, not the
                                // elapsed tcurrent.
                                case 1:
                                    dh.ACSL[i].Record[dh.ACSL[i].Cycle,action[i]] =  dh.ACSL[i].ArmData[1];
                                    tcurrent[i] = tcurrent[i] - dh.ACSL[i].ArmData[1];
                                    dh.ACSL[i].ArmData[3] = Convert.ToInt32((string.IsNullOrEmpty(txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                    // If the next station is free, the arm moves straight to the
                                    // move state and skips the queue. Either way the move time was
                                    // reset above to its full door plus move value, because an
                                    // earlier wait may have shortened it.
                                    if (Turret4Free(i) == 4)
                                    {
                                        action[i] = 3;
                                    }
                                    else
                                        action[i] = 2;
                                    break;
                                // Wait state for the move out of the oven. The recorded wait is
                                // the accumulated tcurrent, which is then reset to 0 rather than
                                // carried.
                                case 2:
                                    if (Turret4Free(i) == 4)
                                    {
                                        dh.ACSL[i].Record[dh.ACSL[i].Cycle, action[i]] = (int)tcurrent[i];
                                        tcurrent[i] = 0;
                                        action[i] = 3;
                                    }
                                    else
                                        action[i] = 2;
                                    // While the arm waits, the door time inside the move is cut by
                                    // one tstep on each pass, down to the bare arm move time.
                                    // Example: door 20, move 10 and tstep 10 give 20 on the first
                                    // pass and 10 on later passes. A long wait therefore overlaps
                                    // the door opening.
                                    if (dh.ACSL[i].ArmData[3] > Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[i].ArmData[3] = dh.ACSL[i].ArmData[3] - tstep;
                                    else
                                        dh.ACSL[i].ArmData[3] = Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Move state: records the move time as it stands after any
                                // shortening during the wait, and carries overshoot into state 4.
                                case 3:
                                    dh.ACSL[i].Record[dh.ACSL[i].Cycle,action[i]] = dh.ACSL[i].ArmData[3];
                                    tcurrent[i] = tcurrent[i] - dh.ACSL[i].ArmData[3];
                                    action[i] = 4;
                                    break;
                                // Station read from txtWaitArm finished; like state 1, it resets
                                // the full move time in slot 6 before choosing between moving and
                                // waiting.
                                case 4:
                                    dh.ACSL[i].Record[dh.ACSL[i].Cycle,4] = dh.ACSL[i].ArmData[4];
                                    tcurrent[i] = tcurrent[i] - dh.ACSL[i].ArmData[4];
                                    dh.ACSL[i].ArmData[6] = Convert.ToInt32((string.IsNullOrEmpty(txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(i) == 4)
                                    {
                                        action[i] = 6;
                                    }
                                    else
                                        action[i] = 5;
                                    break;
                                // Same waiting and shortening rule as state 2, applied to move
                                // slot 6.
                                case 5:
                                    if (Turret4Free(i) == 4)
                                    {
                                        dh.ACSL[i].Record[dh.ACSL[i].Cycle,5] = (int)tcurrent[i];
                                        tcurrent[i] = 0;
                                        action[i] = 6;
                                    }
                                    else
                                        action[i] = 5;
                                    if (dh.ACSL[i].ArmData[6] > Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[i].ArmData[6] = dh.ACSL[i].ArmData[6] - tstep;
                                    else
                                        dh.ACSL[i].ArmData[6] = Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Move into the cooler; overshoot carries into state 7.
                                case 6:
                                    dh.ACSL[i].Record[dh.ACSL[i].Cycle,6] = dh.ACSL[i].ArmData[6];
                                    tcurrent[i] = tcurrent[i] - dh.ACSL[i].ArmData[6];
                                    action[i] = 7;
                                    break;
                                // Cooler finished; slot 9 is reset using the cooler door time.
                                case 7:
                                    dh.ACSL[i].Record[dh.ACSL[i].Cycle,7] = dh.ACSL[i].ArmData[7];
                                    tcurrent[i] = tcurrent[i] - dh.ACSL[i].ArmData[7];
                                    dh.ACSL[i].ArmData[9] = Convert.ToInt32((string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text)) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(i) == 4)
                                    {
                                        action[i] = 9;
                                    }
                                    else
                                        action[i] = 8;
                                    break;
                                // Same waiting and shortening rule as state 2, applied to move
                                // slot 9.
                                case 8:
                                    if (Turret4Free(i) == 4)
                                    {
                                        dh.ACSL[i].Record[dh.ACSL[i].Cycle,8] = (int)tcurrent[i];
                                        tcurrent[i] = 0;
                                        action[i] = 9;
                                    }
                                    else
                                        action[i] = 8;
                                    if (dh.ACSL[i].ArmData[9] > Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[i].ArmData[9] = dh.ACSL[i].ArmData[9] - tstep;
                                    else
                                        dh.ACSL[i].ArmData[9] = Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Move into demolding; the next state is 13, skipping 10 to 12.
                                case 9:
                                    dh.ACSL[i].Record[dh.ACSL[i].Cycle,9] = dh.ACSL[i].ArmData[9];
                                    tcurrent[i] = tcurrent[i] - dh.ACSL[i].ArmData[9];
                                    action[i] = 13;
                                    break;
                                // Demolding finished; slot 15 is reset to the full oven door plus
                                // move time.
                                case 13:
                                    dh.ACSL[i].Record[dh.ACSL[i].Cycle,action[i]] = dh.ACSL[i].ArmData[13];
                                    tcurrent[i] = tcurrent[i] - dh.ACSL[i].ArmData[13];
                                    dh.ACSL[i].ArmData[15] = Convert.ToInt32((string.IsNullOrEmpty(txtOvenDoorOpenClose.Text)) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(i) == 4)
                                    {
                                        action[i] = 15;
                                    }
                                    else
                                        action[i] = 14;
                                    break;
                                // Same waiting and shortening rule as state 2, applied to move
                                // slot 15.
                                case 14:
                                    if (Turret4Free(i) == 4)
                                    {
                                        dh.ACSL[i].Record[dh.ACSL[i].Cycle,action[i]] = (int)tcurrent[i];
                                        tcurrent[i] = 0;
                                        action[i] = 15;
                                    }
                                    else
                                        action[i] = 14;
                                    if (dh.ACSL[i].ArmData[15] > Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[i].ArmData[15] = dh.ACSL[i].ArmData[15] - tstep;
                                    else
                                        dh.ACSL[i].ArmData[15] = Convert.ToInt32((string.IsNullOrEmpty(txtArmMoveTime.Text)) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Move out of demolding ends the cycle. After the cycle limit
                                // check, CTC gets each counter e[j] as a percentage of the clock
                                // k, so e[1] of 1800 at k 3600 gives 50. The elapsed hours, k
                                // divided by 3600, go to txtPercentStation; with the "#.##" format
                                // a value of 0 shows as an empty string.
                                case 15:
                                    dh.ACSL[i].Record[dh.ACSL[i].Cycle,action[i]] = dh.ACSL[i].ArmData[15];
                                    tcurrent[i] = tcurrent[i] - dh.ACSL[i].ArmData[15];
                                    action[i] = 1;
                                    // The cycle number only advances here, so an arm that started
                                    // at 13, 7 or 4 has a first row with no entries for the states
                                    // before its start.
                                    dh.ACSL[i].Cycle = dh.ACSL[i].Cycle + 1;
                                    // Limit applies to any single arm. Returning here skips the
                                    // final totals and the Period fields, although summary boxes
                                    // filled at earlier boundaries keep their values.
                                    if (dh.ACSL[i].Cycle >= 10000)
                                    {
                                        clsException.ErrorLog( null, "RotoCycle.UI.Simulation", "Turret4b", "The Simulation has exceeded the maximum number of possible cycles (10,000).");
                                        System.Windows.MessageBox.Show("The Simulation has exceeded the maximum number of possible cycles (10,000).", "Maximum Cycles Exceeded");
                                        return;
                                    }

                                    //--CtcList
                                    for (int j = 1; j <= 6; j++)
                                        CTC[j-1].ActionValue = (100 * (e[j] / (double)k));
                                    //--CtcList
                                    // display machine hours that is being runned
                                    txtPercentStation.Text = (k / 3600).ToString("#.##");
                                    break;
                            }
                        }
                    }

                    // The clock has passed the current boundary, so every arm's completed cycles
                    // are recounted into column p.
                    if (k > periodEnd)
                    {
                        for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                        {
                            totals[j,p] = 0;
                            // Row Cycle, the cycle in progress, is included in the scan.
                            for(  int ii = 1; ii <= dh.ACSL[j].Cycle; ii++ )
                            {
                                // A cycle counts only if it recorded at least the full oven time
                                // and the full demolding time. An arm's unfinished current row
                                // fails this test until both stations are done, and a first row
                                // that began after the oven does not count unless the oven time is
                                // 0.
                                if (dh.ACSL[j].Record[ii, 1] >= dh.ACSL[j].ArmData[1] && dh.ACSL[j].Record[ii, 13] >= dh.ACSL[j].ArmData[13])
                                    totals[j,p] = totals[j,p] + 1;
                            }
                        }

                        for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                        {
                            // Displays the totals in the completed-cycles summary grid for each
                            // arm; missing grids or boxes are skipped.
                            var myGrid = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + j.ToString());
                            if (myGrid != null)
                            {
                                var myTextBox = TreeHelper.FindChild<TextBox>(myGrid, "txt8HoursArm" + j.ToString());
                                if (myTextBox != null)
                                    myTextBox.Text = totals[j,1].ToString();
                            }
                            // Columns 2 and 3 are only shown once their own boundaries have been
                            // passed; column 4 is not shown here.
                            if (p >= 2)
                            {
                                if (myGrid != null)
                                {
                                    var myTextBox = TreeHelper.FindChild<TextBox>(myGrid, "txt12HoursArm" + j.ToString());
                                    if (myTextBox != null)
                                        myTextBox.Text = totals[j, 2].ToString();
                                }
                            }
                            if (p >= 3)
                            {
                                if (myGrid != null)
                                {
                                    var myTextBox = TreeHelper.FindChild<TextBox>(myGrid, "txt24HoursArm" + j.ToString());
                                    if (myTextBox != null)
                                        myTextBox.Text = totals[j, 3].ToString();
                                }
                            }
                        }
                        // p stops at 4, so once periodset[4] is passed, column 4 is recounted on
                        // every later tick.
                        if (p < 4 )
                            p++;
                        periodEnd = periodset[p];
                    }
                }
                // Final count for the period in progress when the clock stops, so a period whose
                // boundary lies beyond Period still gets a partial total.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                {
                    totals[j,p] = 0;
                    for( int iii = 1; iii <= dh.ACSL[j].Cycle; iii++ )
                    {
                        if (dh.ACSL[j].Record[iii, 1] >= dh.ACSL[j].ArmData[1] && dh.ACSL[j].Record[iii, 13] >= dh.ACSL[j].ArmData[13])
                                totals[j,p] = totals[j,p] + 1;
                    }
                }
                // remove last unfinished move in roto
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                    dh.ACSL[j].Record[dh.ACSL[j].Cycle,action[j]] = (int)tcurrent[j];

                // Copies the four period columns to each arm's fields; a column whose period was
                // never reached keeps the 0 from the clear before the loop.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                {
                    dh.ACSL[j].Period8hrs = totals[j,1];
                    dh.ACSL[j].Period12hrs = totals[j,2];
                    dh.ACSL[j].Period24hrs = totals[j,3];
                    dh.ACSL[j].Period5days = totals[j,4];
                }
            }
            catch (Exception ex)
            { clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Turret4b", ""); throw; }
        }
	}
}
