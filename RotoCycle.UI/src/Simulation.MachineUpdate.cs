/*
 * Resets and reconfigures the simulation window for the current machine held in dh.MT.
 * MachineUpdate is the entry point: it clears and re-shows every arm control, creates a new CTC,
 * loads the layout image for the type text, and copies the station counts and times into the form.
 * ChangeCycleSettingAppearance then hides arms and fields that the machine lacks, applies per-type
 * exceptions, and sets captions from dh.MT.IText. The order matters because the hide rules only
 * work on a screen that has just been made fully visible. DataObjectUpdate separately rebuilds
 * dh.ACSL as one leading entry plus four zeroed arm entries, and GetMachineTypeByNumber produces
 * the same type strings that SetMachineLayout switches on.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using MahApps.Metro.Controls;
using RotoCycle.Model;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    public partial class Simulation : MetroWindow
    {
        #region Determine Type

        /// <summary>
        /// Get Machine Type element name by passed number
        /// </summary>
        /// <param name="TypeNumber"></param>
        /// <returns></returns>
        private string GetMachineTypeByNumber(int TypeNumber)
        {
            // Any number outside 0 to 11, including negatives, falls through to the default and
            // returns this empty string.
            string Type = "";

            // The returned text is identical to the case labels in SetMachineLayout, so a string
            // must stay character-for-character equal in both places to get a layout image. For
            // example, 9 gives "Turret - 4 Arm - 2 Load/Unload", which selects
            // M-Turret4-2Load.jpg.
            switch (TypeNumber)
            {
                case 0:
                    Type = "Indep. - 3 Arm / 4 Station";
                    break;
                case 1:
                    Type = "Indep. - 3 Arm / 5 Station";
                    break;
                case 2:
                    Type = "Indep. - 4 Arm / 5 Station";
                    break;
                case 3:
                    Type = "Indep. - 4 Arm / 6 Station";
                    break;
                case 4:
                    Type = "Shuttle - 1 Arm";
                    break;
                case 5:
                    Type = "Shuttle - 2 Arm";
                    break;
                case 6:
                    Type = "Turret - 3 Arm";
                    break;
                case 7:
                    Type = "Turret - 4 Arm - 2 Cool";
                    break;
                case 8:
                    Type = "Turret - 4 Arm - 2 Oven";
                    break;
                case 9:
                    Type = "Turret - 4 Arm - 2 Load/Unload";
                    break;
                case 10:
                    Type = "Turret - 4 Arm - Cool/Wait";
                    break;
                case 11:
                    Type = "Shuttle - 3 Arm";
                    break;
                default:
                    Type = "";
                    break;
            }
            return Type;
        }

        #endregion
        #region Helper Functions

        /// <summary>
        /// This function set Language combo box item
        /// </summary>
        private void LoadLangaugeCombo()
        {
            try
            {
                // The combo items must be in the order en, it, de, fr, es, because each stored
                // code is turned into a fixed index. Any other code, such as "pt", selects index
                // 0.
                switch (Properties.Settings.Default.Langauge)
                {
                    case "en":
                        cmbLang.SelectedIndex = 0;
                        break;
                    case "it":
                        cmbLang.SelectedIndex = 1;
                        break;
                    case "de":
                        cmbLang.SelectedIndex = 2;
                        break;
                    case "fr":
                        cmbLang.SelectedIndex = 3;
                        break;
                    case "es":
                        cmbLang.SelectedIndex = 4;
                        break;
                    default:
                        cmbLang.SelectedIndex = 0;
                        break;
                }
            }
            catch (Exception exc)
            {

                Helper.clsException.ErrorLog(exc, "RotoCycle.UI.Simulation", "LoadTypeCombo", "");
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the whole screen for dh.MT and is the single place where all the helpers in
        /// this file run in the needed order.
        /// </summary>
        private void MachineUpdate()
        {
            try
            {
                EnableShowDetails();
                // This must come before ChangeCycleSettingAppearance. It makes all four arms and
                // their fields visible, so the later hide rules start from a complete screen
                // rather than from the previous machine's hidden set.
                ClearAllControls();
                // A new collection is created before ChangeCycleSettingAppearance, so its renames
                // for cases 9 and 10 act on this new instance and not on one already renamed for
                // an earlier machine type.
                CTC = new CycleTypeCollection();
                UpdateChartSource();
                SetMachineLayout();
                // The station counts go into label Content and are disabled below, so the user
                // sees them but only the machine type decides them.
                txtNoWaitStation.Content = dh.MT.NumberWait.ToString();
                txtNoOven.Content = dh.MT.NumberOven.ToString();
                txtNoCoolers.Content = dh.MT.NumberCool.ToString();
                txtNoLoadUnload.Content = dh.MT.NumberDemold.ToString();
                txtNoPreOven.Content = dh.MT.NumberPreOven.ToString();
                txtNoArms.Content = dh.MT.NumberArm.ToString();
                txtTotalStation.Content = dh.MT.NumberStations.ToString();
                // Door and arm move times go into editable TextBox.Text, unlike the counts, so the
                // user can change them after the machine defaults are loaded.
                txtOvenDoorOpenClose.Text = dh.MT.OvenDoor.ToString();
                txtCoolerDoorOpenClose.Text = dh.MT.CoolDoor.ToString();
                txtArmMoveTime.Text = dh.MT.ArmMove.ToString();
                txtNoWaitStation.IsEnabled = false;
                txtNoOven.IsEnabled = false;
                txtNoCoolers.IsEnabled = false;
                txtNoLoadUnload.IsEnabled = false;
                txtNoPreOven.IsEnabled = false;
                txtNoArms.IsEnabled = false;
                txtTotalStation.IsEnabled = false;
                txtArmMoveTime.Text = dh.MT.ArmMove.ToString();
                ChangeCycleSettingAppearance();
                // SetPeriod reads the Period field, not dh.MT, so the field has to be copied
                // first.
                Period = dh.MT.Period;
                SetPeriod();
                ChangeCyclesSummaryAppearance();
                txtArm1.Focus();
            }
            catch (Exception exc)
            {
                // An exception at any step skips every later step, which can leave the screen half
                // updated, for example cleared but with no captions set.
                Helper.clsException.ErrorLog(exc, "RotoCycle.UI.Simulation", "MachineUpdate", "");
            }
        }

        /// <summary>
        /// This function Update DataHolder class static object
        /// </summary>
        private void DataObjectUpdate()
        {
            // Arm n ends up at dh.ACSL[n] for n from 1 to 4. The list always gets five entries
            // whatever dh.MT.NumberArm is.
            try
            {
                if (dh.ACSL.Count > 0)
                    dh.ACSL.Clear();

                // This default entry fills index 0 so that arm numbers can be used directly as
                // list indexes.
                dh.ACSL.Add(new ArmCycleSettings());

                for (int i = 0; i < 4; i++)
                {
                    ArmCycleSettings ACS = new ArmCycleSettings();

                    // Every field of the four arm entries is set explicitly to empty or zero, so
                    // each arm starts from the same blank state.
                    ACS.PartName = "";
                    ACS.Oven = 0;
                    ACS.Wait = 0;
                    ACS.Cool1 = 0;
                    ACS.Cool2 = 0;
                    ACS.Demold = 0;
                    ACS.Delay = 0;

                    ACS.Period = 0;
                    ACS.Period8hrs = 0;
                    ACS.Period12hrs = 0;
                    ACS.Period24hrs = 0;
                    ACS.Period5days = 0;

                    // Both Index start from 1
                    for (int j = 1; j <= 18; j++)
                    {
                        ACS.ArmData[j] = 0;

                        for (int k = 1; k <= 10000; k++)
                        {
                            ACS.Record[k, j] = 0;
                        }

                    }

                    // Each arm is added only after all its arrays are zeroed. If a failure happens
                    // mid-arm, that arm is left out of the list.
                    dh.ACSL.Add(ACS);
                }
            }
            catch (Exception exc)
            {
                Helper.clsException.ErrorLog(exc, "RotoCycle.UI.Simulation", "DataObjectUpdate", "");
            }
        }

        /// <summary>
        /// This Function Clear All Controls and make them Visible.
        /// </summary>
        private void ClearAllControls()
        {
            // These part counts are reset before the try block, so they are zeroed even if the
            // control search below throws. No Save call is made here.
            Properties.Settings.Default.TotalNumberOfparts = "0";
            Properties.Settings.Default.Arm1Parts = "0";
            Properties.Settings.Default.Arm2Parts = "0";
            Properties.Settings.Default.Arm3Parts = "0";
            Properties.Settings.Default.Arm4Parts = "0";

            try
            {
                Grid g;
                TextBox t1;

                // All four arm slots are made visible whatever the machine is. Hiding the ones
                // that don't apply is left to ChangeCycleSettingAppearance.
                for (int i = 0; i < 4; i++)
                {
                    // Controls are found by name pattern, "Arm" plus 1 to 4 and field name plus
                    // the same number, through TreeHelper.FindChild. A child that isn't found is
                    // skipped silently.
                    g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());

                    if (g != null)
                    {
                        g.Visibility = Visibility.Visible;
                        t1 = TreeHelper.FindChild<TextBox>(g, "txtArm" + (i + 1).ToString());
                        if (t1 != null) { t1.Visibility = Visibility.Visible; }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txtOvenArm" + (i + 1).ToString());
                        if (t1 != null) { t1.Visibility = Visibility.Visible; }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txtWaitArm" + (i + 1).ToString());
                        if (t1 != null) { t1.Visibility = Visibility.Visible; }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txtCooler1Arm" + (i + 1).ToString());
                        if (t1 != null) { t1.Visibility = Visibility.Visible; }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txtCooler2Arm" + (i + 1).ToString());
                        if (t1 != null) { t1.Visibility = Visibility.Visible; }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txtDemoldingArm" + (i + 1).ToString());
                        if (t1 != null) { t1.Visibility = Visibility.Visible; }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txtPreOvenDelayArm" + (i + 1).ToString());
                        if (t1 != null) { t1.Visibility = Visibility.Visible; }

                    }

                    // The summary grids are made visible and their text is blanked, while the
                    // input fields above keep their text.
                    g = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1).ToString());

                    if (g != null)
                    {
                        g.Visibility = Visibility.Visible;

                        t1 = TreeHelper.FindChild<TextBox>(g, "txt8HoursArm" + (i + 1).ToString());
                        if (t1 != null)
                        {
                            t1.Visibility = Visibility.Visible;
                            t1.Text = "";
                        }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txt12HoursArm" + (i + 1).ToString());
                        if (t1 != null)
                        {
                            t1.Visibility = Visibility.Visible;
                            t1.Text = "";
                        }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txt24HoursArm" + (i + 1).ToString());
                        if (t1 != null)
                        {
                            t1.Visibility = Visibility.Visible;
                            t1.Text = "";
                        }

                        t1 = TreeHelper.FindChild<TextBox>(g, "txt5DaysArm" + (i + 1).ToString());
                        if (t1 != null)
                        {
                            t1.Visibility = Visibility.Visible;
                            t1.Text = "";
                        }
                    }
                }
                // Clearing here, with the same per-arm pattern, duplicates what ClearCalculations
                // clears in the summary grid, but ClearAllControls also changes visibility and
                // resets settings.
                txtPercentStation.Text = "";
            }
            catch (Exception exc)
            {
                Helper.clsException.ErrorLog(exc, "RotoCycle.UI.Simulation", "ClearAllControls", "");
            }
        }

        /// <summary>
        ///  This function set machine layout image according to machine type
        /// </summary>
        private void SetMachineLayout()
        {
            // There is no default case, so a type string that matches no label keeps whatever
            // image was shown before. This method has no try block, so an image load failure
            // propagates to the caller's catch, which in MachineUpdate skips the rest of that
            // update.
            switch (dh.MT.Type)
            {
                case "Indep. - 3 Arm / 4 Station":
                    // Pack URIs point to resources built into the application. The file names mix
                    // .bmp and .jpg, and each must match its resource exactly.
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Independ3-4.bmp", UriKind.RelativeOrAbsolute));
                    break;
                case "Indep. - 3 Arm / 5 Station":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Independ3-5.jpg", UriKind.RelativeOrAbsolute));
                    break;
                case "Indep. - 4 Arm / 5 Station":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Independ4-5.jpg", UriKind.RelativeOrAbsolute));
                    break;
                case "Indep. - 4 Arm / 6 Station":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Independ4-6.bmp", UriKind.RelativeOrAbsolute));
                    break;
                case "Shuttle - 1 Arm":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Shuttle1.jpg", UriKind.RelativeOrAbsolute));
                    break;
                case "Shuttle - 2 Arm":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Shuttle2.jpg", UriKind.RelativeOrAbsolute));
                    break;
                case "Turret - 3 Arm":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Turret3.jpg", UriKind.RelativeOrAbsolute));
                    break;
                case "Turret - 4 Arm - 2 Cool":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Turret4-2Cool.jpg", UriKind.RelativeOrAbsolute));
                    break;
                case "Turret - 4 Arm - 2 Oven":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Turret4-2Oven.jpg", UriKind.RelativeOrAbsolute));
                    break;
                case "Turret - 4 Arm - 2 Load/Unload":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Turret4-2Load.jpg", UriKind.RelativeOrAbsolute));
                    break;
                case "Turret - 4 Arm - Cool/Wait":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Turret4-CoolWait.bmp", UriKind.RelativeOrAbsolute));
                    break;
                case "Shuttle - 3 Arm":
                    imgMachineLayout.Source = new BitmapImage(new Uri("pack://application:,,,/Images/M-Shuttle3.bmp", UriKind.RelativeOrAbsolute));
                    break;
            }

        }

        /// <summary>
        /// This function Clear All Calculaions
        /// </summary>
        private void ClearCalculations()
        {
            // Only text is blanked, in the four summary grids and the station percentage.
            // Visibility, settings and the arm input fields are left as they are.
            try
            {
                Grid g;
                TextBox t1;

                for (int i = 0; i < 4; i++)
                {
                    g = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1).ToString());

                    if (g != null)
                    {
                        t1 = TreeHelper.FindChild<TextBox>(g, "txt8HoursArm" + (i + 1).ToString());
                        if (t1 != null) t1.Text = "";
                        t1 = TreeHelper.FindChild<TextBox>(g, "txt12HoursArm" + (i + 1).ToString());
                        if (t1 != null) t1.Text = "";
                        t1 = TreeHelper.FindChild<TextBox>(g, "txt24HoursArm" + (i + 1).ToString());
                        if (t1 != null) t1.Text = "";
                        t1 = TreeHelper.FindChild<TextBox>(g, "txt5DaysArm" + (i + 1).ToString());
                        if (t1 != null) t1.Text = "";
                    }
                }

                txtPercentStation.Text = "";
            }
            catch (Exception exc)
            {
                Helper.clsException.ErrorLog(exc, "RotoCycle.UI.Simulation", "ClearCalculations", "");
            }
        }

        /// <summary>
        /// This function Check Period Radiobutton by it's Period
        /// </summary>
        private void SetPeriod()
        {
            try
            {
                // Period is in seconds: 28800 = 8 × 3600, 43200 = 12 × 3600, 86400 = 24 × 3600,
                // and 432000 = 5 × 86400. Any other value leaves the radio buttons as they were.
                switch (Period)
                {
                    case 28800:
                        rbtn8Hr.IsChecked = true;
                        break;
                    case 43200:
                        rbtn12Hr.IsChecked = true;
                        break;
                    case 86400:
                        rbtn24Hr.IsChecked = true;
                        break;
                    case 432000:
                        rbtn5Day.IsChecked = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                Helper.clsException.ErrorLog(exc, "RotoCycle.UI.Simulation", "SetPeriod", "");
            }
        }

        /// <summary>
        /// This Function Change Arm Cycles Settings Textbox And IText Caption According To Machine Type
        /// </summary>
        private void ChangeCycleSettingAppearance()
        {
            try
            {
                TextBox t;
                Grid g;
                TextBlock lbl;


                // Only the first NumberArm arm grids and summary grids are shown. With NumberArm
                // 2, Arm1 and Arm2 are shown.
                for (int i = 0; i < dh.MT.NumberArm; i++)
                {
                    g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());
                    if (g != null) { g.Visibility = Visibility.Visible; }

                    g = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1).ToString());
                    if (g != null) { g.Visibility = Visibility.Visible; }
                }

                // The upper bound is inclusive, so with NumberArm 3 the passes i=3 and i=4 hide
                // Arm4 and then look for Arm5. A name that isn't found returns null and is
                // skipped.
                for (int i = dh.MT.NumberArm; i <= 4; i++)
                {
                    g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());
                    if (g != null) { g.Visibility = Visibility.Hidden; }

                    g = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1).ToString());
                    if (g != null) { g.Visibility = Visibility.Hidden; }
                }

                // Fields are enabled only for arms that are present. Absent arms are not disabled
                // here; they are only hidden by the loop above.
                for (int i = 0; i < dh.MT.NumberArm; i++)
                {
                    t = TreeHelper.FindChild<TextBox>(grdArmCycleSettings, "txtArm" + (i + 1).ToString());
                    if (t != null) t.IsEnabled = true;

                    t = TreeHelper.FindChild<TextBox>(grdArmCycleSettings, "txtOvenArm" + (i + 1).ToString());
                    if (t != null) t.IsEnabled = true;

                    t = TreeHelper.FindChild<TextBox>(grdArmCycleSettings, "txtWaitArm" + (i + 1).ToString());
                    if (t != null) t.IsEnabled = true;

                    t = TreeHelper.FindChild<TextBox>(grdArmCycleSettings, "txtCooler1Arm" + (i + 1).ToString());
                    if (t != null) t.IsEnabled = true;

                    t = TreeHelper.FindChild<TextBox>(grdArmCycleSettings, "txtCooler2Arm" + (i + 1).ToString());
                    if (t != null) t.IsEnabled = true;

                    t = TreeHelper.FindChild<TextBox>(grdArmCycleSettings, "txtDemoldingArm" + (i + 1).ToString());
                    if (t != null) t.IsEnabled = true;

                    t = TreeHelper.FindChild<TextBox>(grdArmCycleSettings, "txtPreOvenDelayArm" + (i + 1).ToString());
                    if (t != null) t.IsEnabled = true;
                }

                // The general rules run across all four arms, including hidden ones, and they
                // blank the text they hide.
                if (dh.MT.NumberWait == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());

                        if (g != null)
                        {
                            t = TreeHelper.FindChild<TextBox>(g, "txtWaitArm" + (i + 1).ToString());
                            if (t != null)
                            {
                                t.Visibility = Visibility.Hidden;
                                t.Text = "";
                            }
                        }
                    }
                }

                // Only a count of exactly one cooler hides Cooler2. A count of 0, or 2 and above,
                // leaves it visible.
                if (dh.MT.NumberCool == 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());

                        if (g != null)
                        {
                            t = TreeHelper.FindChild<TextBox>(g, "txtCooler2Arm" + (i + 1).ToString());
                            if (t != null)
                            {
                                t.Visibility = Visibility.Hidden;
                                t.Text = "";
                            }
                        }
                    }
                }

                // With no pre-oven station, the pre-oven delay field is hidden and blanked for
                // every arm.
                if (dh.MT.NumberPreOven == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());

                        if (g != null)
                        {
                            t = TreeHelper.FindChild<TextBox>(g, "txtPreOvenDelayArm" + (i + 1).ToString());
                            if (t != null)
                            {
                                t.Visibility = Visibility.Hidden;
                                t.Text = "";
                            }
                        }
                    }
                }

                // dh.MT.IText must have at least seven entries, since indexes 0 to 6 map to
                // txtCycle1 to txtCycle7. A shorter array throws, which skips the type-specific
                // cases below.
                for (int i = 0; i < 7; i++)
                {
                    lbl = TreeHelper.FindChild<TextBlock>(grdArmCycleSettings, "txtCycle" + (i + 1).ToString());
                    if (lbl != null) lbl.Text = dh.MT.IText[i];
                }

                // Adding 1 makes the cases one-based. Under the numbering in
                // GetMachineTypeByNumber, 5 ("Shuttle - 2 Arm") reaches case 6, 8 ("Turret - 4 Arm
                // - 2 Oven") reaches case 9, and 9 ("Turret - 4 Arm - 2 Load/Unload") reaches case
                // 10.
                switch (dh.MT.TypeNumber + 1)
                {
                    case 6:
                        // Arm2 loses Cooler1 and Arm1 loses Cooler2, so each of these two arms
                        // keeps a single cooler field.
                        g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm2");

                        if (g != null)
                        {
                            t = TreeHelper.FindChild<TextBox>(g, "txtCooler1Arm2");
                            if (t != null)
                            {
                                t.Visibility = Visibility.Hidden;
                                t.Text = "";
                            }
                        }
                        
                        g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm1");

                        if (g != null)
                        {
                            t = TreeHelper.FindChild<TextBox>(g, "txtCooler2Arm1");
                            if (t != null)
                            {
                                t.Visibility = Visibility.Hidden;
                                t.Text = "";
                            }
                        }
                        break;

                    case 9:
                        // This undoes the NumberWait == 0 hide from above for this type, so the
                        // switch must stay after the general rules.
                        for (int i = 0; i < 4; i++)
                        {
                            g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());

                            if (g != null)
                            {
                                t = TreeHelper.FindChild<TextBox>(g, "txtWaitArm" + (i + 1).ToString());
                                if (t != null)
                                {
                                    t.Visibility = Visibility.Visible;
                                    t.Text = "";
                                }
                            }

                        }

                        // change list for Oven and Wait station to O1 and O2
                        for (int i = 0; i < CTC.Count; i++)
                        {
                            // The comparison ignores case, so "OV" or "ov" also match. An entry
                            // renamed to "O1" no longer equals "wa", so the second test can't
                            // rename the same entry twice.
                            if (CTC[i].Name.ToLower().Equals("Ov".ToLower()))
                            {
                                CTC[i].Name = "O1";

                            }

                            if (CTC[i].Name.ToLower().Equals("Wa".ToLower()))
                            {
                                CTC[i].Name = "O2";
                            }

                        }

                        break;
                    case 10:
                        // This re-shows Cooler2 for every arm and overrides the NumberCool == 1
                        // hide above, which again depends on running after the general rules.
                        for (int i = 0; i < 4; i++)
                        {
                            g = TreeHelper.FindChild<Grid>(grdArmCycleSettings, "Arm" + (i + 1).ToString());

                            if (g != null)
                            {
                                t = TreeHelper.FindChild<TextBox>(g, "txtCooler2Arm" + (i + 1).ToString());
                                if (t != null)
                                {
                                    t.Visibility = Visibility.Visible;
                                    t.Text = "";
                                }
                            }
                        }

                        // change list for Demold to D1 and D2
                        for (int i = 0; i < CTC.Count; i++)
                        {
                            // As in case 9, names are compared without case. "De" becomes "D1" and
                            // "Pr" becomes "D2", and a renamed entry can't match the other test.
                            if (CTC[i].Name.ToLower().Equals("De".ToLower()))
                            {
                                CTC[i].Name = "D1";
                            }

                            if (CTC[i].Name.ToLower().Equals("Pr".ToLower()))
                            {
                                CTC[i].Name = "D2";
                            }
                        }

                        break;
                }
            }
            catch (Exception exc)
            {
                Helper.clsException.ErrorLog(exc, "RotoCycle.UI.Simulation", "ChangeCycleSettingAppearance", "");
            }
        }
    }
}
