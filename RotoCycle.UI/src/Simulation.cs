/*
 * Edits a rotational machine setup: a machine type chosen from a fixed list, per-arm cycle timing
 * fields, door and arm-move times, and a run period, all held in a shared DataHolder (dh). A Begin
 * splash window is shown while the window is built and closed at the end of the Loaded handler,
 * once dh has defaults and the type combo has been filled from MachineTypeList. Open and Save pass
 * dh by ref to FileManagement.FileIO for .cyc files. Choosing a machine type copies a template
 * into dh.MT and, until a file has been opened, clears every arm's records. Most handlers log
 * exceptions through clsException.ErrorLog and do not rethrow.
 */
using RotoCycle.BL;
using RotoCycle.Helper;
using RotoCycle.Model;
using RotoCycle.UI;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MahApps.Metro.Controls;
using System.IO;
using System.Text.RegularExpressions;
using RotoCycle.UI.Controls.Chart;
using RotoCycle.UI.Controls;


namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    public partial class Simulation : MetroWindow
    {
        #region Global variable delaration

        public bool IsAnimationOn = false;
        public bool IsRunSimulation = false;
        public bool IsFileOpenSuccefully = false;
        public bool isLoaded = false;
        /// <summary>
        /// Raised by any text change and never cleared here; Show Details reads it to decide
        /// whether the form must first be written into dh.
        /// </summary>
        public bool isModified = false;
        /// <summary>
        /// Held true only while the controls are refilled from dh after a successful save.
        /// </summary>
        public bool isSimulationRunning = false;
        /// <summary>
        /// Run length in seconds, set by the run-time radio buttons: 8 h = 28800, 12 h = 43200, 24
        /// h = 86400, 5 days = 432000.
        /// </summary>
        private int Period;

        public int tstep;
        public int currentarm;
        /// <summary>
        /// Template machine types. The combo items are added in this list's order, so a combo
        /// SelectedIndex is also an index into this list.
        /// </summary>
        MachineTypeList MTL = new MachineTypeList();

        CycleTypeCollection CTC,CTC0;

        public int[,] totals = new int[5,5];

        /// <summary>
        /// Shared state for the whole window. It is either passed in by the caller or created
        /// fresh, and its MT, ACSL and FD parts may be null until the Loaded handler fills them.
        /// </summary>
        DataHolder dh;

        #endregion Global variable delaration

        #region Form Event

        string Type = string.Empty;

        /// <summary>
        /// Created by the field initializer, so it exists before either constructor body runs; each
        /// constructor shows it and Simulation_Loaded closes it.
        /// </summary>
        Begin frm = new Begin();
        /// <summary>
        /// The splash is shown before InitializeComponent so it is visible while the XAML loads;
        /// this overload starts from an empty DataHolder.
        /// </summary>
        public Simulation()
        {
            frm.Show();
            InitializeComponent();
            dh = new DataHolder();
        }
        /// <summary>
        /// Keeps the caller's holder, so changes made in this window are seen through the caller's
        /// reference.
        /// </summary>
        public Simulation(DataHolder dh)
        {
            frm.Show();
            InitializeComponent();
            this.dh = dh;
        }
        private void Simulation_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide_TotalNumOfPart_Row();

                // Missing parts are filled before InitializeData, which writes dh.FD.Name and
                // loops over dh.MT.NumberArm; a null part would throw there.
                if (dh.MT == null)
                    dh.MT = new MachineType();

                // ####################### dh.ACSL ########################################

                if (dh.ACSL == null)
                    dh.ACSL = new ArmCycleSettingsList();

                // ####################### dh.FD ########################################

                if (dh.FD == null)
                    dh.FD = new FileDetail();

                // Runs before the combo is filled. It also overwrites the file name in dh.FD, even
                // for a holder passed in by a caller.
                InitializeData();
                // Adding items in MTL order is what lets cmbType_SelectionChanged map
                // SelectedIndex straight back to an MTL entry.
                foreach (MachineType mt in MTL)
                    cmbType.Items.Add(mt.Type);

                // ####################### btnSaveSimulation & btnShowDetails ########################################

                if (dh.MT.TypeNumber >= 0)
                {
                    // Save and Show Details are enabled only when a machine type is chosen; a
                    // TypeNumber of -1 means none.
                    btnSaveSimulation.IsEnabled = true;
                    btnShowDetails.IsEnabled = true;
                }

                // Each load resets the run length to eight hours (28800 seconds), before the
                // summary and the chart are refreshed.
                Period = 8 * 3600;
                ChangeCyclesSummaryAppearance();
                UpdateChartSource();
                EnableShowDetails();

                // ####################### Finally ########################################

                isLoaded = true;

                // The splash is closed before this window is shown.
                frm.Close();
                // If Show throws, the error is logged and Show is tried once more; a second
                // failure falls to the outer catch.
                try
                {
                    this.Show();
                }
                catch (Exception ex)
                {
                    clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Simulation Load Event", "this.Show()");
                    this.Show();
                }
                // Asks WPF for a fresh measure pass now that the window is visible.
                this.InvalidateMeasure();
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Simulation_Loaded", "Simulation Load Event");
            }
        }

        /// <summary>
        /// Making this window Application.MainWindow matters because the title-bar drag and the
        /// close dialog's owner both go through MainWindow.
        /// </summary>
        private void Simulation_Activated(object sender, EventArgs e)
        {
            try { Application.Current.MainWindow = this; }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Simulation_Activated", "Simulation Activated Event");
            }
        }
        #endregion Form Event

        #region Buttons

        // ################ Button :: btnNew ##################

        /// <summary>
        /// New Button Event
        /// Clear all Grid value in Arm Cycle Settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // clearing control like combobbox and texbox
            ClearAllControls();
            // New resets the arm count to four. This handler has no try/catch, so exceptions
            // thrown here are not logged.
            dh.MT.NumberArm = 4;

            // clear cmb and Machine type number
            cmbType.SelectedIndex = -1;
            // Setting SelectedIndex to -1 above has already run cmbType_SelectionChanged, which
            // leaves dh.MT unchanged for a negative index; this line is what marks that no machine
            // is chosen.
            dh.MT.TypeNumber = -1;

            // value of textbox for arm cycle setting
            txtOvenDoorOpenClose.Text = null;
            txtCoolerDoorOpenClose.Text = null;
            txtArmMoveTime.Text = null;

            // value of label for machine tepy 
            txtNoOven.Content = Application.Current.TryFindResource("Oven").ToString();
            // The machine labels go back to their plain resource captions. TryFindResource returns
            // null for a missing key, and ToString on that null would throw.
            txtNoWaitStation.Content = Application.Current.TryFindResource("wait_stations").ToString();
            txtNoCoolers.Content = Application.Current.TryFindResource("Coolers").ToString();
            txtNoLoadUnload.Content = Application.Current.TryFindResource("Load_Unload").ToString();
            txtNoPreOven.Content = Application.Current.TryFindResource("Pre_Oven").ToString();
            txtNoArms.Content = Application.Current.TryFindResource("Arms").ToString();
            txtTotalStation.Content = Application.Current.TryFindResource("Stations").ToString();
        }

        /// <summary>
        /// Zeroes the 8 h, 12 h, 24 h and 5-day totals and hides them with their label. It is
        /// called on load, on type change and on period change, so totals from an earlier run are
        /// not shown next to changed inputs.
        /// </summary>
        private void Hide_TotalNumOfPart_Row()
        {
            try
            {
                txt8HrTotalNumOfPart.Text = "0";
                txt12HrTotalNumOfPart.Text = "0";
                txt24HrTotalNumOfPart.Text = "0";
                txt5DayTotalNumOfPart.Text = "0";
                txtTotalNumOfPart.Visibility = txt8HrTotalNumOfPart.Visibility = txt12HrTotalNumOfPart.Visibility = txt24HrTotalNumOfPart.Visibility = txt5DayTotalNumOfPart.Visibility = Visibility.Hidden;
            }
            catch(Exception ex){
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "Hide_TotalNumOfPart_Row", "");
            }
        }

        // ################ Button :: btnHelp ##################

        /// <summary>
        /// Help Button Click Event
        /// Opens Help window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Help h = new Help();
                // Modal: the handler waits here until Help is closed.
                h.ShowDialog();
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "btnHelp_Click", "Help Button Click Event");
            }
        }

        // ################ Button :: btnOpenSimulation ##################

        /// <summary>
        /// Open Button Click Event
        /// Opens file dialog and use its value to open file with FileIO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenSimulation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ####################### Creation of OpenFileDialog #####################
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();

                // Limits the dialog to .cyc files, although a typed name can still bypass the
                // filter, which is why the extension is checked again below.
                ofd.Filter = "CYC Files (*.cyc)|*.cyc";

                // ####################### if File path is selected completely #####################
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // ####################### Assigin File Detail object by file information #####################
                    FileDetail fd = new FileDetail();
                    // The parts are split from the chosen path; for a path ending in run.cyc, Name
                    // is "run" and Extension is ".cyc".
                    fd.Name = Path.GetFileNameWithoutExtension(ofd.FileName);
                    fd.Path = Path.GetDirectoryName(ofd.FileName);
                    fd.FullName = ofd.FileName;
                    fd.Extension = Path.GetExtension(ofd.FileName);
                    
                    // ####################### Check .cyc file is selected completely #####################
                    if (ofd.FileName.Substring(ofd.FileName.Length - 4, 4).ToLower().Contains(".cyc".ToLower()))
                    {
                        // Reached only when the last four characters are ".cyc" in any case. true
                        // tells FileIO to read into dh. The flag stays set afterwards and stops
                        // later type changes from clearing arm records.
                        IsFileOpenSuccefully = FileManagement.FileIO(ofd.FileName, true, ref dh);
                        
                            if (IsFileOpenSuccefully)
                            {
                                txtFileName.Text = fd.Name;
                                dh.FD = fd.Clone();
                                // With the flag now true, this selection reset runs only
                                // MachineUpdate and the totals reset, so the loaded records
                                // survive. RetriveDataFromObject then puts the loaded data into
                                // the controls.
                                cmbType.SelectedIndex = -1;
                                RetriveDataFromObject();
                            }

                        
                    }
                    else
                    {
                        // No exception object exists here, so null is logged with the message, and
                        // the user is also told.
                        clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "btnOpenSimulation_Click", "Please select another file, This is invalid file for application");
                        System.Windows.MessageBox.Show("Please select another file, This is invalid file for application");
                    }
                }
                // Checked on every exit from the dialog, cancel included, so the buttons reflect
                // whatever dh.MT now holds.
                if (dh.MT.TypeNumber >= 0)
                {
                    btnSaveSimulation.IsEnabled = true;
                    btnShowDetails.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "btnOpenSimulation_Click", "Open Simulation Button Click Event");
            }
        }
        
        // ################ Button :: btnRunSimulation ##################

        /// <summary>
        /// Run Simulation Button Click Event
        /// call RunSimulation Method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRunSimulation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trial builds show the upgrade prompt instead of running the simulation.
                if (App.IsTrialVersion == true)
                {
                    Controls.UpgradeMessageBox UMB = new UpgradeMessageBox("Trial version", "Upgrade to license version to use run functionality.");
                    UMB.ShowDialog();
                }
                else
                {
                    RunSimulation();
                }
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "btnRunSimulation_Click", "Run Simulation Button Click Event");
            }
        }
        #endregion Buttons

        #region Details, Save and Close events
        private void btnShowDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unsaved form edits are pushed into dh first, so the details window receives
                // current values; it gets dh by ref.
                if (isModified)
                    SaveDataInObject();
                SimulationDetails simulationDetails = new SimulationDetails(ref dh);
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "btnShowDetails_Click", "Show Details Button Click Event");
            }
        }

        private void btnSaveSimulation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs before the dialog, so dh holds the form's values even if the user then
                // cancels.
                SaveDataInObject();

                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();

                sfd.Filter = "CYC Files (*.cyc)|*.cyc";
                // Suggests the name from the last open or save, for example "run" + ".cyc".
                if (!string.IsNullOrEmpty(dh.FD.Name))
                    sfd.FileName = dh.FD.Name + dh.FD.Extension;

                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FileDetail fd = new FileDetail();
                    fd.Name = Path.GetFileNameWithoutExtension(sfd.FileName);
                    fd.Path = Path.GetDirectoryName(sfd.FileName);
                    fd.FullName = sfd.FileName;
                    fd.Extension = Path.GetExtension(sfd.FileName);

                    if (sfd.FileName.Substring(sfd.FileName.Length - 4, 4).ToLower().Contains(".cyc".ToLower()))
                    {

                        // false tells FileIO to write dh to the chosen file.
                        bool FileSaveSucceessfully = FileManagement.FileIO(sfd.FileName, false, ref dh);
                        if (FileSaveSucceessfully)
                        {

                            txtFileName.Text = fd.Name;
                            // The flag is raised only while the controls are refilled from the
                            // data just saved.
                            isSimulationRunning = true;
                            RetriveDataFromObject();
                            isSimulationRunning = false;
                            // dh.FD is updated only after a successful write, so a failed save
                            // keeps the old file details.
                            dh.FD = fd.Clone();

                        }
                    }
                    else
                    {
                        clsException.ErrorLog(null, "RotoCycle.UI.Simulation", "btnSaveSimulation_Click", "Please select another file, This is invalid file for application");
                        System.Windows.MessageBox.Show("Please select another file, This is invalid file for application");
                    }
                }
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "btnSaveSimulation_Click", "Save Simulation Button Click Event");
            }
        }
        

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The confirmation is owned by MainWindow, which Simulation_Activated sets to this
                // window.
                UI.CloseAppMsgBox CLmsgbox = new UI.CloseAppMsgBox();

                Window mainWindow = Application.Current.MainWindow;
                CLmsgbox.Owner = mainWindow;
                CLmsgbox.ShowDialog();
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "btnClose_Click", "Close Button Click Event");
            }
        }

        private void TitleGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove is valid only while the left button is down; otherwise WPF throws
                // InvalidOperationException.
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                    Application.Current.MainWindow.DragMove();
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "TitleGrid_MouseDown", "Title Grid Layout Mouse Down Event");
            }
        }

        #endregion

        #region TextBox

        private void txt_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                
                TextBox txt = sender as TextBox;


                // Any edit marks the form modified; the flag is not cleared again in this window.
                isModified = true;


                // Applies from the seventh machine type on (index 6 or above), where oven and
                // cooler door times are kept equal. Blank counts as 0. When the two differ, both
                // take the text of the box that changed; for example, oven "30" and cooler edited
                // to "305" makes both "305". That assignment fires this handler again, but the
                // values now match, so it stops.
                if (dh.MT.TypeNumber + 1 > 6)
                    if (Convert.ToInt32(string.IsNullOrEmpty(txtOvenDoorOpenClose.Text) ? "0" : txtOvenDoorOpenClose.Text) != Convert.ToInt32(string.IsNullOrEmpty(txtCoolerDoorOpenClose.Text) ? "0" : txtCoolerDoorOpenClose.Text))
                    {
                        txtOvenDoorOpenClose.Text = txt.Text;
                        txtCoolerDoorOpenClose.Text = txt.Text;
                    }


            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "txt_TextChanged", "Text Box Text Changed Event");
            }
        }

        private void txt_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Any typed character other than 0-9 is rejected, so signs and decimal points
                // cannot be typed and the fields take whole non-negative numbers.
                Regex regex = new Regex("[^0-9]+");
                e.Handled = regex.IsMatch(e.Text);
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "txt_PreviewTextInput", "Text Box Preview Text Input Event");
            }
        }

        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox txt = sender as TextBox;
                if (txt != null)
                {
                    // Selecting all on focus lets typing replace the old value instead of
                    // appending to it.
                    txt.SelectAll();
                }
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "txt_GotFocus", "Text Box Got Focus Event");
            }
        }

        #endregion

        #region ComboBox

        // ################ ComboBox :: cmbType ##################

        /// <summary>
        /// ComboBox Type Change event
        /// set MachineTypeCollection index by SelectedIndex and initialise Local MachineType object by MachineTypeCollection object
        /// set Machine Type
        /// call MachineUpdate() Method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {


                // A negative index, as after New or Open, skips the copy and keeps the current
                // dh.MT.
                if (cmbType.SelectedIndex >= 0)
                {
                    // Work on a copy of the list entry, so later edits to dh.MT never change the
                    // shared template in MTL. The Clone brings in the template's own Period, so
                    // the run period the user chose is kept across the machine swap.
                    dh.MT = MTL[cmbType.SelectedIndex].Clone();
                    if (Period >= 8 * 3600) dh.MT.Period = Period; 
                    // TypeNumber is the index in MTL and in the combo, so the first item is type
                    // 0. Elsewhere, TypeNumber >= 0 means a machine is chosen, and -1 (see
                    // btnNew_Click) means none.
                    dh.MT.TypeNumber = cmbType.SelectedIndex;
                }

                // Runs for every selection change, including the reset to -1.
                MachineUpdate();
                // Only while no file has been opened in this window: the form's values are written
                // into the data object and every arm's Record array is zeroed. Once a file has
                // loaded, later type changes keep the loaded records.
                if (IsFileOpenSuccefully == false)
                {
                    DataObjectUpdate();
                    // Array.Clear sets each element to its default, which is 0 for numeric arrays.
                    for (int Index = 0; Index < dh.ACSL.Count; Index++)
                        Array.Clear(dh.ACSL[Index].Record, 0, dh.ACSL[Index].Record.Length);
                }
                Hide_TotalNumOfPart_Row();
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "cmbType_SelectionChanged", "Langauge Selection Changed Event");
            }
        }

        #endregion

        #region RadioButton

        private void RunTimeHr_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's name picks the period; a name not listed leaves Period unchanged.
                RadioButton rb = sender as RadioButton;
                string strRB = rb.Name;

                switch (strRB)
                {
                    case "rbtn8Hr":
                        Period = 8 * 3600;
                        break;
                    case "rbtn12Hr":
                        Period = 12 * 3600;
                        break;
                    case "rbtn24Hr":
                        Period = 24 * 3600;
                        break;
                    case "rbtn5Day":
                        // Five days are counted as 120 hours, which is 432000 seconds.
                        Period = 120 * 3600;
                        break;
                }
                // The summary is redrawn for the new period, and old totals are hidden because
                // they were computed for a different run length.
                ChangeCyclesSummaryAppearance();
                Hide_TotalNumOfPart_Row();
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "RunTimeHr_Checked", "RunTime Hours RadioButton Changed Event");
            }
        }

        #endregion

        #region METHODS / DATA MANIPULATION

        #region Initialisation

        private void InitializeData()
        {
            try
            {


                // Stamps the holder's Identify with "2.0" each time the window loads.
                dh.Identify = "2.0";


                // Every load names the setup "Simulation1" and shows that name, replacing any name
                // the holder already had.
                dh.FD.Name = "Simulation1";

                txtFileName.Text = dh.FD.Name;

                LoadLangaugeCombo();

                // Arms are numbered from 1 in the control names. For NumberArm 4, the seven
                // per-arm boxes for arms 1 to 4 (txtArm1 … txtPreOvenDelayArm4) are disabled; a
                // name with no matching box is skipped by the null check.
                for (int iCntArm = 0; iCntArm < dh.MT.NumberArm; iCntArm++)
                {
                    var objArm = grdArmCycleSettings.FindChild<TextBox>("txtArm" + (iCntArm + 1).ToString()); if (objArm != null) objArm.IsEnabled = false;
                    var objOven = grdArmCycleSettings.FindChild<TextBox>("txtOvenArm" + (iCntArm + 1).ToString()); if (objOven != null) objOven.IsEnabled = false;
                    var objWait = grdArmCycleSettings.FindChild<TextBox>("txtWaitArm" + (iCntArm + 1).ToString()); if (objWait != null) objWait.IsEnabled = false;
                    var objCooler1 = grdArmCycleSettings.FindChild<TextBox>("txtCooler1Arm" + (iCntArm + 1).ToString()); if (objCooler1 != null) objCooler1.IsEnabled = false;
                    var objCooler2 = grdArmCycleSettings.FindChild<TextBox>("txtCooler2Arm" + (iCntArm + 1).ToString()); if (objCooler2 != null) objCooler2.IsEnabled = false;
                    var objDemolding = grdArmCycleSettings.FindChild<TextBox>("txtDemoldingArm" + (iCntArm + 1).ToString()); if (objDemolding != null) objDemolding.IsEnabled = false;
                    var objPreOvenDelay = grdArmCycleSettings.FindChild<TextBox>("txtPreOvenDelayArm" + (iCntArm + 1).ToString()); if (objPreOvenDelay != null) objPreOvenDelay.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                clsException.ErrorLog(ex, "RotoCycle.UI.Simulation", "InitializeData", "");
            }
        }

        #endregion Initialisation

        #endregion

        private System.Collections.ObjectModel.ObservableCollection<MyData> _data = null;
    }
}
