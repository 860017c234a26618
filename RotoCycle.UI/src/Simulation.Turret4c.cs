/*
 * Runs a fixed-step timing simulation in which every arm of the selected machine type steps
 * through the ARM1 actions: oven, first cooler, second cooler and demold stages, each followed by
 * a transfer that may wait in a hold state until Turret4Free returns 4. Stage and transfer
 * durations are first read from the window's text boxes into each arm's dh.ACSL ArmData. The time
 * loop then adds tstep to every arm's elapsed time and switches the arm to its next action once
 * that time reaches the stored duration, writing each finished action's duration into Record.
 * Progress lives in static Module arrays (action, tcurrent, startpos, periodset) shared with the
 * rest of the class. Each time the simulated time passes a boundary in Module.periodset,
 * qualifying cycles are counted per arm and shown in the summary grid, and the four period totals
 * are stored on each arm at the end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RotoCycle.Helper;
using RotoCycle.Model;
using MahApps.Metro.Controls;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    public partial class Simulation : MetroWindow
    {
        /// <summary>
        /// Needs Period, tstep, MTL, dh.MT.TypeNumber, Module.periodset[1..4] and arrays sized for
        /// arm index NumberArm to be set before the call; every arm's ArmData, Record and Cycle are
        /// reset here, so each call starts a fresh run.
        /// </summary>
        private void Turret4c()
        {
            // Time at which the next completed-cycle count is taken; starts at Module.periodset[1]
            // and moves to the next period boundary after each count.
            Int64 i;
            // Index of the current period column in totals, from 1 to 4; unrelated to Module.k,
            // which is the simulated clock.
            int k;
            // Time spent in the counted actions, summed over all arms and indexed 1 to 6 to match
            // CTC[0..5]; only slots 1, 3, 5 and 6 are ever increased, so the rest stay 0.
            long[] Delays = new long[7];
            try
            {
                // Arms are indexed from 1, so slot 0 of ArmData, ACSL, tcurrent and action is not
                // used by this loop.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                {
                    //Arm data
                    Array.Clear(dh.ACSL[j].ArmData, 0, dh.ACSL[j].ArmData.Length);
                    // When the arm's grid is not found, the stage times stay 0 from the clear
                    // above, but the transfer times below are still filled in.
                    Grid grdSelect = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + j);
                    // Character 1 of the machine type's Elements string switches the oven stage
                    // on; with any other value its three slots keep 0, and an Elements string
                    // shorter than 14 characters throws and ends in the catch below.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(1, 1).Equals("1"))
                    {
                        if (grdSelect != null)
                        {
                            TextBox txtData = TreeHelper.FindChild<TextBox>(grdSelect, "txtOvenArm" + j);
                            // The box value is multiplied by 60, so 30 stores 1800; an empty box
                            // counts as 0, while non-numeric text throws FormatException.
                            if (txtData != null)
                                dh.ACSL[j].ArmData[1] = Convert.ToInt32(string.IsNullOrEmpty(txtData.Text) ? "0" : txtData.Text) * 60;
                        }
                        // The slot after each stage time is set to 0, so a hold that uses it is
                        // re-evaluated on every step.
                        dh.ACSL[j].ArmData[2] = 0;
                        // Transfer time is door time plus arm move time, for example 20 + 10 = 30;
                        // these two boxes are shared by all arms.
                        dh.ACSL[j].ArmData[3] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    // Character 7 of Elements switches the first cooler on, filling slots 7 to 9
                    // with the cooler door time.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1).Equals("1"))
                    {
                        if (grdSelect != null)
                        {
                            TextBox txtData = TreeHelper.FindChild<TextBox>(grdSelect, "txtCooler1Arm" + j);
                            if (txtData != null)
                                dh.ACSL[j].ArmData[7] = Convert.ToInt32(string.IsNullOrEmpty(txtData.Text) ? "0" : txtData.Text) * 60;
                        }
                        dh.ACSL[j].ArmData[8] = 0;
                        dh.ACSL[j].ArmData[9] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    // Character 10 switches the second cooler on, filling slots 10 to 12.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(10, 1).Equals("1"))
                    {
                        if (grdSelect != null)
                        {
                            TextBox txtData = TreeHelper.FindChild<TextBox>(grdSelect, "txtCooler2Arm" + j);
                            if (txtData != null)
                                dh.ACSL[j].ArmData[10] = Convert.ToInt32(string.IsNullOrEmpty(txtData.Text) ? "0" : txtData.Text) * 60;
                        }
                        dh.ACSL[j].ArmData[11] = 0;
                        dh.ACSL[j].ArmData[12] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    // Character 13 switches demolding on; its transfer uses the oven door time,
                    // not the cooler door time.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(13, 1).Equals("1"))
                    {
                        if (grdSelect != null)
                        {
                            TextBox txtData = TreeHelper.FindChild<TextBox>(grdSelect, "txtDemoldingArm" + j);
                            if (txtData != null)
                                dh.ACSL[j].ArmData[13] = Convert.ToInt32(string.IsNullOrEmpty(txtData.Text) ? "0" : txtData.Text) * 60;
                        }
                        dh.ACSL[j].ArmData[14] = 0;
                        dh.ACSL[j].ArmData[15] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }

                    //initialize action-reset record
                    dh.ACSL[j].Cycle = 1; Module.tcurrent[j] = 0;
                    // Record is addressed as [cycle, action]; it is cleared so counts from an
                    // earlier run cannot leak into the totals.
                    Array.Clear(dh.ACSL[j].Record, 0, dh.ACSL[j].Record.Length);
                }

                // initialize action-reset
                Array.Clear(Module.action, 0, Module.action.Length);
                // The first four arms start at four different points of the cycle, so they begin
                // spread over the stations instead of all entering the oven at once; arms past 4
                // keep action 0 from the clear.
                Module.action[1] = (int)RotoCycle.Helper.Module.ARM1.OVENTI;
                Module.action[2] = (int)RotoCycle.Helper.Module.ARM1.DEMOLD;
                Module.action[3] = (int)RotoCycle.Helper.Module.ARM1.COOLEROUT;
                Module.action[4] = (int)RotoCycle.Helper.Module.ARM1.COOLERIN;

                // startpos keeps a copy of each arm's starting action; nothing else in this method
                // reads it.
                Array.Clear(Module.startpos, 0, Module.startpos.Length);
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                    Module.startpos[j] = Module.action[j];

                // Delays and totals are reset so the percentages and period counts start from zero
                // for this run.
                Array.Clear(Delays, 0, Delays.Length);
                //Set counters
                i = Module.periodset[1]; k = 1;
                Array.Clear(totals, 0, totals.Length);
                /**********Monitoring cycles according to simulation time Stations(int)************/
                for (Module.k = 0; Module.k <= Period; Module.k = Module.k + tstep)
                {
                    // Each pass of the outer clock loop, from 0 to Period in tstep increments,
                    // advances every arm once, in arm order, so lower-numbered arms change state
                    // first within the same step.
                    for (Module.i = 1; Module.i <= MTL[dh.MT.TypeNumber].NumberArm; Module.i++)
                    {
                        // tcurrent is the time spent in the current action, including any
                        // overshoot carried over from the previous action.
                        Module.tcurrent[Module.i] = Module.tcurrent[Module.i]  + tstep;
                        //Count Down Times
                        if (Module.action[Module.i] == (int)RotoCycle.Helper.Module.ARM1.OVENTI) Delays[1] = Delays[1] + tstep;
                        // These sums grow by tstep per arm per step, so two arms in the oven
                        // together add 2 × tstep; the percentage shown later can therefore rise
                        // above 100.
                        if (Module.action[Module.i] == (int)RotoCycle.Helper.Module.ARM1.COOLERIN) Delays[3] = Delays[3] + tstep;
                        if (Module.action[Module.i] == (int)RotoCycle.Helper.Module.ARM1.COOLEROUT) Delays[5] = Delays[5] + tstep;
                        if (Module.action[Module.i] == (int)RotoCycle.Helper.Module.ARM1.DEMOLD) Delays[6] = Delays[6] + tstep;
                        // At most one transition per arm per step: even if the leftover time
                        // already covers the next action, it is checked only on the next step.
                        if (Module.tcurrent[Module.i] >= dh.ACSL[Module.i].ArmData[Module.action[Module.i]])
                        {
                            switch (Module.action[Module.i])
                            {
                                // The finished oven time is logged and subtracted, not zeroed, so
                                // with an oven time of 1800, tstep 7 and tcurrent 1806, the 6 left
                                // over counts toward the transfer.
                                case (int)RotoCycle.Helper.Module.ARM1.OVENTI:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENTI];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENTI];
                                    // The oven exit transfer time is set to its full value here
                                    // because slot OVENOUT may have been shortened by an earlier hold.
                                    dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENOUT] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    // Only a return of 4 sends the arm straight into the transfer;
                                    // any other value parks it in the hold state.
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.OVENOUT;
                                    }
                                    else Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.OVENHOLD;
                                    break;
                                // tcurrent keeps growing while the arm waits, so on release it
                                // holds the whole hold time, which is logged and then reset to 0,
                                // dropping any overshoot.
                                case (int)RotoCycle.Helper.Module.ARM1.OVENHOLD:
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = Convert.ToInt32(Module.tcurrent[Module.i]);
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.OVENOUT;
                                    }
                                    else
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.OVENHOLD;

                                    // On each hold step the transfer duration is cut by one tstep
                                    // while the stored value is larger than the move time alone;
                                    // otherwise it is just the move time. For example, door 20, move
                                    // 10 and tstep 5 give 25, 20, 15, 10, so a long hold overlaps
                                    // the door opening.
                                    if (dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENOUT] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENOUT] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENOUT] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENOUT] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // After the oven exit transfer the arm enters COOLERIN, whose
                                // length comes from ArmData at that action's index.
                                case (int)RotoCycle.Helper.Module.ARM1.OVENOUT:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENOUT];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENOUT];
                                    Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLERIN;
                                    break;
                                case (int)RotoCycle.Helper.Module.ARM1.COOLERIN:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERIN];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERIN];
                                    dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERTI] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    // This follows the same free check and hold rule as the oven
                                    // exit. A busy station sends the arm to COOLERHOLD; either way
                                    // its transfer time starts at the full value set above.
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLERTI;
                                    }
                                    else Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLERHOLD;
                                    break;
                                // Same release and shortening rule as OVENHOLD, applied to the
                                // COOLERTI transfer time.
                                case (int)RotoCycle.Helper.Module.ARM1.COOLERHOLD:
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = Convert.ToInt32(Module.tcurrent[Module.i]);
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLERTI;
                                    }
                                    else
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLERHOLD;

                                    if (dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERTI] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERTI] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERTI] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERTI] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Completing COOLERTI moves the arm to COOLEROUT, which in turn
                                // leads to the second cooler transfer.
                                case (int)RotoCycle.Helper.Module.ARM1.COOLERTI:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERTI];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLERTI];
                                    Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLEROUT;
                                    break;
                                // COOLER2TI is reset to the cooler door plus move time before the
                                // free check, as for the first cooler.
                                case (int)RotoCycle.Helper.Module.ARM1.COOLEROUT:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLEROUT];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLEROUT];
                                    dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLER2TI] = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLER2TI;
                                    }
                                    else Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLER2HOLD;
                                    break;
                                // Same release and shortening rule as OVENHOLD, applied to the
                                // COOLER2TI transfer time.
                                case (int)RotoCycle.Helper.Module.ARM1.COOLER2HOLD:
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = Convert.ToInt32(Module.tcurrent[Module.i]);
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLER2TI;
                                    }
                                    else
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.COOLER2HOLD;

                                    if (dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLER2TI] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLER2TI] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLER2TI] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLER2TI] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // After the second cooler transfer the arm goes to DEMOLD, the
                                // stage whose logged time is checked by the cycle count.
                                case (int)RotoCycle.Helper.Module.ARM1.COOLER2TI:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLER2TI];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.COOLER2TI];
                                    Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.DEMOLD;
                                    break;
                                // The demold transfer time is rebuilt from the oven door time plus
                                // the move time before the free check.
                                case (int)RotoCycle.Helper.Module.ARM1.DEMOLD:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLD];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLD];
                                    dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLDTI] = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.DEMOLDTI;
                                    }
                                    else Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.DEMOLDHOLD;
                                    break;
                                // Same release and shortening rule as OVENHOLD, applied to the
                                // DEMOLDTI transfer time.
                                case (int)RotoCycle.Helper.Module.ARM1.DEMOLDHOLD:
                                    if (Turret4Free(Module.i) == 4)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = Convert.ToInt32(Module.tcurrent[Module.i]);
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.DEMOLDTI;
                                    }
                                    else
                                        Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.DEMOLDHOLD;

                                    if (dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLDTI] > Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLDTI] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLDTI] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLDTI] = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Finishing the demold transfer closes the cycle: the arm returns
                                // to OVENTI and later actions are logged in the next Record row.
                                case (int)RotoCycle.Helper.Module.ARM1.DEMOLDTI:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLDTI];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLDTI];
                                    Module.action[Module.i] = (int)RotoCycle.Helper.Module.ARM1.OVENTI;
                                    // Cycle is both the arm's cycle count and its current Record
                                    // row.
                                    dh.ACSL[Module.i].Cycle = dh.ACSL[Module.i].Cycle + 1;
                                    // This stops the whole run at 10000 cycles on any arm;
                                    // returning here skips the final counts and leaves the Period
                                    // totals from the last run in place.
                                    if (dh.ACSL[Module.i].Cycle >= 10000)
                                    {
                                        clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "Turret4c", "The Simulation has exceeded the maximum number of possible cycles (10,000).");
                                        System.Windows.MessageBox.Show("The Simulation has exceeded the maximum number of possible cycles (10,000).", "Maximum Cycles Exceeded");
                                        return;
                                    }
                                    // Each value is the summed arm time in an action as a percent
                                    // of elapsed time; for example, Delays[1] = 3600 at Module.k =
                                    // 7200 gives 50.
                                    for (int j = 1; j <= 6; j++)
                                    {
                                        // Module.k is above zero here, because no arm starts in
                                        // DEMOLDTI and one transition per step keeps it from
                                        // reaching that case on the first step.
                                        CTC[j - 1].ActionValue = (100.0 * (Delays[j] / (double)Module.k));
                                    }
                                    // Elapsed clock time divided by 3600 is shown in this box; it
                                    // changes only when some arm finishes a cycle.
                                    txtPercentStation.Text = (Module.k / 3600).ToString("#.##");
                                    break;
                                // An action value that matches no case leaves the arm in it for
                                // the rest of the run while its tcurrent keeps growing.
                                default:
                                    break;
                            }
                        }
                    }

                    // Counting is done once the clock passes the current boundary, so with tstep
                    // 10 and a boundary of 28800 it happens at 28810.
                    if (Module.k > i)
                    {

                        for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                        {

                            // The count is rebuilt from Record each time rather than kept running,
                            // so it always reflects the full history up to now.
                            totals[j, k] = 0;
                            for (int y = 1; y <= dh.ACSL[j].Cycle; y++)
                            {
                                // A cycle counts only if both its oven time and its demold time
                                // reached their set durations; for example, a cycle that has left
                                // the oven but not yet finished demolding still has 0 in its
                                // demold cell and is skipped, unless that set duration is also 0.
                                if (dh.ACSL[j].Record[y, (int)RotoCycle.Helper.Module.ARM1.OVENTI] >= dh.ACSL[j].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENTI] && dh.ACSL[j].Record[y, (int)RotoCycle.Helper.Module.ARM1.DEMOLD] >= dh.ACSL[j].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLD])
                                    totals[j, k] = totals[j, k] + 1;
                            }
                        }
                        //Summary
                        for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                        {
                            // Summary boxes are looked up by name in each arm's grid; a missing
                            // grid or box just skips that display.
                            Grid grdSelect = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + j);
                            if (grdSelect != null)
                            {
                                TextBox txtData = TreeHelper.FindChild<TextBox>(grdSelect, "txt8HoursArm" + j);
                                if (txtData != null)
                                    txtData.Text = totals[j, 1].ToString();
                            }
                            // The 12 and 24 hour boxes are filled only once their period has been
                            // counted; the fourth column is never shown here.
                            if (k >= 2)
                            {
                                if (grdSelect != null)
                                {
                                    TextBox txtData = TreeHelper.FindChild<TextBox>(grdSelect, "txt12HoursArm" + j);
                                    if (txtData != null)
                                        txtData.Text = totals[j, 2].ToString();
                                }
                            }
                            if (k >= 3)
                            {
                                if (grdSelect != null)
                                {
                                    TextBox txtData = TreeHelper.FindChild<TextBox>(grdSelect, "txt24HoursArm" + j);
                                    if (txtData != null)
                                        txtData.Text = totals[j, 3].ToString();
                                }
                            }
                        }
                        // k stops at 4, so once periodset[4] is passed, the fourth column is
                        // recounted at every later step.
                        if (k < 4) k++;
                        // Needs periodset to hold at least five entries, since index 4 is read
                        // here.
                        i = Module.periodset[k];
                    }
                }
                // A final count fills the column of the period in progress, so a run ending before
                // periodset[1] still gets an 8 hour total, while later columns stay 0.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                {

                    totals[j, k] = 0;
                    for (int y = 1; y <= dh.ACSL[j].Cycle; y++)
                    {
                        if (dh.ACSL[j].Record[y, (int)RotoCycle.Helper.Module.ARM1.OVENTI] >= dh.ACSL[j].ArmData[(int)RotoCycle.Helper.Module.ARM1.OVENTI] && dh.ACSL[j].Record[y, (int)RotoCycle.Helper.Module.ARM1.DEMOLD] >= dh.ACSL[j].ArmData[(int)RotoCycle.Helper.Module.ARM1.DEMOLD])
                            totals[j, k] = totals[j, k] + 1;
                    }
                }
                // The time spent in each arm's unfinished action is logged after the counts, so
                // this partial entry cannot add to any total.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++) dh.ACSL[j].Record[dh.ACSL[j].Cycle, Module.action[j]] = Convert.ToInt32(Module.tcurrent[j]);
                // The four total columns are copied onto each arm for use after the simulation.
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                {
                    dh.ACSL[j].Period8hrs = totals[j, 1];
                    dh.ACSL[j].Period12hrs = totals[j, 2];
                    dh.ACSL[j].Period24hrs = totals[j, 3];
                    dh.ACSL[j].Period5days = totals[j, 4];
                }
            }
            catch (Exception ex)
            {
                // Any failure, including unparsable input, is logged and passed on to
                // RunSimulation, which reports it instead of showing results.
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Turret4c", "");
                // throw; without an operand keeps the original exception and stack trace for the
                // caller.
                throw;
            }
        }
    }
}
