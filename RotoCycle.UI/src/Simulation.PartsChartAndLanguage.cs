/*
 * Computes part totals for four run lengths from the per-arm text boxes, shows and saves them,
 * rebuilds the chart's cycle list with localized names, and switches the UI language. A language
 * change merges a new resource dictionary and then calls LoadMachineData and UpdateChartSource, so
 * later resource lookups return the new language's strings. Calc_TotalNumOfPart reads
 * dh.MT.NumberArm, and the language handler replaces dh.MT from MTL. UpdateChartSource reuses the
 * CTC items and hands a fresh CTC0 to the chart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.ComponentModel;
using System.Collections.ObjectModel;
using RotoCycle.Model;
using RotoCycle.Helper;
using System.Data.SqlClient;
using RotoCycle.BL;
using RotoCycle.UI.UI;
using MahApps.Metro.Controls;
using RotoCycle.UI.Controls;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    /// 
    public partial class Simulation : MetroWindow
    {
        /// <summary>
        /// Raised only through Notify; a binding to Data subscribes here to learn that the
        /// collection reference was replaced.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setter raises a change only when the whole collection is swapped; adding or removing
        /// items is reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<MyData> Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
                this.Notify("Data");
            }
        }
        private void Notify(string property)
        {
            // With no subscribers the event is null, so raising is skipped rather than throwing.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Returns true only when the _regex field finds no match, so that pattern describes the
        /// characters to reject, not the ones to accept.
        /// </summary>
        private static bool IsTextAllowed(string text)
        {
            return !_regex.IsMatch(text);
        }
        #region Parts
        /// <summary>
        /// Each total is the sum over four arms of the arm's parts value times that arm's value for
        /// the period. For example, arm1 = 2 with an 8-hour value of 10 and arm2 = 3 with 4 gives
        /// 2*10 + 3*4 = 32. The totals are displayed, their boxes revealed by the selected period,
        /// and the arm values and selected total are written to the settings.
        /// </summary>
        private void Calc_TotalNumOfPart()
        {
            try
            {
                double arm1 = 0, arm2 = 0, arm3 = 0, arm4 = 0;
                // A box that is empty or not a number leaves its value at 0, so it adds nothing to
                // any total instead of raising an exception.
                if (double.TryParse(this.txtArm1.Text.Trim(), out double result))
                    arm1 = double.Parse(this.txtArm1.Text.Trim());
                if (double.TryParse(this.txtArm2.Text.Trim(), out result))
                    arm2 = double.Parse(this.txtArm2.Text.Trim());
                if (double.TryParse(this.txtArm3.Text.Trim(), out result))
                    arm3 = double.Parse(this.txtArm3.Text.Trim());
                if (double.TryParse(this.txtArm4.Text.Trim(), out result))
                    arm4 = double.Parse(this.txtArm4.Text.Trim());

                double Hr8arm1 = 0, Hr8arm2 = 0, Hr8arm3 = 0, Hr8arm4 = 0, Hr12arm1 = 0, Hr12arm2 = 0, Hr12arm3 = 0, Hr12arm4 = 0, Hr24arm1 = 0, Hr24arm2 = 0, Hr24arm3 = 0, Hr24arm4 = 0, Days5arm1 = 0, Days5arm2 = 0, Days5arm3 = 0, Days5arm4 = 0;



                if (double.TryParse(this.txt8HoursArm1.Text.Trim(), out result))
                    Hr8arm1 = double.Parse(this.txt8HoursArm1.Text.Trim());
                if (double.TryParse(this.txt8HoursArm2.Text.Trim(), out result))
                    Hr8arm2 = double.Parse(this.txt8HoursArm2.Text.Trim());
                if (double.TryParse(this.txt8HoursArm3.Text.Trim(), out result))
                    Hr8arm3 = double.Parse(this.txt8HoursArm3.Text.Trim());
                if (double.TryParse(this.txt8HoursArm4.Text.Trim(), out result))
                    Hr8arm4 = double.Parse(this.txt8HoursArm4.Text.Trim());


                if (double.TryParse(this.txt12HoursArm1.Text.Trim(), out result))
                    Hr12arm1 = double.Parse(this.txt12HoursArm1.Text.Trim());
                if (double.TryParse(this.txt12HoursArm2.Text.Trim(), out result))
                    Hr12arm2 = double.Parse(this.txt12HoursArm2.Text.Trim());
                if (double.TryParse(this.txt12HoursArm3.Text.Trim(), out result))
                    Hr12arm3 = double.Parse(this.txt12HoursArm3.Text.Trim());
                if (double.TryParse(this.txt12HoursArm4.Text.Trim(), out result))
                    Hr12arm4 = double.Parse(this.txt12HoursArm4.Text.Trim());

                if (double.TryParse(this.txt24HoursArm1.Text.Trim(), out result))
                    Hr24arm1 = double.Parse(this.txt24HoursArm1.Text.Trim());
                if (double.TryParse(this.txt24HoursArm2.Text.Trim(), out result))
                    Hr24arm2 = double.Parse(this.txt24HoursArm2.Text.Trim());
                if (double.TryParse(this.txt24HoursArm3.Text.Trim(), out result))
                    Hr24arm3 = double.Parse(this.txt24HoursArm3.Text.Trim());
                if (double.TryParse(this.txt24HoursArm4.Text.Trim(), out result))
                    Hr24arm4 = double.Parse(this.txt24HoursArm4.Text.Trim());


                if (double.TryParse(this.txt5DaysArm1.Text.Trim(), out result))
                    Days5arm1 = double.Parse(this.txt5DaysArm1.Text.Trim());
                if (double.TryParse(this.txt5DaysArm2.Text.Trim(), out result))
                    Days5arm2 = double.Parse(this.txt5DaysArm2.Text.Trim());
                if (double.TryParse(this.txt5DaysArm3.Text.Trim(), out result))
                    Days5arm3 = double.Parse(this.txt5DaysArm3.Text.Trim());
                if (double.TryParse(this.txt5DaysArm4.Text.Trim(), out result))
                    Days5arm4 = double.Parse(this.txt5DaysArm4.Text.Trim());

                // All sixteen per-period values follow the same parse rule as the arm values, so
                // any missing entry simply drops that arm from that period's sum.
                double Hr8TotalNum = 0, Hr12TotalNum = 0, Hr24TotalNum = 0, Days5TotalNum = 0;

                //8,12,24
                Hr8TotalNum = double.Parse(((arm1 * Hr8arm1) + (arm2 * Hr8arm2) + (arm3 * Hr8arm3) + (arm4 * Hr8arm4)).ToString());
                Hr12TotalNum = double.Parse(((arm1 * Hr12arm1) + (arm2 * Hr12arm2) + (arm3 * Hr12arm3) + (arm4 * Hr12arm4)).ToString());
                Hr24TotalNum = double.Parse(((arm1 * Hr24arm1) + (arm2 * Hr24arm2) + (arm3 * Hr24arm3) + (arm4 * Hr24arm4)).ToString());
                Days5TotalNum = double.Parse(((arm1 * Days5arm1) + (arm2 * Days5arm2) + (arm3 * Days5arm3) + (arm4 * Days5arm4)).ToString());

                // A total counts whole parts, so a fraction such as 22.5 (from parts per arm
                // entered as 2.5) is cut to 22.
                this.txt8HrTotalNumOfPart.Text = ((int)Hr8TotalNum).ToString();
                this.txt12HrTotalNumOfPart.Text = ((int)Hr12TotalNum).ToString();
                this.txt24HrTotalNumOfPart.Text = ((int)Hr24TotalNum).ToString();
                this.txt5DayTotalNumOfPart.Text = ((int)Days5TotalNum).ToString();


                // Visibility is cumulative: a longer period also reveals every shorter one, so
                // rbtn24Hr shows the 8, 12 and 24 hour totals. This method only ever sets boxes to
                // Visible.
                this.txtTotalNumOfPart.Visibility = Visibility.Visible;
                if (this.rbtn8Hr.IsChecked == true)
                    this.txt8HrTotalNumOfPart.Visibility = Visibility.Visible;
                else if (this.rbtn12Hr.IsChecked == true)
                {
                    this.txt8HrTotalNumOfPart.Visibility = Visibility.Visible;
                    this.txt12HrTotalNumOfPart.Visibility = Visibility.Visible;
                }
                else if (this.rbtn24Hr.IsChecked == true)
                {
                    this.txt8HrTotalNumOfPart.Visibility = Visibility.Visible;
                    this.txt12HrTotalNumOfPart.Visibility = Visibility.Visible;
                    this.txt24HrTotalNumOfPart.Visibility = Visibility.Visible;
                }
                else if (this.rbtn5Day.IsChecked == true)
                {
                    this.txt8HrTotalNumOfPart.Visibility = Visibility.Visible;
                    this.txt12HrTotalNumOfPart.Visibility = Visibility.Visible;
                    this.txt24HrTotalNumOfPart.Visibility = Visibility.Visible;
                    this.txt5DayTotalNumOfPart.Visibility = Visibility.Visible;
                }
                //save values
                if (!string.IsNullOrEmpty(this.txtArm1.Text) && dh.MT.NumberArm >= 1)
                    Properties.Settings.Default.Arm1Parts = this.txtArm1.Text;
                else
                    Properties.Settings.Default.Arm1Parts = "0";

                // An arm beyond dh.MT.NumberArm is saved as "0" even if its box holds text, so
                // with NumberArm = 2 arms 3 and 4 store "0". The raw box text is stored, not the
                // parsed number, so non-numeric text is saved as typed.
                if (!string.IsNullOrEmpty(this.txtArm2.Text) && dh.MT.NumberArm >= 2)
                    Properties.Settings.Default.Arm2Parts = this.txtArm2.Text;
                else
                    Properties.Settings.Default.Arm2Parts = "0";
                if (!string.IsNullOrEmpty(this.txtArm3.Text) && dh.MT.NumberArm >= 3)
                    Properties.Settings.Default.Arm3Parts = this.txtArm3.Text;
                else
                    Properties.Settings.Default.Arm3Parts = "0";
                if (!string.IsNullOrEmpty(this.txtArm4.Text) && dh.MT.NumberArm >= 4)
                    Properties.Settings.Default.Arm4Parts = this.txtArm4.Text;
                else
                    Properties.Settings.Default.Arm4Parts = "0";
                // Only the total for the checked period is saved, truncated like the displayed
                // value. If no period button is checked, the previous setting stays.
                if (this.rbtn5Day.IsChecked == true)
                    Properties.Settings.Default.TotalNumberOfparts = ((int)Days5TotalNum).ToString();
                else if (this.rbtn24Hr.IsChecked == true)
                    Properties.Settings.Default.TotalNumberOfparts = ((int)Hr24TotalNum).ToString();
                else if (this.rbtn12Hr.IsChecked == true)
                    Properties.Settings.Default.TotalNumberOfparts = ((int)Hr12TotalNum).ToString();
                else if (this.rbtn8Hr.IsChecked == true)
                    Properties.Settings.Default.TotalNumberOfparts = ((int)Hr8TotalNum).ToString();

            }
            catch (Exception ex)
            {
                // Any failure, such as a null dh.MT, is logged and ends the method, so the
                // settings written before that point stay changed.
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Calc_TotalNumOfPart", "");
            }
        }
        #endregion
        #region EnableShowDetails

        /// <summary>
        /// Only enables the button; nothing in this method disables it again.
        /// </summary>
        private void EnableShowDetails()
        {
            btnShowDetails.IsEnabled = true;

        }

        #endregion

        #region UpdateChart
        /// <summary>
        /// CTC is created on first use. Each call then builds a new CTC0, renames the first ten
        /// items by position from resource keys, and copies them across in order; items beyond the
        /// tenth keep their names. CycleType is a class here, because its Name is set on the
        /// foreach variable, so the renamed objects are shared by CTC and CTC0.
        /// </summary>
        private void UpdateChartSource()
        {

            try
            {
                if (CTC == null)
                    CTC = new CycleTypeCollection();

                // A new collection on every call means the chart receives a different source
                // object, not the same reference it already holds.
                CTC0 = new CycleTypeCollection("s");
                int indx = 0;

                foreach (CycleType ct in CTC)
                {

                    switch (indx)
                    {
                        case 0:
                            // TryFindResource returns null for a missing key, so ToString throws
                            // and control jumps to the catch before ItemsSource is assigned.
                            ct.Name = Application.Current.TryFindResource("Ov").ToString();
                            break;
                        case 1:
                            ct.Name = Application.Current.TryFindResource("Wa").ToString();
                            break;
                        case 2:
                            ct.Name = Application.Current.TryFindResource("C1").ToString();
                            break;
                        case 3:
                            ct.Name = Application.Current.TryFindResource("C2").ToString();
                            break;
                        case 4:
                            ct.Name = Application.Current.TryFindResource("De").ToString();
                            break;
                        case 5:
                            ct.Name = Application.Current.TryFindResource("Pr").ToString();
                            break;
                        case 6:
                            ct.Name = Application.Current.TryFindResource("O1").ToString();
                            break;
                        case 7:
                            ct.Name = Application.Current.TryFindResource("O2").ToString();
                            break;
                        case 8:
                            ct.Name = Application.Current.TryFindResource("D1").ToString();
                            break;
                        case 9:
                            ct.Name = Application.Current.TryFindResource("D2").ToString();
                            break;
                    }
                    indx++;

                    CTC0.Add(ct);
                }
                this.SimulationChart.ItemsSource = CTC0;
            }
            catch (Exception ex)
            {
                // Clears any cursor override so the pointer is not left stuck if a caller set one
                // before the failure.
                Mouse.OverrideCursor = null;
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "UpdateChartSource", "");
            }
        }
        #endregion

        #region Events

        private void CmbType_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }
        /// <summary>
        /// Return acts like Tab for text boxes by moving focus to the next control. Setting Handled
        /// for any Return, even when the source is not a TextBox, stops the key from travelling
        /// further in the event route.
        /// </summary>
        private void StackPanel_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // get the current textbox control
                TextBox tb = e.Source as TextBox;
                if (tb != null)
                    tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                e.Handled = true;
            }
        }


        private void Border_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

        }

        /// <summary>
        /// In a trial build only the first selection is applied, because App.Counter becomes 1
        /// after it. Every later selection shows the upgrade dialog and changes nothing.
        /// </summary>
        private void CmbLang_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //if trial version you cannot use language functionality
            if (App.Counter == 1 && App.IsTrialVersion)
            {
                UpgradeMessageBox objUpgrade = new UpgradeMessageBox("Trial version", "Upgrade to license version to use langauge functionality.");
                objUpgrade.ShowDialog();

            }
            else
            {
                App.Counter = 1;
                ComboBox cmb = sender as ComboBox;
                ResourceDictionary dic = new ResourceDictionary();
                // Indexes 0 to 4 map to a language code and a dictionary file. Any other index
                // leaves the dictionary without a Source and keeps the stored language, but the
                // settings are still saved and the empty dictionary is still merged.
                if (cmb.SelectedIndex == 0)
                {

                    Properties.Settings.Default.Langauge = "en";

                    dic.Source = new Uri("..\\Langauges\\English.xaml", UriKind.Relative);
                }
                else if (cmb.SelectedIndex == 1)
                {
                    Properties.Settings.Default.Langauge = "it";

                    dic.Source = new Uri("..\\Langauges\\Italian.xaml", UriKind.Relative);
                }
                else if (cmb.SelectedIndex == 2)
                {
                    Properties.Settings.Default.Langauge = "de";

                    dic.Source = new Uri("..\\Langauges\\German.xaml", UriKind.Relative);
                }
                else if (cmb.SelectedIndex == 3)
                {
                    Properties.Settings.Default.Langauge = "fr";

                    dic.Source = new Uri("..\\Langauges\\French.xaml", UriKind.Relative);
                }
                else if (cmb.SelectedIndex == 4)
                {
                    Properties.Settings.Default.Langauge = "es";

                    dic.Source = new Uri("..\\Langauges\\Spanish.xaml", UriKind.Relative);
                }
                Properties.Settings.Default.Save();
                // Lookups search merged dictionaries from last to first, so the newly added
                // language overrides every earlier one. Dictionaries from earlier changes remain
                // in the list.
                Application.Current.Resources.MergedDictionaries.Add(dic);
                LoadMachineData();//for language purpose

                if (cmbType.SelectedIndex >= 0)
                {
                    // Runs after LoadMachineData so dh.MT and its IText labels come from the
                    // reloaded list. The combo box's current index selects the entry.
                    dh.MT = MTL[cmbType.SelectedIndex].Clone();
                    TextBlock txtBlock;
                    // Fills labels txtCycle1 to txtCycle7 from IText[0] to IText[6]. A label that
                    // cannot be found is skipped, but IText must hold at least seven entries.
                    for (int i = 0; i < 7; i++)
                    {
                        txtBlock = TreeHelper.FindChild<TextBlock>(grdArmCycleSettings, "txtCycle" + (i + 1).ToString());
                        if (txtBlock != null) txtBlock.Text = dh.MT.IText[i];
                    }
                }
                // Must follow the dictionary merge, because UpdateChartSource looks up the cycle
                // names through TryFindResource.
                UpdateChartSource();//for language purpose
            }
        }
        private void txtOvenDoorOpenClose_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        #endregion
    }


}
