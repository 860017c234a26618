/*
 * Two pieces of the arm-cycle simulation. IndependentFree works out which station an arm may move
 * to next, from the station flags in the machine type's Elements string and the action of a
 * neighbouring arm. Shuttle1 steps one arm through oven, door, cooler and demolding times to count
 * completed cycles. Both share state in Module (i, action, tcurrent, startpos, periodset) and the
 * per-arm dh.ACSL records. Shuttle1 reads durations from the settings text boxes and advances time
 * by tstep up to Period. At each periodset boundary it counts finished cycles into totals and
 * shows them, then copies the counts into the ACSL period fields.
 */
#region

using System;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using RotoCycle.Helper;
using Module = RotoCycle.Helper.Module;

#endregion

namespace RotoCycle.UI
{
    public partial class Simulation
    {
        /// <summary>
        /// Returns the first action number of the next station the arm can enter, or 0 when that
        /// station is taken or no station applies. Actions come in groups of three per station
        /// (1-3, 4-6, ... 16-18), and the character of Elements at the group's first action number
        /// is "1" when that station exists. Example: the arm is in action 2, Elements[4] is "1" and
        /// the neighbour is in action 5, so the result is 0; with the neighbour in action 8 the
        /// result is 4.
        /// </summary>
        private int IndependentFree(int armcurrent)
        {
            int la;
            int result = 0;

            try
            {
                // Arm 1's neighbour is the last arm (NumberArm), which wraps the ring. For any
                // other arm the neighbour comes from Module.i, not from armcurrent, so Module.i
                // must be set before the call.
                if (armcurrent == 1)
                    la = MTL[dh.MT.TypeNumber].NumberArm;
                else
                    la = (Module.i - 1);

                switch (Module.action[armcurrent])
                {
                    case 1:
                    case 2:
                    case 3:
                        // Oven group: the first choice is the station at action 4. Without it the
                        // code falls back to the station at 7. If neither exists the result stays
                        // 0.
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(4, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 4:
                                case 5:
                                case 6:
                                    // The neighbour already holds the target station, so the arm
                                    // cannot move.
                                    result = 0;
                                    break;
                                default:
                                    result = 4;
                                    break;
                            }
                        }
                        else if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1).Equals("1"))
                        {
                            // Fallback station, tested only when the nearer station is absent from
                            // Elements.
                            switch (Module.action[la])
                            {
                                case 7:
                                case 8:
                                case 9:
                                    result = 0;
                                    break;
                                default:
                                    result = 7;
                                    break;
                            }
                        }
                        break;

                    case 4:
                    case 5:
                    case 6:
                        // Station 4-6 leads to 7-9, or skips to 10-12 when 7 is absent.
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 7:
                                case 8:
                                case 9:
                                    result = 0;
                                    break;
                                default:
                                    result = 7;
                                    break;
                            }
                        }
                        else if (MTL[dh.MT.TypeNumber].Elements.Substring(10, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 10:
                                case 11:
                                case 12:
                                    result = 0;
                                    break;
                                default:
                                    result = 10;
                                    break;
                            }
                        }
                        break;

                    case 7:
                    case 8:
                    case 9:
                        // Cooler group leads to 10-12, or skips to 13-15.
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(10, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 10:
                                case 11:
                                case 12:
                                    result = 0;
                                    break;
                                default:
                                    result = 10;
                                    break;
                            }
                        }
                        else if (MTL[dh.MT.TypeNumber].Elements.Substring(13, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 13:
                                case 14:
                                case 15:
                                    result = 0;
                                    break;
                                default:
                                    result = 13;
                                    break;
                            }
                        }
                        break;

                    case 10:
                    case 11:
                    case 12:
                        // Group 10-12 has a single choice. If Elements[13] is not "1" the result
                        // stays 0.
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(13, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 13:
                                case 14:
                                case 15:
                                    result = 0;
                                    break;
                                default:
                                    result = 13;
                                    break;
                            }
                        }
                        break;

                    case 13:
                    case 14:
                    case 15:
                        // Group 13-15 leads to 16-18, or wraps round to the oven group at action
                        // 1.
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(16, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 16:
                                case 17:
                                case 18:
                                    result = 0;
                                    break;
                                default:
                                    result = 16;
                                    break;
                            }
                        }
                        else if (MTL[dh.MT.TypeNumber].Elements.Substring(1, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 1:
                                case 2:
                                case 3:
                                    result = 0;
                                    break;
                                default:
                                    result = 1;
                                    break;
                            }
                        }
                        break;

                    case 16:
                    case 17:
                    case 18:
                        // The last group only wraps to action 1. A neighbour anywhere in 1-3
                        // blocks it.
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(1, 1).Equals("1"))
                        {
                            switch (Module.action[la])
                            {
                                case 1:
                                case 2:
                                case 3:
                                    result = 0;
                                    break;
                                default:
                                    result = 1;
                                    break;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as Elements being shorter than the index read or an index
                // outside action, is logged. The method then returns the result reached so far,
                // usually 0.
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "IndependentFree", "");
            }
            return result;
        }

        /// <summary>
        /// Runs the single-arm cycle for arm 1 over Period seconds. It fills ArmData with step
        /// durations, walks the action sequence 1 → 3 → 7 → 13 → 15 → 1, and counts cycles whose
        /// oven and demolding steps both ran for their full time.
        /// </summary>
        private void Shuttle1()
        {
            // Time spent in actions 1, 7 and 13 builds up in slots 1, 3 and 5. The other slots
            // stay 0 here.
            long[] counter = new long[7];

            // Module.i is fixed to arm 1 for the whole run, and every Module/ACSL index below
            // depends on it.
            Module.i = 1;
            Array.Clear(dh.ACSL[Module.i].ArmData, 0, dh.ACSL[Module.i].ArmData.Length);

            Grid fgrd = grdArmCycleSettings.FindChild<Grid>("Arm" + Module.i.ToString());
            if (fgrd != null)
            {
                // An empty box counts as 0. Minute values from the per-arm boxes are multiplied by
                // 60. For example, an oven box of 15 gives ArmData[1] = 900.
                TextBox txtOvenArm = fgrd.FindChild<TextBox>("txtOvenArm" + Module.i.ToString());
                if (txtOvenArm != null)
                    dh.ACSL[Module.i].ArmData[1] = (Convert.ToInt32(string.IsNullOrEmpty(txtOvenArm.Text) ? "0" : txtOvenArm.Text) * 60);
            }
            // Door open/close plus arm move time, with no ×60 scaling. For example, 20 + 30 gives
            // 50.
            dh.ACSL[Module.i].ArmData[3] = (Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text));
            if (fgrd != null)
            {
                TextBox txtCooler1Arm = fgrd.FindChild<TextBox>("txtCooler1Arm" + Module.i.ToString());
                if (txtCooler1Arm != null)
                    dh.ACSL[Module.i].ArmData[7] = (Convert.ToInt32(string.IsNullOrEmpty(txtCooler1Arm.Text) ? "0" : txtCooler1Arm.Text) * 60);
            }
            if (fgrd != null)
            {
                TextBox txtDemoldingArm = fgrd.FindChild<TextBox>("txtDemoldingArm" + Module.i.ToString());
                if (txtDemoldingArm != null)
                    dh.ACSL[Module.i].ArmData[13] = (Convert.ToInt32(string.IsNullOrEmpty(txtDemoldingArm.Text) ? "0" : txtDemoldingArm.Text) * 60);
            }
            dh.ACSL[Module.i].ArmData[15] = (Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text));
            // Cycle numbering starts at 1, matching the l = 1 loops that count Record rows.
            dh.ACSL[Module.i].Cycle = 1;
            Module.tcurrent[Module.i] = 0;
            Array.Clear(dh.ACSL[Module.i].Record, 0, dh.ACSL[Module.i].Record.Length);

            // The run always starts in the oven action.
            Module.action[Module.i] = 1;
            Array.Clear(Module.startpos, 0, Module.startpos.Length);
            Module.startpos[Module.i] = Module.action[Module.i];

            Array.Clear(counter, 0, counter.Length);
            // j is the next reporting boundary and k the totals slot it fills (1 = 8 h, 2 = 12 h,
            // 3 = 24 h, 4 = 5 days).
            long j = Module.periodset[1];
            var k = 1;
            // totals is cleared for all arms. During the loop only row Module.i is filled, so
            // other arms' summary boxes show 0.
            Array.Clear(totals, 0, totals.Length);
            for (var t = 0; t <= Period; t += tstep)
            {
                // tcurrent is the time spent in the current action.
                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] + tstep;
                if (Module.action[Module.i] == 1)
                    counter[1] = counter[1] + tstep;
                if (Module.action[Module.i] == 7)
                    counter[3] = counter[3] + tstep;
                if (Module.action[Module.i] == 13)
                    counter[5] = counter[5] + tstep;
                // Once the action's duration is reached, the elapsed time is recorded and the
                // overshoot is carried into the next action by subtraction. At most one transition
                // happens per step, so a remainder longer than the next duration waits for the
                // next step.
                if (!(Module.tcurrent[Module.i] < dh.ACSL[Module.i].ArmData[Module.action[Module.i]]))
                    switch (Module.action[Module.i])
                    {
                        //oven
                        case 1:
                            {
                                var cycle = dh.ACSL[Module.i].Cycle;
                                // Record[cycle, action] holds the configured duration of each step
                                // the arm completed in that cycle.
                                dh.ACSL[Module.i].Record[cycle, Module.action[Module.i]] =
                                dh.ACSL[Module.i].ArmData[Module.action[Module.i]];
                                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] -
                                dh.ACSL[Module.i].ArmData[Module.action[Module.i]];
                                Module.action[Module.i] = 3;
                                // ArmData[3] is rebuilt from the text boxes with the same sum set
                                // before the loop.
                                dh.ACSL[Module.i].ArmData[Module.action[Module.i]] =
                                    (Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text)
                                         ? "0"
                                         : txtOvenDoorOpenClose.Text) +
                                     Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text)
                                         ? "0"
                                         : txtArmMoveTime.Text));

                                break;
                            }
                        //oven door
                        case 3:
                            {
                                dh.ACSL[Module.i].Record[
                                    dh.ACSL[Module.i].Cycle,
                                    Module.action[Module.i]] =
                                        dh.ACSL[Module.i].ArmData[Module.action[Module.i]];
                                Module.tcurrent[Module.i] =
                                    Module.tcurrent[Module.i] -
                                    dh.ACSL[Module.i].ArmData[Module.action[Module.i]];
                                Module.action[Module.i] = 7;
                                break;
                            }

                        //cooler1
                        case 7:
                            {
                                dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] =
                                    dh.ACSL[Module.i].ArmData[Module.action[Module.i]];
                                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] -
                                                            dh.ACSL[Module.i].ArmData[
                                                                Module.action[Module.i]];
                                // The cooler leads straight to demolding. Actions 9 to 12 are not
                                // used in this sequence.
                                Module.action[Module.i] = 13;
                                break;
                            }
                        //demolding
                        case 13:
                            {
                                dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] =
                                    dh.ACSL[Module.i].ArmData[Module.action[Module.i]];
                                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] -
                                                            dh.ACSL[Module.i].ArmData[
                                                                Module.action[Module.i]];
                                Module.action[Module.i] = 15;
                                // ArmData[15] is refreshed the same way as ArmData[3].
                                dh.ACSL[Module.i].ArmData[Module.action[Module.i]] =
                                    (Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text)
                                         ? "0"
                                         : txtOvenDoorOpenClose.Text) +
                                     Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text)
                                         ? "0"
                                         : txtArmMoveTime.Text));
                                break;
                            }
                        //oven door
                        case 15:
                            {
                                dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] =
                                    dh.ACSL[Module.i].ArmData[Module.action[Module.i]];
                                Module.tcurrent[Module.i] = Module.tcurrent[Module.i] -
                                                            dh.ACSL[Module.i].ArmData[
                                                                Module.action[Module.i]];
                                Module.action[Module.i] = 1;
                                // A cycle closes after the second door step. Reaching 10 000 stops
                                // the method at once; the record array is indexed by cycle.
                                dh.ACSL[Module.i].Cycle = dh.ACSL[Module.i].Cycle + 1;
                                if (dh.ACSL[Module.i].Cycle >= 10000)
                                {
                                    clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "Shuttle1", "The Simulation has exceeded the maximum number of possible cycles (10,000).");
                                    System.Windows.MessageBox.Show(this,
                                        "The Simulation has exceeded the maximum number of possible cycles (10 000).",
                                        "Maximum Cycles Exceeded", System.Windows.MessageBoxButton.OK,
                                        System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK);
                                    // This early return skips the final totals, the partial-step
                                    // record and the Period fields.
                                    return;
                                }
                                // Each CTC entry d-1 gets counter[d] as a percentage of elapsed
                                // time t. For example, 1800 s of oven in t = 3600 gives 50.
                                // Entries fed by counter slots 2, 4 and 6 read 0.
                                for (var d = 1; d < CTC.Count; d++)
                                {
                                    CTC[d - 1].ActionValue = 100d * ((double)counter[d] / t);
                                }
                                // Elapsed time in hours, shown to two decimals. For example, t =
                                // 5400 shows 1.5.
                                Module.k = (decimal)t / 3600;
                                txtPercentStation.Text = Module.k.ToString("#.##");
                                break;
                            }
                    }

                // Crossing a boundary counts every cycle so far into slot k and refreshes the
                // summary boxes.
                if (t > j)
                {
                    totals[Module.i, k] = 0;
                    for (var l = 1; l <= dh.ACSL[Module.i].Cycle; l++)
                    {
                        // A cycle counts only if its oven and demolding records reached the full
                        // configured times. The current cycle's unfinished steps are still 0, so
                        // they do not count.
                        if ((dh.ACSL[Module.i].Record[l, 1] >= dh.ACSL[Module.i].ArmData[1] &&
                        dh.ACSL[Module.i].Record[l, 13] >= dh.ACSL[Module.i].ArmData[13]))
                        {
                            totals[Module.i, k] = totals[Module.i, k] + 1;
                        }
                    }
                    // Boxes are updated for every arm of the machine type. The 12 h and 24 h boxes
                    // appear only after their slot has been reached.
                    for (var f = 1; f <= MTL[dh.MT.TypeNumber].NumberArm; f++)
                    {
                        Grid grd = grdCompletedCyclesSummary.FindChild<Grid>("grdHoursArm" + f.ToString());
                        if (grd != null)
                        {
                            TextBox txt8HoursArm = grd.FindChild<TextBox>("txt8HoursArm" + f.ToString());
                            if (txt8HoursArm != null)
                                txt8HoursArm.Text = totals[f, 1].ToString();
                        }
                        if (k >= 2)
                        {
                            if (grd != null)
                            {
                                TextBox txt12HoursArm = grd.FindChild<TextBox>("txt12HoursArm" + f.ToString());
                                if (txt12HoursArm != null)
                                    txt12HoursArm.Text = totals[f, 2].ToString();
                            }
                        }
                        if (k >= 3)
                        {
                            if (grd != null)
                            {
                                TextBox txt24HoursArm = grd.FindChild<TextBox>("txt24HoursArm" + f.ToString());
                                if (txt24HoursArm != null)
                                    txt24HoursArm.Text = totals[f, 3].ToString();
                            }
                        }
                    }
                    // k stops at 4. After the last boundary, j stays at periodset[4], and each
                    // later step past it recounts slot 4.
                    if (k < 4)
                        k++;
                    j = Module.periodset[k];
                }
            }

            //Last 5 days
            for (var f = 1; f <= MTL[dh.MT.TypeNumber].NumberArm; f++)
            {
                // Slot k is recomputed over the whole run, for all arms. k is the slot of the
                // first boundary not passed, which for a run of 8 h, 12 h, 24 h or 5 days is the
                // run's own period, so that slot gets the whole-run count.
                totals[f, k] = 0;
                // The same full-oven and full-demolding test as in the loop, applied to each arm's
                // own records.
                for (var l = 1; l <= dh.ACSL[f].Cycle; l++)
                {
                    if ((dh.ACSL[f].Record[l, 1] >= dh.ACSL[f].ArmData[1] &&
                        dh.ACSL[f].Record[l, 13] >= dh.ACSL[f].ArmData[13]))
                    {
                        totals[f, k] = totals[f, k] + 1;
                    }
                }
            }

            // The unfinished step of each arm stores its partial elapsed time. This runs after
            // counting, so the partial values do not affect totals.
            for (var i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
            {
                dh.ACSL[i].Record[dh.ACSL[i].Cycle, Module.action[i]] =
                    (int)Module.tcurrent[i];
            }
            // The four slots are stored as the 8 h, 12 h, 24 h and 5-day results for each arm.
            for (var f = 1; f <= MTL[dh.MT.TypeNumber].NumberArm; f++)
            {
                dh.ACSL[f].Period8hrs = totals[f, 1];
                dh.ACSL[f].Period12hrs = totals[f, 2];
                dh.ACSL[f].Period24hrs = totals[f, 3];
                dh.ACSL[f].Period5days = totals[f, 4];
            }
        }
    }
}
