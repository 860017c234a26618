/*
 * Runs a fixed-step time simulation in which each arm moves through the machine's enabled stations
 * on its own. First it fills each arm's ArmData from the machine type's Elements flags and the
 * text boxes. Then it places the arms at start stations in Module.action and steps Module.k from 0
 * to Period by tstep. For each arm, a state machine keyed by Module.action spends time held in
 * Module.tcurrent, asks IndependentFree where the arm may go, writes dwell, wait and transfer
 * times into Record, and adds station time to sumrecord. At period boundaries it counts finished
 * cycles, shows them, and finally stores them on each arm.
 */
using MahApps.Metro.Controls;
using RotoCycle.BL;
using RotoCycle.Helper;
using RotoCycle.Model;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    public partial class Simulation : MetroWindow
    {
        /// <summary>
        /// Independent control of arms
        /// </summary>
        void Independent()
        {
            // Any exception, such as Convert.ToInt32 throwing FormatException on non-numeric text
            // in a box, is logged and rethrown by the catch at the end. Whatever was already
            // written to dh and Module by then stays as it was left.
            try
            {
                // Arms are numbered from 1, so dh.ACSL, Module.tcurrent, Module.action and the
                // other per-arm arrays are used 1-based, and these loops never set index 0.
                for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                {
                    // ArmData holds three slots per station s, for s = 1, 4, 7, 10, 13 and 16.
                    // Slot s is the dwell time, s+1 the wait threshold (0 at setup) and s+2 the
                    // transfer time out of the station. Clearing first leaves a slot at 0 when its
                    // grid or text box is not found.
                    Array.Clear(dh.ACSL[i].ArmData, 0, dh.ACSL[i].ArmData.Length);

                    // The characters of Elements at positions 1, 4, 7, 10, 13 and 16 flag whether
                    // each station is enabled, and each position equals the ArmData and action
                    // index of its station. Elements must therefore be at least 17 characters long
                    // for Substring(16, 1) to succeed.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(1, 1) == "1")
                    {
                        // Each arm's inputs sit in a grid named "Arm" plus the arm number, so arm
                        // 2 reads txtOvenArm2 inside grid Arm2.
                        var childs = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                        if (childs != null)
                        {
                            var control = TreeHelper.FindChild<TextBox>(childs, "txtOvenArm" + i.ToString());
                            // The box value is multiplied by 60, so an entry of 15 becomes 15 * 60
                            // = 900. An empty box counts as 0.
                            if (control != null)
                                dh.ACSL[i].ArmData[1] = Convert.ToInt32(String.IsNullOrEmpty(control.Text) ? "0" : control.Text) * 60;
                        }
                        // A wait threshold of 0 means that, once an arm is in the wait action, the
                        // time loop enters its case on every step, which is how the arm keeps
                        // polling for a free station.
                        dh.ACSL[i].ArmData[2] = 0;
                        // Leaving the oven costs the oven door open/close time plus the arm move
                        // time, taken as typed without the *60 conversion, e.g. 20 + 30 = 50.
                        dh.ACSL[i].ArmData[3] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    else
                    {
                        // With the oven disabled all three of its slots are 0, so an arm sent to
                        // action 1 passes its threshold on the first step it spends there.
                        dh.ACSL[i].ArmData[1] = 0;
                        dh.ACSL[i].ArmData[2] = 0;
                        dh.ACSL[i].ArmData[3] = 0;
                    }
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(4, 1) == "1")
                    {
                        var childs = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                        if (childs != null)
                        {
                            var control = TreeHelper.FindChild<TextBox>(childs, "txtWaitArm" + i.ToString());
                            if (control != null)
                                dh.ACSL[i].ArmData[4] = Convert.ToInt32(String.IsNullOrEmpty(control.Text) ? "0" : control.Text) * 60;
                        }
                        dh.ACSL[i].ArmData[5] = 0;
                        // Stations 4, 7 and 10 all leave through the cooler door, so their
                        // transfer slots are the cooler door time plus the move time.
                        dh.ACSL[i].ArmData[6] = Convert.ToInt32(String.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    else
                    {
                        dh.ACSL[i].ArmData[4] = 0;
                        dh.ACSL[i].ArmData[5] = 0;
                        dh.ACSL[i].ArmData[6] = 0;
                    }
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1) == "1")
                    {
                        var childs = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                        if (childs != null)
                        {
                            var control = TreeHelper.FindChild<TextBox>(childs, "txtCooler1Arm" + i.ToString());
                            if (control != null)
                                dh.ACSL[i].ArmData[7] = Convert.ToInt32(String.IsNullOrEmpty(control.Text) ? "0" : control.Text) * 60;
                        }
                        dh.ACSL[i].ArmData[8] = 0;
                        dh.ACSL[i].ArmData[9] = Convert.ToInt32(String.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    else
                    {
                        dh.ACSL[i].ArmData[7] = 0;
                        dh.ACSL[i].ArmData[8] = 0;
                        dh.ACSL[i].ArmData[9] = 0;
                    }
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(10, 1) == "1")
                    {
                        var childs = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                        if (childs != null)
                        {
                            var control = TreeHelper.FindChild<TextBox>(childs, "txtCooler2Arm" + i.ToString());
                            if (control != null)
                                dh.ACSL[i].ArmData[10] = Convert.ToInt32(String.IsNullOrEmpty(control.Text) ? "0" : control.Text) * 60;
                        }
                        dh.ACSL[i].ArmData[11] = 0;
                        dh.ACSL[i].ArmData[12] = Convert.ToInt32(String.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    else
                    {
                        dh.ACSL[i].ArmData[10] = 0;
                        dh.ACSL[i].ArmData[11] = 0;
                        dh.ACSL[i].ArmData[12] = 0;
                    }
                    // For demolding, the transfer slot ArmData[15] starts as the move time alone.
                    // Case 13 later resets it according to where the arm goes next.
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(13, 1) == "1")
                    {
                        var childs = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                        if (childs != null)
                        {
                            var control = TreeHelper.FindChild<TextBox>(childs, "txtDemoldingArm" + i.ToString());
                            if (control != null)
                                dh.ACSL[i].ArmData[13] = Convert.ToInt32(String.IsNullOrEmpty(control.Text) ? "0" : control.Text) * 60;
                        }
                        dh.ACSL[i].ArmData[14] = 0;
                        dh.ACSL[i].ArmData[15] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    else
                    {
                        dh.ACSL[i].ArmData[13] = 0;
                        dh.ACSL[i].ArmData[14] = 0;
                        dh.ACSL[i].ArmData[15] = 0;
                    }
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(16, 1) == "1")
                    {
                        var childs = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                        if (childs != null)
                        {
                            var control = TreeHelper.FindChild<TextBox>(childs, "txtPreOvenDelayArm" + i.ToString());
                            if (control != null)
                                dh.ACSL[i].ArmData[16] = Convert.ToInt32(String.IsNullOrEmpty(control.Text) ? "0" : control.Text) * 60;
                        }
                        dh.ACSL[i].ArmData[17] = 0;
                        // The pre-oven transfer at ArmData[18] leads into the oven, so it adds the
                        // oven door time to the move time.
                        dh.ACSL[i].ArmData[18] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    else
                    {
                        dh.ACSL[i].ArmData[16] = 0;
                        dh.ACSL[i].ArmData[17] = 0;
                        dh.ACSL[i].ArmData[18] = 0;
                    }

                    // Each arm starts on cycle 1 with no elapsed time and an empty Record. Record
                    // rows are indexed by cycle number and columns by action index.
                    dh.ACSL[i].Cycle = 1;
                    Module.tcurrent[i] = 0;
                    Array.Clear(dh.ACSL[i].Record, 0, dh.ACSL[i].Record.Length);
                }
                // Arm 1 always starts at the oven (action 1). Arms 2 to 4 take enabled stations
                // working back from the end of the order 16, 13, 10, 7, 4. An arm left without a
                // match keeps action 0; the switch's default case does nothing with it, so it
                // stays there.
                Array.Clear(Module.action, 0, Module.action.Length);
                Module.action[1] = 1;
                // For example, with stations 1, 7, 13 and 16 enabled on a four-arm machine:
                // action[2] = 16, action[3] = 13, and since 10 is disabled, action[4] = 7.
                if (MTL[dh.MT.TypeNumber].Elements.Substring(16, 1) == "1") Module.action[2] = 16;
                else if(MTL[dh.MT.TypeNumber].Elements.Substring(13, 1) == "1") Module.action[2] = 13;
                // When arm 2 starts at 16, arm 3 is set to 13 without checking the demolding flag.
                if (Module.action[2] == 16) Module.action[3] = 13;
                else if(Module.action[2] == 13)
                {
                    if (MTL[dh.MT.TypeNumber].Elements.Substring(10, 1) == "1") Module.action[3] = 10;
                    else if(MTL[dh.MT.TypeNumber].Elements.Substring(7, 1) == "1") Module.action[3] = 7;
                }
                // Only a four-arm machine gets a fourth start position; for any other arm count,
                // action[4] stays 0 from the clear above.
                if (MTL[dh.MT.TypeNumber].NumberArm == 4)
                {
                    if (Module.action[3] == 13)
                    {
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(10, 1) == "1") Module.action[4] = 10;
                        else if(MTL[dh.MT.TypeNumber].Elements.Substring(7, 1) == "1") Module.action[4] = 7;
                    }
                    else if(Module.action[3] == 10)
                    {
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(7, 1) == "1") Module.action[4] = 7;
                        else if(MTL[dh.MT.TypeNumber].Elements.Substring(4, 1) == "1") Module.action[4] = 4;
                    }
                    else if(Module.action[3] == 7)
                    {
                        if (MTL[dh.MT.TypeNumber].Elements.Substring(4, 1) == "1") Module.action[4] = 4;
                    }
                }
                // startpos keeps a copy of the start stations for arms 1 to NumberArm. It is
                // cleared first, so the slots beyond the arm count are 0.
                Array.Clear(Module.startpos, 0, Module.startpos.Length);
                for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                {
                    Module.startpos[j] = Module.action[j];
                }
                // sumrecord[1] to sumrecord[6] add up, across all arms, the time spent at stations
                // 1, 4, 7, 10, 13 and 16. Index 0 is not used.
                long[] sumrecord = { 0, 0, 0, 0, 0, 0, 0 };
                // tperiodend is the next reporting boundary. periodindex, from 1 to 4, picks both
                // that boundary in Module.periodset and the totals column written when the
                // boundary is passed.
                long tperiodend = Module.periodset[1]; int periodindex = 1;
                // totals is 5 by 5 so that arms 1 to 4 and periods 1 to 4 index it directly; row 0
                // and column 0 stay 0.
                totals = new int[5, 5];
                // The clock includes Period itself, so the loop runs Period / tstep + 1 steps;
                // Period 3600 with tstep 10 gives 361. The loop counters are fields of Module
                // rather than locals.
                for (Module.k = 0; Module.k <= Period; Module.k += tstep)
                {
                    for (Module.i = 1; Module.i <= MTL[dh.MT.TypeNumber].NumberArm; Module.i++)
                    {
                        // tcurrent is the time spent in the current action. Transitions below
                        // subtract the finished duration instead of zeroing it, so any overshoot
                        // carries over. With tstep 7 and a 900 dwell, tcurrent reaches 903 and 3
                        // carries into the next action.
                        Module.tcurrent[Module.i] = Module.tcurrent[Module.i] + tstep;
                        // Only the station actions add to sumrecord; wait and transfer actions add
                        // nothing.
                        if (Module.action[Module.i] == 1) sumrecord[1] = sumrecord[1] + tstep;
                        if (Module.action[Module.i] == 4) sumrecord[2] = sumrecord[2] + tstep;
                        if (Module.action[Module.i] == 7) sumrecord[3] = sumrecord[3] + tstep;
                        if (Module.action[Module.i] == 10) sumrecord[4] = sumrecord[4] + tstep;
                        if (Module.action[Module.i] == 13) sumrecord[5] = sumrecord[5] + tstep;
                        if (Module.action[Module.i] == 16) sumrecord[6] = sumrecord[6] + tstep;

                        // Each arm changes action at most once per step. Even if carried-over time
                        // already exceeds the next action's duration, the switch runs again only
                        // on the next step.
                        if (Module.tcurrent[Module.i] >= dh.ACSL[Module.i].ArmData[Module.action[Module.i]])
                        {
                            switch (Module.action[Module.i])
                            {
                                // Finishing the oven stores the full dwell in this cycle's row and
                                // keeps the overshoot. It also restores the transfer time to door
                                // plus move, because the wait case may have shortened it during an
                                // earlier cycle.
                                case 1: //oven time
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[1];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[1];
                                    dh.ACSL[Module.i].ArmData[3] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    //for door open/close
                                    if (IndependentFree(Module.i) == 4 || IndependentFree(Module.i) == 7)
                                    {
                                        // IndependentFree is called up to twice and its result
                                        // compared with the stations this arm may move to. A
                                        // result of 4 or 7 sends the arm straight into transfer
                                        // (action 3); any other result parks it in wait action 2.
                                        Module.action[Module.i] = 3;
                                    }
                                    else Module.action[Module.i] = 2;
                                    break;
                                // This case runs on every step while the arm waits. When a station
                                // frees up, the waiting time held in tcurrent is recorded, and the
                                // clock restarts at 0 for the transfer.
                                case 2: // for door open/close
                                    if (IndependentFree(Module.i) == 4 || IndependentFree(Module.i) == 7)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 3;
                                    }
                                    else Module.action[Module.i] = 2;
                                    // While an arm waits, its transfer time is cut by one tstep on
                                    // each step, down to the move time alone.
                                    if (dh.ACSL[Module.i].ArmData[3] >Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[3] = dh.ACSL[Module.i].ArmData[3] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[3] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // At the end of the transfer, the transfer time actually used,
                                // which waiting may have shortened, is recorded. IndependentFree's
                                // result then becomes the next action index as it is.
                                case 3: //for arm move time between stations 1st stage
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[3];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[3];
                                    Module.action[Module.i] = IndependentFree(Module.i);
                                    break;
                                // Cases 4 to 12 repeat the pattern of cases 1 to 3 for the next
                                // stations: dwell, an optional wait that shrinks the transfer
                                // time, then the transfer. After station 4 the arm moves on when 7
                                // or 10 is returned, after 7 when 10 or 13 is returned, and after
                                // 10 only when 13 is returned.
                                case 4:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[4];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[4];
                                    dh.ACSL[Module.i].ArmData[6] = Convert.ToInt32(String.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (IndependentFree(Module.i) == 7 || IndependentFree(Module.i) == 10)
                                    {
                                        Module.action[Module.i] = 6;
                                    }
                                    else Module.action[Module.i] = 5;
                                    break;
                                case 5:
                                    if (IndependentFree(Module.i) == 7 || IndependentFree(Module.i) == 10)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 6;
                                    }
                                    else Module.action[Module.i] = 5;
                                    if (dh.ACSL[Module.i].ArmData[6] > Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[6] = dh.ACSL[Module.i].ArmData[6] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[6] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                case 6:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[6];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[6];
                                    Module.action[Module.i] = IndependentFree(Module.i);
                                    break;
                                case 7:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[7];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[7];
                                    dh.ACSL[Module.i].ArmData[9] = Convert.ToInt32(String.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (IndependentFree(Module.i) == 10 || IndependentFree(Module.i) == 13)
                                    {
                                        Module.action[Module.i] = 9;
                                    }
                                    else Module.action[Module.i] = 8;
                                    break;
                                case 8:
                                    if (IndependentFree(Module.i) == 10 || IndependentFree(Module.i) == 13)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 9;
                                    }
                                    else Module.action[Module.i] = 8;
                                    if (dh.ACSL[Module.i].ArmData[9] > Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[9] = dh.ACSL[Module.i].ArmData[9] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[9] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                case 9:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[9];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[9];
                                    Module.action[Module.i] = IndependentFree(Module.i);
                                    break;
                                case 10:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[10];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[10];
                                    dh.ACSL[Module.i].ArmData[12] = Convert.ToInt32(String.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    if (IndependentFree(Module.i) == 13)
                                    {
                                        Module.action[Module.i] = 12;
                                    }
                                    else Module.action[Module.i] = 11;
                                    break;
                                case 11:
                                    if (IndependentFree(Module.i) == 13)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 12;
                                    }
                                    else Module.action[Module.i] = 11;
                                    if (dh.ACSL[Module.i].ArmData[12] > Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text))
                                        dh.ACSL[Module.i].ArmData[12] = dh.ACSL[Module.i].ArmData[12] - tstep;
                                    else
                                        dh.ACSL[Module.i].ArmData[12] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    break;
                                // Unlike the other transfers, leaving station 10 always leads to
                                // demolding (13), without asking IndependentFree again.
                                case 12:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[12];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[12];
                                    Module.action[Module.i] = 13;
                                    break;
                                // After demolding, the arm may go to pre-oven (16) or straight to
                                // the oven (1). The transfer length is chosen here: move time
                                // alone toward 16, and oven door plus move time toward 1.
                                case 13:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[13];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[13];
                                    if (IndependentFree(Module.i) == 16 || IndependentFree(Module.i) == 1)
                                    {
                                        Module.action[Module.i] = 15;
                                        if (IndependentFree(Module.i) == 16) dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                        else if (IndependentFree(Module.i) == 1) dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    }
                                    else Module.action[Module.i] = 14;
                                    break;
                                // While waiting after demolding, the transfer time is not
                                // shortened, unlike in cases 2, 5, 8 and 11.
                                case 14:
                                    if (IndependentFree(Module.i) == 16 || IndependentFree(Module.i) == 1)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 15;
                                        if (IndependentFree(Module.i) == 16) dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                        else if (IndependentFree(Module.i) == 1) dh.ACSL[Module.i].ArmData[15] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    }
                                    else Module.action[Module.i] = 14;
                                    break;
                                // Ending the transfer out of demolding closes a cycle. The arm
                                // takes its next station and its Cycle count rises, so the records
                                // that follow go into a new row.
                                case 15:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[15];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[15];
                                    Module.action[Module.i] = IndependentFree(Module.i);

                                    //if a cycle completed
                                    dh.ACSL[Module.i].Cycle = dh.ACSL[Module.i].Cycle + 1;
                                    // When any arm reaches 10000 cycles, the simulation stops
                                    // early. The return skips the final period count, the partial
                                    // records and the copy into Period8hrs and the other period
                                    // fields.
                                    if (dh.ACSL[Module.i].Cycle >= 10000)
                                    {
                                        clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "ChangeCyclesSummaryAppearance", "The Simulation has exceeded the maximum number of possible cycles (10 000).");
                                        MessageBox.Show("The Simulation has exceeded the maximum number of possible cycles (10 000).", "Maximum Cycles Exceeded");
                                        return;
                                    }

                                    // Station occupancy is refreshed only when some arm finishes a
                                    // cycle. CTC entry j - 1 gets sumrecord[j] as a percentage of
                                    // the elapsed clock, e.g. 1800 of 3600 gives 50. CTC must have
                                    // no more than 6 entries to stay within sumrecord.
                                    for (int j = 1; j <= CTC.Count; j++)
                                    {
                                        CTC[j - 1].ActionValue = 100 * (sumrecord[j] / (double)Module.k);
                                    }

                                    // The custom format "#.##" prints an empty string when the
                                    // quotient is 0.
                                    txtPercentStation.Text = (Module.k / 3600).ToString("#.##");
                                    break;
                                // From pre-oven the arm moves on only when IndependentFree returns
                                // 1; otherwise it waits in action 17. Transfer 18 always ends at
                                // the oven, which closes the loop of stations.
                                case 16:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[16];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[16];
                                    if (IndependentFree(Module.i) == 1)
                                    {
                                        Module.action[Module.i] = 18;
                                        dh.ACSL[Module.i].ArmData[18] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    }
                                    else Module.action[Module.i] = 17;
                                    break;
                                case 17:
                                    if (IndependentFree(Module.i) == 1)
                                    {
                                        dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = (int)Module.tcurrent[Module.i];
                                        Module.tcurrent[Module.i] = 0;
                                        Module.action[Module.i] = 18;
                                        dh.ACSL[Module.i].ArmData[18] = Convert.ToInt32(String.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) + Convert.ToInt32(String.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                                    }
                                    else Module.action[Module.i] = 17;
                                    break;
                                case 18:
                                    dh.ACSL[Module.i].Record[dh.ACSL[Module.i].Cycle, Module.action[Module.i]] = dh.ACSL[Module.i].ArmData[18];
                                    Module.tcurrent[Module.i] = Module.tcurrent[Module.i] - dh.ACSL[Module.i].ArmData[18];
                                    Module.action[Module.i] = 1;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // A period ends at the first step whose clock is strictly past the boundary. A
                    // cycle counts when both its oven and demolding records reach the set dwell. A
                    // disabled station's dwell is 0 and its record stays 0, so it does not hold
                    // the count back. The row of the current, unfinished Cycle is included.
                    if (Module.k > tperiodend)
                    {
                        for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                        {
                            totals[j, periodindex] = 0;
                            for (int k = 1; k <= dh.ACSL[j].Cycle; k++)
                            {
                                if (dh.ACSL[j].Record[k, 1] >= dh.ACSL[j].ArmData[1])
                                    if (dh.ACSL[j].Record[k, 13] >= dh.ACSL[j].ArmData[13])
                                        totals[j, periodindex] = totals[j, periodindex] + 1;
                            }
                        }
                        // Results go into text boxes named txt8HoursArm, txt12HoursArm and
                        // txt24HoursArm, inside the grid grdHoursArm plus the arm number. Each
                        // later boundary rewrites the earlier boxes from values already in totals.
                        // Period 4 has no box here.
                        for (int j = 1; j <= MTL[dh.MT.TypeNumber].NumberArm; j++)
                        {
                            var childs = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + j.ToString());
                            if (childs != null)
                            {
                                var control = TreeHelper.FindChild<TextBox>(childs, "txt8HoursArm" + j.ToString());
                                if (control != null)
                                    control.Text = totals[j, 1].ToString();
                            }
                            if (periodindex >= 2)
                            {
                                if (childs != null)
                                {
                                    var control = TreeHelper.FindChild<TextBox>(childs, "txt12HoursArm" + j.ToString());
                                    if (control != null)
                                        control.Text = totals[j, 2].ToString();
                                }
                            }
                            if (periodindex >= 3)
                            {
                                if (childs != null)
                                {
                                    var control = TreeHelper.FindChild<TextBox>(childs, "txt24HoursArm" + j.ToString());
                                    if (control != null)
                                        control.Text = totals[j, 3].ToString();
                                }
                            }
                        }
                        // periodindex stops at 4. After the last boundary, tperiodend stays at
                        // periodset[4], so every later step recounts column 4 and rewrites the
                        // boxes.
                        if (periodindex < 4) periodindex++;
                        tperiodend = Module.periodset[periodindex];
                    }
                }
                // Once the clock runs out, the period still open is counted with the records at
                // the end of the run. Columns for periods never reached stay 0.
                for (int i = 1; i <= MTL[dh.MT.TypeNumber].NumberArm; i++)
                {
                    totals[i, periodindex] = 0;
                    for (int j = 1; j <= dh.ACSL[i].Cycle; j++)
                    {
                        if (dh.ACSL[i].Record[j, 1] >= dh.ACSL[i].ArmData[1])
                            if (dh.ACSL[i].Record[j, 13] >= dh.ACSL[i].ArmData[13])
                                totals[i, periodindex] = totals[i, periodindex] + 1;
                    }
                }
                // The time spent so far in each arm's current action goes into its open Cycle row.
                // This happens after the count above, so the partial value does not affect the
                // totals.
                int ii = 1;
                while (ii <= MTL[dh.MT.TypeNumber].NumberArm)
                {
                    dh.ACSL[ii].Record[dh.ACSL[ii].Cycle, Module.action[ii]] = (int)Module.tcurrent[ii];
                    ii++;
                }
                // Columns 1 to 4 of totals are copied, in that order, to Period8hrs, Period12hrs,
                // Period24hrs and Period5days.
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
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Independent", "");
                // A bare throw rethrows the caught exception with its original stack trace.
                throw;
            }
        }
    }
}
