/*
 * Resets the per-arm period boxes inside grdCompletedCyclesSummary to match the current Period, as
 * one part of the Simulation window class. Each handled Period picks a cumulative set of boxes: 8
 * hours alone, then 8 and 12, then 8, 12 and 24, then all four with 5 days. For arms 1 to
 * dh.MT.NumberArm that set is shown and zeroed, and the longer boxes are hidden. For arms above
 * NumberArm up to 4, the set is hidden and emptied. Controls are found by composed names through
 * TreeHelper.FindChild, and exceptions are logged, not rethrown.
 */
using RotoCycle.BL;
using RotoCycle.Helper;
using RotoCycle.Model;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;


namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    public partial class Simulation : MetroWindow
    {
        //----change page appearence after switching between screens----
        private void ChangeCyclesSummaryAppearance()
        {
            // The whole lookup-and-set pass runs inside one try. An exception part way through
            // leaves the boxes already visited changed and the rest untouched, and the caller is
            // not told.
            try
            {
                // Reused for every lookup. The per-arm Grid, named "grdHoursArm" plus the arm
                // number starting at 1, is searched first, and each box is then searched only
                // inside that grid.
                Grid grdHoursArm;
                TextBox txtHours;
                // Only four values of Period are handled. Any other value matches no case, so no
                // box is touched and the summary keeps its earlier state. The case values equal 8,
                // 12 and 24 hours and 5 days counted in seconds (8 × 3600 = 28800, 5 × 86400 =
                // 432000), which lines up with the box names each case shows.
                switch (Period)
                {
                    // 8-hour period: only the txt8HoursArm box is shown for the arms in use.
                    case 28800:
                        // Arm numbers are 1-based in the control names, hence i + 1; with
                        // NumberArm = 2 this visits grdHoursArm1 and grdHoursArm2. Setting Text to
                        // "0" replaces any figure left from an earlier period.
                        for (int i = 0; i < dh.MT.NumberArm; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1));
                            // A grid or box that FindChild does not return is skipped without
                            // error, so that slot is simply left unchanged.
                            if (grdHoursArm != null)
                            {
                                // The box name repeats the arm number after the period tag, for
                                // example "txt8HoursArm1" inside "grdHoursArm1", so each search
                                // stays within one arm's grid.
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt8HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }
                            }
                        }
                        // Unused arms: here i is already the arm number, running from one above
                        // NumberArm up to the fixed maximum of 4. With NumberArm = 2 it hides arms
                        // 3 and 4, with NumberArm = 4 the body never runs, and with NumberArm = 0
                        // all four arms are hidden. In this case only the 8-hour box of those arms
                        // is cleared.
                        for (int i = dh.MT.NumberArm + 1; i <= 4; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt8HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    // Hidden, unlike Collapsed, keeps the box's layout space, so
                                    // the summary grid's columns do not shift when arms are
                                    // dropped.
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }
                            }
                        }
                        // A separate pass over the used arms' grids, looked up again by name,
                        // hides and empties the three longer-period boxes so that only the 8-hour
                        // figure shows.
                        for (int i = 0; i < dh.MT.NumberArm; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1));
                            if (grdHoursArm != null)
                            {
                                // Each lookup overwrites txtHours. A null result for one box
                                // therefore does not stop the next box in the same grid from being
                                // handled.
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt12HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt24HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt5DaysArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }
                            }
                        }
                        break;
                    // 12-hour period: the 8- and 12-hour boxes are shown for used arms, and the
                    // 24-hour and 5-day boxes are hidden.
                    case 43200:
                        for (int i = 0; i < dh.MT.NumberArm; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt8HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }

                                // Each case sets every shorter box again rather than relying on an
                                // earlier call having shown it, so the result depends only on
                                // Period and NumberArm.
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt12HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }
                            }
                        }
                        // Unused arms lose their 8- and 12-hour boxes. As in the other cases, only
                        // the boxes this period would show are cleared here.
                        for (int i = dh.MT.NumberArm + 1; i <= 4; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt8HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt12HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }
                            }
                        }
                        // Hides the two boxes longer than 12 hours for each used arm.
                        for (int i = 0; i < dh.MT.NumberArm; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt24HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt5DaysArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }
                            }
                        }
                        break;

                    // 24-hour period: adds the 24-hour box to the shown set, leaving only the
                    // 5-day box hidden for used arms.
                    case 86400:
                        for (int i = 0; i < dh.MT.NumberArm; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt8HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt12HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt24HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }
                            }
                        }
                        // Same bounds as the other cases: arms NumberArm + 1 through 4, with three
                        // boxes cleared for each.
                        for (int i = dh.MT.NumberArm + 1; i <= 4; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt8HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt12HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt24HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }
                            }
                        }
                        // Only the 5-day box remains to be hidden for the used arms.
                        for (int i = 0; i < dh.MT.NumberArm; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt5DaysArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }
                            }
                        }
                        break;

                    // 5-day period: all four boxes are shown for used arms, so this case needs no
                    // third pass over longer boxes.
                    case 432000:
                        for(int i = 0; i < dh.MT.NumberArm; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i + 1));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt8HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt12HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt24HoursArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt5DaysArm" + (i + 1));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Visible;
                                    txtHours.Text = "0";
                                }
                            }
                        }
                        // Every box of each unused arm is hidden and emptied here. This is the
                        // only case that clears all four.
                        for (int i = dh.MT.NumberArm + 1; i <= 4; i++)
                        {
                            grdHoursArm = TreeHelper.FindChild<Grid>(grdCompletedCyclesSummary, "grdHoursArm" + (i));
                            if (grdHoursArm != null)
                            {
                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt8HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt12HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt24HoursArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }

                                txtHours = TreeHelper.FindChild<TextBox>(grdHoursArm, "txt5DaysArm" + (i));
                                if (txtHours != null)
                                {
                                    txtHours.Visibility = Visibility.Hidden;
                                    txtHours.Text = "";
                                }
                            }
                        }
                        // Each case ends with break and there is no fall-through, so each
                        // cumulative set is written out in full for its case.
                        break;

                }
            }
            catch (Exception ex)
            {                
                // The error is logged under the class and method names with an empty last
                // argument. The window carries on with whatever boxes were already changed before
                // the failure.
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "ChangeCyclesSummaryAppearance", "");
            }
        }
    }
}
