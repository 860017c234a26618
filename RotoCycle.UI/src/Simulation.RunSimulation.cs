/*
 * Copies machine and per-arm cycle settings between the data holder dh and this window's controls,
 * runs a simulation for the chosen machine type, and fills the per-arm completed-cycle summary.
 * RetriveDataFromObject pushes dh into the controls and can offer to run. RunSimulation checks the
 * inputs, saves edits through SaveDataInObject, clears old results, calls a routine picked by
 * dh.MT.Type, then writes the totals and passes dh through the controls again. The
 * isSimulationRunning flag stops that second pass from prompting again, and Period picks which
 * summary column (8 hours, 12 hours, 24 hours or 5 days) a result belongs to. Controls are found
 * by names built from the arm number, so the XAML names must follow the same pattern.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

using MahApps.Metro.Controls;

using RotoCycle.Model;
using RotoCycle.UI.Controls;
using System.Windows.Input;

using RotoCycle.BL;
using RotoCycle.Helper;

using System.Windows.Media.Animation;

using MethodBase = System.Reflection.MethodBase;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    public partial class Simulation : MetroWindow
    {
        /// <summary>
        /// Returns 4 when none of the other arms has an action value in the set {1, 4, 7, 10, 13,
        /// 16}, and 0 otherwise; Module.action is read at indexes 1 to 4.
        /// </summary>
        private int Turret4Free(int armcurrent)
        {
            // Stays 0 unless the check below passes, so a thrown exception also gives 0.
            int Turret4 = 0;
            try
            {
                // Starts at 1 and gains one for each other arm that passes the test; with
                // armcurrent between 1 and 4, three arms are tested, so the highest possible count
                // is 4.
                int Answer = 1;
                for (int arm = 1; arm <= 4; arm++)
                {
                    // The arm being asked about is left out. If armcurrent is outside 1 to 4, all
                    // four arms are tested and Answer can reach 5, which gives 0.
                    if (arm != armcurrent)
                    {
                        // An arm counts only when its action is none of the six listed values.
                        if (Module.action[arm] != 1 && Module.action[arm] != 4 && Module.action[arm] != 7 && Module.action[arm] != 10 && Module.action[arm] != 13 && Module.action[arm] != 16)
                        {
                            Answer = Answer + 1;
                        }
                    }
                }

                // Example: armcurrent 2 with actions 2, 5 and 8 on arms 1, 3 and 4 gives Answer 4,
                // so the result is 4; if arm 3 held 7 instead, Answer would be 3 and the result 0.
                if (Answer == 4)
                {
                    Turret4 = 4;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers get 0.
                clsException.ErrorLog(ex, GetType().FullName, MethodBase.GetCurrentMethod().Name);
            }

            return Turret4;
        }
        /// <summary>
        /// Fills the window from dh: period, machine type, station counts, door and move times, and
        /// each arm's settings and summary counts. If no run is in progress, it may then ask the
        /// user to run and start RunSimulation.
        /// </summary>
        private void RetriveDataFromObject()
        {
            try
            {
                // The period comes from dh first, so SetPeriod works from the stored value before
                // any other control is filled.
                Period = dh.MT.Period;
                SetPeriod();

                // TypeNumber is the combo box index. Selecting it replaces dh.MT with the
                // machine's template, so the saved times are read from the holder kept here.
                MachineType saved = dh.MT;
                cmbType.SelectedIndex = dh.MT.TypeNumber;

                // These labels read dh.MT as it stands after the type selection above, unlike the
                // three time boxes below, which read the holder kept before it.
                txtNoArms.Content = dh.MT.NumberArm.ToString();
                txtNoOven.Content = dh.MT.NumberOven.ToString();
                txtNoWaitStation.Content = dh.MT.NumberWait.ToString();
                txtNoCoolers.Content = dh.MT.NumberCool.ToString();
                txtNoLoadUnload.Content = dh.MT.NumberDemold.ToString();
                txtNoPreOven.Content = dh.MT.NumberPreOven.ToString();
                txtTotalStation.Content = dh.MT.NumberStations.ToString();

                txtArmMoveTime.Text = saved.ArmMove.ToString();
                txtOvenDoorOpenClose.Text = saved.OvenDoor.ToString();
                txtCoolerDoorOpenClose.Text = saved.CoolDoor.ToString();

                TextBox t;
                Grid f;
                // Only arms up to NumberArm are filled; panels for higher arm numbers keep
                // whatever they showed before.
                for (int i = 1; i <= dh.MT.NumberArm; i++)
                {
                    // Each arm's panel is a Grid named "Arm" plus the number, and its boxes are
                    // found inside it by name; a missing grid or box is skipped without error.
                    f = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                    if (f != null)
                    {
                        t = TreeHelper.FindChild<TextBox>(f, ("txtArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].PartName;
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtOvenArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Oven.ToString();
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtWaitArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Wait.ToString();
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtCooler1Arm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Cool1.ToString();
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtCooler2Arm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Cool2.ToString();
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtDemoldingArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Demold.ToString();
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtPreOvenDelayArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Delay.ToString();
                        }
                    }

                    // The summary counts live in a separate grid, "grdHoursArm" plus the arm
                    // number, with one box for each of the four periods.
                    f = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + i.ToString());
                    if (f != null)
                    {
                        t = TreeHelper.FindChild<TextBox>(f, ("txt8HoursArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Period8hrs.ToString();
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txt12HoursArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Period12hrs.ToString();
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txt24HoursArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Period24hrs.ToString();
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txt5DaysArm" + i.ToString()));
                        if (t != null)
                        {
                            t.Text = dh.ACSL[i].Period5days.ToString();
                        }
                    }
                }

                // Empty text lists are filled from the template in MTL for the same type index;
                // lists that already hold entries are kept.
                if (dh.MT.OText.Count == 0)
                {
                    dh.MT.OText = MTL[dh.MT.TypeNumber].OText;
                }

                if (dh.MT.IText.Count == 0)
                {
                    dh.MT.IText = MTL[dh.MT.TypeNumber].IText;
                }

                // During a run this whole block is skipped, so RunSimulation can call this method
                // to refresh the screen without prompting or starting itself again.
                if (isSimulationRunning == false)
                {
                    // The user is asked when no run has been requested yet, or when a file has
                    // just opened successfully, even if a run was requested before.
                    if (IsRunSimulation == false || IsFileOpenSuccefully == true)
                    {
                        clsException.ErrorLog(null, GetType().FullName, MethodBase.GetCurrentMethod().Name, "Do you want to run Simulation?");

                        RotoCycle.UI.Controls.MessageBoxWith2buttons mb = new Controls.MessageBoxWith2buttons(Application.Current.TryFindResource("RunSimulation").ToString(), Application.Current.TryFindResource("WantToRunSimulation").ToString());
                        mb.Owner = Application.Current.MainWindow;
                        mb.ShowDialog();
                        // The dialog's answer decides whether the run below takes place.
                        IsRunSimulation = mb.IsSimulation;
                    }
                    if (IsRunSimulation == true)
                    {
                        // The request flag is cleared after the run so the next call asks again.
                        RunSimulation();
                        IsRunSimulation = false;
                    }
                }
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, GetType().FullName, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// For each arm, counts the recorded cycles that reached both target values, stores the
        /// count in the period field that matches Period and in dh.MT.Period1 to Period4, then
        /// shows the results through SetHours.
        /// </summary>
        private void SetPeriods()
        {
            try
            {
                for (int cycle = 1; cycle <= dh.ACSL[1].Cycle; cycle++)
                {
                    if (dh.ACSL[1].Record[cycle, 1] >= dh.ACSL[1].ArmData[1] && dh.ACSL[1].Record[cycle, 13] >= dh.ACSL[1].ArmData[13])
                    {
                        dh.MT.Period1++;
                    }
                }

                int Answer;
                // Answer starts again at zero for each arm, so each count covers only that arm's
                // records.
                for (int arm = 1; arm <= dh.MT.NumberArm; arm++)
                {
                    Answer = 0;
                    for (int cycle = 1; cycle <= dh.ACSL[arm].Cycle; cycle++)
                    {
                        // A cycle counts only when column 1 of its record is at least ArmData[1]
                        // and column 13 is at least ArmData[13]; missing either one leaves it out.
                        if (dh.ACSL[arm].Record[cycle, 1] >= dh.ACSL[arm].ArmData[1] && dh.ACSL[arm].Record[cycle, 13] >= dh.ACSL[arm].ArmData[13])
                        {
                            Answer++;
                        }
                    }

                    // Period picks which ACSL field gets the count; any other value stores nothing
                    // here. Example: arm 2 with 3 qualifying cycles and Period 43200 sets
                    // ACSL[2].Period12hrs to 3.
                    switch (Period)
                    {
                        case (28800):
                            dh.ACSL[arm].Period8hrs = Answer;
                            break;
                        case (43200):
                            dh.ACSL[arm].Period12hrs = Answer;
                            break;
                        case (86400):
                            dh.ACSL[arm].Period24hrs = Answer;
                            break;
                        case (432000):
                            dh.ACSL[arm].Period5days = Answer;
                            break;
                    }


                    // Only arms 1 to 4 have a matching dh.MT field; higher arm numbers update ACSL
                    // alone.
                    switch (arm)
                    {
                        case (1):
                            dh.MT.Period1 = Answer;
                            break;
                        case (2):
                            dh.MT.Period2 = Answer;
                            break;
                        case (3):
                            dh.MT.Period3 = Answer;
                            break;
                        case (4):
                            dh.MT.Period4 = Answer;
                            break;
                    }
                }

                // Runs after every arm is counted so the display shows the final Period1 to
                // Period4 values.
                SetHours();
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, GetType().FullName, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the window back into dh: counts, door and move times, period, text lists and every
        /// arm's settings and summary counts.
        /// </summary>
        private void SaveDataInObject()
        {
            try
            {
                // Does nothing until the window has finished loading, so events raised while
                // controls are still being built cannot write partial values into dh.
                if (isLoaded == true)
                {
                    if (txtNoArms != null)
                    {
                        // An empty label is read as 0. Text that is not a number makes
                        // Convert.ToInt32 throw; the catch logs it, and every field after that one
                        // keeps its old value.
                        dh.MT.NumberArm = Convert.ToInt32(string.IsNullOrEmpty(txtNoArms.Content.ToString()) ? "0" : txtNoArms.Content.ToString());
                    }
                    if (txtNoOven != null)
                    {
                        dh.MT.NumberOven = Convert.ToInt32(string.IsNullOrEmpty(txtNoOven.Content.ToString()) ? "0" : txtNoOven.Content.ToString());
                    }
                    if (txtNoWaitStation != null)
                    {
                        dh.MT.NumberWait = Convert.ToInt32(string.IsNullOrEmpty(txtNoWaitStation.Content.ToString()) ? "0" : txtNoWaitStation.Content.ToString());
                    }
                    if (txtNoCoolers != null)
                    {
                        dh.MT.NumberCool = Convert.ToInt32(string.IsNullOrEmpty(txtNoCoolers.Content.ToString()) ? "0" : txtNoCoolers.Content.ToString());
                    }
                    if (txtNoLoadUnload != null)
                    {
                        dh.MT.NumberDemold = Convert.ToInt32(string.IsNullOrEmpty(txtNoLoadUnload.Content.ToString()) ? "0" : txtNoLoadUnload.Content.ToString());
                    }
                    if (txtNoPreOven != null)
                    {
                        dh.MT.NumberPreOven = Convert.ToInt32(string.IsNullOrEmpty(txtNoPreOven.Content.ToString()) ? "0" : txtNoPreOven.Content.ToString());
                    }
                    if (txtTotalStation != null)
                    {
                        dh.MT.NumberStations = Convert.ToInt32(string.IsNullOrEmpty(txtTotalStation.Content.ToString()) ? "0" : txtTotalStation.Content.ToString());
                    }

                    if (txtArmMoveTime != null)
                    {
                        // The time boxes follow the same rule: empty means 0, and any other text
                        // must be an integer.
                        dh.MT.ArmMove = Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text);
                    }
                    if (txtOvenDoorOpenClose != null)
                    {
                        dh.MT.OvenDoor = Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text);
                    }
                    if (txtCoolerDoorOpenClose != null)
                    {
                        dh.MT.CoolDoor = Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text);
                    }

                    // Copies the window's current Period into dh so a later RetriveDataFromObject
                    // restores the same period.
                    dh.MT.Period = Period;

                    // Unlike RetriveDataFromObject, this always replaces both text lists with the
                    // template's lists for the selected type index, whether they are empty or not.
                    dh.MT.IText = MTL[dh.MT.TypeNumber].IText;
                    dh.MT.OText = MTL[dh.MT.TypeNumber].OText;

                    TextBox t;
                    Grid f;
                    for (int i = 1; i <= dh.MT.NumberArm; i++)
                    {
                        // Creates the arm entry when missing so arms added by a larger NumberArm
                        // can be filled.
                        if (dh.ACSL[i] == null)
                            dh.ACSL[i] = new ArmCycleSettings();

                        f = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + i.ToString());
                        if (f != null)
                        {
                            t = TreeHelper.FindChild<TextBox>(f, ("txtArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].PartName = t.Text;
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txtOvenArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Oven = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txtWaitArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Wait = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txtCooler1Arm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Cool1 = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txtCooler2Arm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Cool2 = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txtDemoldingArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Demold = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txtPreOvenDelayArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Delay = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }
                        }
                        // The summary counts are saved as well, so values shown in those boxes,
                        // including totals written by a run, end up in dh.
                        f = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + i.ToString());
                        if (f != null)
                        {
                            t = TreeHelper.FindChild<TextBox>(f, ("txt8HoursArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Period8hrs = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txt12HoursArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Period12hrs = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txt24HoursArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Period24hrs = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }

                            t = TreeHelper.FindChild<TextBox>(f, ("txt5DaysArm" + i.ToString()));
                            if (t != null)
                            {
                                dh.ACSL[i].Period5days = Convert.ToInt32(string.IsNullOrEmpty(t.Text) ? "0" : t.Text);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, GetType().FullName, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Writes dh.MT.Period1 to Period4 into the summary column that matches Period; any other
        /// Period value changes nothing.
        /// </summary>
        private void SetHours()
        {
            try
            {
                // All four arm boxes in the column are written, whatever NumberArm is.
                switch (Period)
                {
                    case (28800):

                        txt8HoursArm1.Text = dh.MT.Period1.ToString();
                        txt8HoursArm2.Text = dh.MT.Period2.ToString();
                        txt8HoursArm3.Text = dh.MT.Period3.ToString();
                        txt8HoursArm4.Text = dh.MT.Period4.ToString();

                        break;
                    case (43200):
                        txt12HoursArm1.Text = dh.MT.Period1.ToString();
                        txt12HoursArm2.Text = dh.MT.Period2.ToString();
                        txt12HoursArm3.Text = dh.MT.Period3.ToString();
                        txt12HoursArm4.Text = dh.MT.Period4.ToString();
                        break;
                    case (86400):
                        txt24HoursArm1.Text = dh.MT.Period1.ToString();
                        txt24HoursArm2.Text = dh.MT.Period2.ToString();
                        txt24HoursArm3.Text = dh.MT.Period3.ToString();
                        txt24HoursArm4.Text = dh.MT.Period4.ToString();
                        break;
                    case (432000):
                        txt5DaysArm1.Text = dh.MT.Period1.ToString();
                        txt5DaysArm2.Text = dh.MT.Period2.ToString();
                        txt5DaysArm3.Text = dh.MT.Period3.ToString();
                        txt5DaysArm4.Text = dh.MT.Period4.ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, GetType().FullName, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Checks the inputs, prepares dh and the controls, runs the simulation routine for
        /// dh.MT.Type, then shows the per-arm totals for every period up to the selected one and
        /// turns on the save and details buttons.
        /// </summary>
        private void RunSimulation()
        {
            try
            {
                // Cleared so later RetriveDataFromObject calls ask about a run only when no run is
                // pending, not just because a file was opened earlier.
                IsFileOpenSuccefully = false;

                // The step counter restarts at 1 so each run starts from the beginning.
                tstep = 1;

                TextBox t;
                Grid f;

                // TypeNumber is the combo index, so -1 means no type is selected; the user is told
                // and nothing runs.
                if ((dh.MT.TypeNumber + 1) == 0)
                {
                    Controls.CommonMessagebox cmb = new Controls.CommonMessagebox(Application.Current.TryFindResource("SelectMachineType").ToString(), Application.Current.TryFindResource("NoMachineType").ToString());
                    cmb.Owner = Application.Current.MainWindow;
                    cmb.ShowDialog();
                    return;
                }

                // Reads the box, not dh, so an unsaved edit is still checked; a value under 5
                // stops the run.
                if (Convert.ToInt32(string.IsNullOrEmpty(txtArmMoveTime.Text) ? "0" : txtArmMoveTime.Text) < 5)
                {
                    clsException.ErrorLog(null, GetType().FullName, MethodBase.GetCurrentMethod().Name, "Please set arm movement time to 5 seconds or greater.");

                    Controls.CommonMessagebox cmb = new Controls.CommonMessagebox(Application.Current.TryFindResource("ArmMovement").ToString(), Application.Current.TryFindResource("MoveTime").ToString());
                    cmb.Owner = Application.Current.MainWindow;
                    cmb.ShowDialog();
                    // The box is set to the smallest allowed value, and the user must start the
                    // run again.
                    txtArmMoveTime.Text = "5";
                    return;
                }

                // Type indexes 4 and 5 must have a cooler door time of 0; any larger value is
                // reset to 0 and the run stops.
                if ((dh.MT.TypeNumber + 1) == 5 || (dh.MT.TypeNumber + 1) == 6)
                {
                    if (Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text) > 0)
                    {
                        clsException.ErrorLog(null, GetType().FullName, MethodBase.GetCurrentMethod().Name, "There are no cooler doors on the shuttle machine you have selected.");

                        Controls.CommonMessagebox cmb = new Controls.CommonMessagebox(Application.Current.TryFindResource("NoDoorsOnShuttle").ToString(), Application.Current.TryFindResource("NoCoolerDoor").ToString());
                        cmb.Owner = Application.Current.MainWindow;
                        cmb.ShowDialog();
                        txtCoolerDoorOpenClose.Text = "0";
                        return;
                    }
                }

                // Set only after the early returns, so those paths never leave the wait cursor
                // showing or the running flag set, which would stop RetriveDataFromObject from
                // prompting or running later.
                isSimulationRunning = true;
                // The wait cursor stays until the end of the method or the catch clears it.
                Mouse.OverrideCursor = Cursors.Wait;

                // Unsaved edits are copied into dh first, because the simulation routines work
                // from dh and not from the boxes.
                if (isModified)
                    SaveDataInObject();

                // All four arm panels are handled, not only NumberArm of them, so stale results
                // are also cleared from panels of arms the machine lacks.
                for (int i = 0; i < 4; i++)
                {
                    f = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());
                    if (f != null)
                    {
                        t = TreeHelper.FindChild<TextBox>(f, ("txtOvenArm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            // Empty time boxes are set to "0", so the save after the run reads 0
                            // rather than leaving them blank.
                            t.Text = string.IsNullOrEmpty(t.Text) ? "0" : t.Text;
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtWaitArm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            t.Text = string.IsNullOrEmpty(t.Text) ? "0" : t.Text;
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtCooler1Arm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            t.Text = string.IsNullOrEmpty(t.Text) ? "0" : t.Text;
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtCooler2Arm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            t.Text = string.IsNullOrEmpty(t.Text) ? "0" : t.Text;
                        }
                        t = TreeHelper.FindChild<TextBox>(f, ("txtDemoldingArm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            t.Text = string.IsNullOrEmpty(t.Text) ? "0" : t.Text;
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txtPreOvenDelayArm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            t.Text = string.IsNullOrEmpty(t.Text) ? "0" : t.Text;
                        }
                    }

                    f = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1).ToString());

                    if (f != null)
                    {
                        t = TreeHelper.FindChild<TextBox>(f, ("txt8HoursArm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            // Old results are cleared so a period column that this run does not
                            // fill shows blank rather than a stale count.
                            t.Text = "";
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txt12HoursArm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            t.Text = "";
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txt24HoursArm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            t.Text = "";
                        }

                        t = TreeHelper.FindChild<TextBox>(f, ("txt5DaysArm" + (i + 1).ToString()));
                        if (t != null)
                        {
                            t.Text = "";
                        }
                    }
                }

                txtPercentStation.Text = "";

                // The exact type string chooses the routine; the four independent layouts share
                // one routine.
                switch (dh.MT.Type)
                {
                    case "Indep. - 3 Arm / 4 Station":
                        Independent();
                        break;
                    case "Indep. - 3 Arm / 5 Station":
                        Independent();
                        break;
                    case "Indep. - 4 Arm / 5 Station":
                        Independent();
                        break;
                    case "Indep. - 4 Arm / 6 Station":
                        Independent();
                        break;
                    case "Shuttle - 1 Arm":
                        Shuttle1();
                        break;
                    case "Shuttle - 2 Arm":
                        Shuttle2();
                        break;
                    case "Turret - 3 Arm":
                        Turret3();
                        break;
                    case "Turret - 4 Arm - 2 Cool":
                        Turret4a();
                        break;
                    case "Turret - 4 Arm - 2 Oven":
                        Turret4b();
                        break;
                    case "Turret - 4 Arm - 2 Load/Unload":
                        Turret4c();
                        break;
                    case "Turret - 4 Arm - Cool/Wait":
                        Turret4d();
                        break;
                    // This type runs no routine, but still goes on to the chart, summary and
                    // totals below.
                    case "Shuttle - 3 Arm":
                        break;
                    // Any other type string returns here, before the chart and summary are
                    // updated.
                    default:
                        return;
                }

                UpdateChartSource();

                // dh is passed by ref, so the summary calculation can change or replace the holder
                // this window uses.
                SimulationBL.CalculateSimulationSummary(ref dh);

                // totals is indexed [arm, column], with columns 1 to 4 matching the 8-hour,
                // 12-hour, 24-hour and 5-day boxes.
                for (int arm = 1; arm <= dh.MT.NumberArm; arm++)
                {
                    f = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + arm.ToString());
                    if (f != null)
                    {
                        t = TreeHelper.FindChild<TextBox>(f, ("txt8HoursArm" + arm.ToString()));
                        if (t != null)
                        {
                            t.Text = totals[arm, 1].ToString();
                        }

                        // Longer periods fill more columns. Example: Period 86400 fills columns 1,
                        // 2 and 3; 28800 fills only column 1, and the other boxes stay blank after
                        // the clearing above.
                        if (dh.MT.Period == 43200 || dh.MT.Period == 86400 || dh.MT.Period == 432000)
                        {
                            t = TreeHelper.FindChild<TextBox>(f, ("txt12HoursArm" + arm.ToString()));
                            if (t != null)
                            {
                                t.Text = totals[arm, 2].ToString();
                            }
                        }

                        if (dh.MT.Period == 86400 || dh.MT.Period == 432000)
                        {
                            t = TreeHelper.FindChild<TextBox>(f, ("txt24HoursArm" + arm.ToString()));
                            if (t != null)
                            {
                                t.Text = totals[arm, 3].ToString();
                            }
                        }

                        if (dh.MT.Period == 432000)
                        {
                            t = TreeHelper.FindChild<TextBox>(f, ("txt5DaysArm" + arm.ToString()));
                            if (t != null)
                            {
                                t.Text = totals[arm, 4].ToString();
                            }
                        }
                    }
                }

                // isSimulationRunning is still true here, so this call refreshes the controls
                // without prompting or running again; it also rewrites the summary boxes from dh's
                // stored counts.
                RetriveDataFromObject();
                // The refreshed controls are then read back so that dh matches what the window now
                // shows.
                SaveDataInObject();

                // Any selected type enables saving and viewing details; the check above already
                // stopped a run with no type selected.
                if (dh.MT.TypeNumber + 1 > 0)
                {
                    btnSaveSimulation.IsEnabled = true;
                    btnShowDetails.IsEnabled = true;
                }
                isSimulationRunning = false;
                Calc_TotalNumOfPart();
                // Cleared last, after the summary and part totals have been worked out.
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                // A failed run, such as one on a time box holding text that is not a number,
                // shows no results; the user is told why.
                Mouse.OverrideCursor = null;
                isSimulationRunning = false;
                clsException.ErrorLog(ex, GetType().FullName, MethodBase.GetCurrentMethod().Name);
                // The exception's own message is shown under the run-simulation title, so the user
                // sees why the run failed.
                Controls.CommonMessagebox cmb = new Controls.CommonMessagebox(Application.Current.TryFindResource("RunSimulation").ToString(), ex.Message);
                cmb.Owner = Application.Current.MainWindow;
                cmb.ShowDialog();
            }
        }

    }
}
