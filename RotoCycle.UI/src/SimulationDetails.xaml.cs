/*
 * Shows the step-by-step simulation results in a modal window and exports the same figures to a
 * PDF report. The ref constructor opens the window with ShowDialog. While the window is open, the
 * load handler reads the shared DataHolder and the application settings. It fills the per-arm
 * cycle counts, start and end stations, part totals and period, and writes the counted cycles back
 * into dh.MT. Part totals, parts per arm and period text are kept in fields that the print handler
 * later passes to the business layer. The converters at the end give each grid row its background
 * brush, cell text and left margin.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using RotoCycle.BL;
using RotoCycle.Helper;
using RotoCycle.Model;
using SelectPdf;
using RotoCycle.UI.Controls;
using RotoCycle.UI.UI;
using System.Windows.Input;
using Drawing = System.Drawing;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Globalization;
using System.Linq;
using MahApps.Metro.Controls;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for SimulationDetails.xaml
    /// </summary>
    public partial class SimulationDetails : MetroWindow
    {
        #region Member Variables
        /// <summary>
        /// Working data for the window; the ref constructor replaces this default instance with the
        /// caller's holder before the window is shown.
        /// </summary>
        DataHolder dh = new DataHolder();
        /// <summary>
        /// Fixed English period text for the printed report, set by the load handler; it stays null
        /// when dh.MT.Period matches none of the handled lengths.
        /// </summary>
        string Period = null;
        /// <summary>
        /// Index 0 holds the total-parts setting and indexes 1 to 4 hold each arm's computed total,
        /// all as text for the report.
        /// </summary>
        string[] TotalNumberParts = new string[5];
        /// <summary>
        /// Indexes 1 to 4 hold each arm's parts setting as text; index 0 is never set here.
        /// </summary>
        string[] PartsPerArms = new string[5];
        #endregion

        #region Constructor
        /// <summary>
        /// Sets up the window and its owner only; no data is loaded into dh beyond its default
        /// state.
        /// </summary>
        public SimulationDetails()
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SimulationDetails(ref DataHolder _dh)
        {
            // Runs the window modally and hands its data back through the ref parameter.
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            dh = _dh;

            // Blocks until the window closes, so the load handler and any printing have run
            // against dh before the next line.
            ShowDialog();
            // Returns dh to the caller after the dialog closes, including the Period1 to Period4
            // values that the load handler wrote into dh.MT.
            _dh = dh;
        }

        #endregion

        #region Events

        /// <summary>
        /// Simulation Details Work
        /// </summary>
        private void SimulationDetails_Load(object sender, RoutedEventArgs e)
        {
            try
            {
                // TryFindResource returns null for a missing key, so ToString would throw here;
                // the catch at the end of the method logs it and leaves the rest of the window
                // unfilled.
                txtTitle.Text = System.Windows.Application.Current.TryFindResource("MachineSimulatorDetails").ToString() + " " + dh.FD.Name;

                // The grid rows come from the business layer; each row is later styled by the
                // converters below through its Description and numeric fields.
                dgSimDetails.ItemsSource = RotoCycle.BL.SimulationDetails.LoadSimulationDetail(ref dh);
                dgSimDetails.IsReadOnly = true;

                TextBlock txtCycle;
                // Arms are numbered from 1, so index 0 is unused and indexes 1 to 4 hold the
                // counts.
                int[] PartsPerDay = new int[5];
               
                // For each arm the count is kept in the text of its txtCycleN block. The count
                // goes up by one for every recorded cycle whose columns 1 and 13 both reach the
                // arm's matching ArmData values. For example, if 3 of 5 cycles pass both checks,
                // the text ends as "3".
                for (int ii = 1; ii <= dh.MT.NumberArm; ii++)
                {
                    //Total Number of parts
                    txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtCycle" + ii.ToString());
                    // Resets the count so it is rebuilt from zero each time the window loads.
                    if (txtCycle != null)   txtCycle.Text = "0";

                    for (int jj = 1; jj <= dh.ACSL[ii].Cycle; jj++)
                        if (dh.ACSL[ii].Record[jj, 1] >= dh.ACSL[ii].ArmData[1] && dh.ACSL[ii].Record[jj, 13] >= dh.ACSL[ii].ArmData[13])
                            if (txtCycle != null) txtCycle.Text = (Convert.ToInt32((String.IsNullOrEmpty(txtCycle.Text)) ? "0" : txtCycle.Text) + 1).ToString();
                   
                    // Reads the count back as a number for the part totals; this needs the named
                    // TextBlock to exist, since a null txtCycle throws here and is logged by the
                    // catch.
                    PartsPerDay[ii] = Convert.ToInt32(txtCycle.Text);
                }

                // Sets each arm's start and end station names from resources. The names depend on
                // the position codes in Helper.Module and on dh.MT.TypeNumber.
                for (int ii = 1; ii <= dh.MT.NumberArm; ii++)
                {
                    //Start Location
                    switch (Helper.Module.startpos[ii])
                    {
                        // Start code 1 is named Oven1 when TypeNumber + 1 is 9, otherwise Oven.
                        case 1:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtStartLocation" + ii.ToString());
                                if (txtCycle != null) {
                                    txtCycle.Text = ((dh.MT.TypeNumber + 1) == 9) ? (System.Windows.Application.Current.TryFindResource("Oven1")).ToString() : (System.Windows.Application.Current.TryFindResource("Oven")).ToString();
                                }
                            }
                            break;
                        // Start code 4 is named Oven2 when TypeNumber + 1 is 9, otherwise Wait.
                        case 4:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtStartLocation" + ii.ToString());
                                if (txtCycle != null) {
                                    txtCycle.Text = ((dh.MT.TypeNumber + 1) == 9) ? (System.Windows.Application.Current.TryFindResource("Oven2")).ToString() : (System.Windows.Application.Current.TryFindResource("Wait")).ToString();
                                }
                            }
                            break;
                        // Start code 7 always uses the Cool1 name, whatever the type number.
                        case 7:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtStartLocation" + ii.ToString());
                                if (txtCycle != null) txtCycle.Text =  (System.Windows.Application.Current.TryFindResource("Cool1")).ToString();
                            }
                            break;
                        // Start code 10 has three outcomes. TypeNumber + 1 of 10 gives Demold1, 9
                        // gives Cool1, and any other value gives Cool2; for example, TypeNumber 8
                        // gives Cool1.
                        case 10:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtStartLocation" + ii.ToString());
                                if (txtCycle != null) {
                                    txtCycle.Text = ((dh.MT.TypeNumber + 1) == 10) ? (System.Windows.Application.Current.TryFindResource("Demold1")).ToString() : ((dh.MT.TypeNumber + 1) == 9) ? (System.Windows.Application.Current.TryFindResource("Cool1")).ToString() : (System.Windows.Application.Current.TryFindResource("Cool2")).ToString();
                                }
                            }
                            break;
                        // Start code 13 gives Demold2 when TypeNumber + 1 is 10, otherwise Demold.
                        case 13:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtStartLocation" + ii.ToString());
                                if (txtCycle != null) {
                                    txtCycle.Text = ((dh.MT.TypeNumber + 1) == 10) ? (System.Windows.Application.Current.TryFindResource("Demold2")).ToString() : (System.Windows.Application.Current.TryFindResource("Demold")).ToString();
                                }
                            }
                            break;
                        // Start code 16 always uses the PreOven name; start codes outside 1, 4, 7,
                        // 10, 13 and 16 leave the start text unchanged.
                        case 16:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtStartLocation" + ii.ToString());
                                if (txtCycle != null) txtCycle.Text = (System.Windows.Application.Current.TryFindResource("PreOven")).ToString();
                            }
                            break;
                    }
                    
                    //End Location
                    switch (Helper.Module.action[ii])
                    {
                        // End codes are grouped in threes. Codes 1 to 3 share the names of start
                        // code 1, 4 to 6 those of start code 4, and so on up to 16 to 18. For
                        // example, action 11 falls in the 10 to 12 group.
                        case 1:
                        case 2:
                        case 3:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtEndLocation" + ii.ToString());
                                if (txtCycle != null) {
                                    txtCycle.Text = ((dh.MT.TypeNumber + 1) == 9) ? (System.Windows.Application.Current.TryFindResource("Oven1")).ToString() : (System.Windows.Application.Current.TryFindResource("Oven")).ToString();
                                }
                            }
                            break;
                        // Codes 4 to 6 use the same type-number choice between Oven2 and Wait as
                        // start code 4.
                        case 4:
                        case 5:
                        case 6:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtEndLocation" + ii.ToString());
                                if (txtCycle != null) {
                                    txtCycle.Text = ((dh.MT.TypeNumber + 1) == 9) ? (System.Windows.Application.Current.TryFindResource("Oven2")).ToString() : (System.Windows.Application.Current.TryFindResource("Wait")).ToString();
                                }
                            }
                            break;                       
                        // Codes 7 to 9 always show Cool1.
                        case 7:
                        case 8:
                        case 9:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtEndLocation" + ii.ToString());
                                if (txtCycle != null) txtCycle.Text = (System.Windows.Application.Current.TryFindResource("Cool1")).ToString();
                            }
                            break;
                        // Codes 10 to 12 apply the three-way choice of start code 10: Demold1,
                        // Cool1 or Cool2.
                        case 10:
                        case 11:
                        case 12:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtEndLocation" + ii.ToString());
                                if (txtCycle != null) {
                                    txtCycle.Text = ((dh.MT.TypeNumber + 1) == 10) ? (System.Windows.Application.Current.TryFindResource("Demold1")).ToString() : ((dh.MT.TypeNumber + 1) == 9) ? (System.Windows.Application.Current.TryFindResource("Cool1")).ToString() : (System.Windows.Application.Current.TryFindResource("Cool2")).ToString();
                                }
                            }
                            break;
                        // Codes 13 to 15 choose Demold2 or Demold as start code 13 does.
                        case 13:
                        case 14:
                        case 15:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtEndLocation" + ii.ToString());
                                if (txtCycle != null) {
                                    txtCycle.Text = ((dh.MT.TypeNumber + 1) == 10) ? (System.Windows.Application.Current.TryFindResource("Demold2")).ToString() : (System.Windows.Application.Current.TryFindResource("Demold")).ToString();
                                }
                            }
                            break;
                        // Codes 16 to 18 always show PreOven; any action code above 18 or below 1
                        // leaves the end text unchanged.
                        case 16:
                        case 17:
                        case 18:
                            {
                                txtCycle = MahApps.Metro.Controls.TreeHelper.FindChild<TextBlock>(this, "txtEndLocation" + ii.ToString());
                                if (txtCycle != null) txtCycle.Text = (System.Windows.Application.Current.TryFindResource("PreOven")).ToString();
                            }
                            break;
                    }
                }
                
                //Total Number of Parts               
                TotalNumberParts[0] = TotalOfParts.Text = Properties.Settings.Default.TotalNumberOfparts;
                
                // Total parts equal counted cycles times the parts per arm setting, in whole parts;
                // for example 12 cycles times 3 parts gives 36. Convert.ToDouble throws if the
                // setting is not numeric.
                TotalNumberParts[1] = txtNumberParts1.Text = ((int)(PartsPerDay[1] * Convert.ToDouble(Properties.Settings.Default.Arm1Parts))).ToString();
                // Arms beyond dh.MT.NumberArm keep a PartsPerDay of 0, so their totals show "0".
                TotalNumberParts[2] = txtNumberParts2.Text = ((int)(PartsPerDay[2] * Convert.ToDouble(Properties.Settings.Default.Arm2Parts))).ToString();
                TotalNumberParts[3] = txtNumberParts3.Text = ((int)(PartsPerDay[3] * Convert.ToDouble(Properties.Settings.Default.Arm3Parts))).ToString();
                TotalNumberParts[4] = txtNumberParts4.Text = ((int)(PartsPerDay[4] * Convert.ToDouble(Properties.Settings.Default.Arm4Parts))).ToString();

                //Parts Per arm                
                PartsPerArms[1] = txtPartPerArm1.Text = Properties.Settings.Default.Arm1Parts;
                PartsPerArms[2] = txtPartPerArm2.Text = Properties.Settings.Default.Arm2Parts;
                PartsPerArms[3] = txtPartPerArm3.Text = Properties.Settings.Default.Arm3Parts;
                PartsPerArms[4] = txtPartPerArm4.Text = Properties.Settings.Default.Arm4Parts;

                //Period
                switch(dh.MT.Period)
                {
                    case 28800:
                        TimePeriod.Text = System.Windows.Application.Current.FindResource("8Hours").ToString();
                        Period = "8 hours";
                        break;
                    case 43200:
                        // The chained assignment puts the localized text on screen; the next line
                        // then overwrites Period with fixed English text for the report.
                        TimePeriod.Text = Period = System.Windows.Application.Current.FindResource("12Hours").ToString();
                        Period = "12 hours";
                        break;
                    case 86400:
                        TimePeriod.Text = Period = System.Windows.Application.Current.FindResource("24Hours").ToString();
                        Period = "24 hours";
                        break;
                    case 432000:
                        TimePeriod.Text = Period = System.Windows.Application.Current.FindResource("5Days").ToString();
                        Period = "5 days";
                        break;
                }

                //Other
                dh.MT.Period1 = Convert.ToInt32((String.IsNullOrEmpty(txtCycle1.Text)) ? "0" : txtCycle1.Text);                
                dh.MT.Period2 = Convert.ToInt32((String.IsNullOrEmpty(txtCycle2.Text)) ? "0" : txtCycle2.Text);
                dh.MT.Period3 = Convert.ToInt32((String.IsNullOrEmpty(txtCycle3.Text)) ? "0" : txtCycle3.Text);
                dh.MT.Period4 = Convert.ToInt32((String.IsNullOrEmpty(txtCycle4.Text)) ? "0" : txtCycle4.Text);
            }
            catch (Exception ex)
            {
                // Load errors are logged rather than shown, and the window stays open with
                // whatever was filled before the failure.
                clsException.ErrorLog(ex, "RotoCycle.UI.SimulationDetails", "SimulationDetails_Load", "Simulation Details Load Event");
            }
        }

        /// <summary>
        /// Making this window the application's MainWindow lets the drag handler and the report
        /// dialog's owner refer to it while it is active.
        /// </summary>
        private void SimulationDetails_Activated(object sender, EventArgs e)
        {
            System.Windows.Application.Current.MainWindow = this;
        }

        /// <summary>
        /// Title Bar Mouse down Event
        /// </summary>
        private void TitleGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so the check avoids that case.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Application.Current.MainWindow.DragMove();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Button Print Click Event
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // In the trial version only the upgrade prompt is shown and no report is produced.
                if (App.IsTrialVersion)
                {
                    UpgradeMessageBox umb = new UpgradeMessageBox("Trial version", "Upgrade to license version to use print functionality.");
                    umb.ShowDialog();
                }
                else
                {
                    //Making the default Directory
                    string contentpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Roto Cycle\Images\RotoCycle.png";
                    if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Roto Cycle\Images"))
                    {
                        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Roto Cycle\Images");
                    }
                    // The pack URI loads the image from the application's own resources.
                    BitmapImage bk = new BitmapImage(new Uri("pack://application:,,,/Resources/final.png", UriKind.RelativeOrAbsolute));
                    using (var fileStream = new System.IO.FileStream(contentpath, System.IO.FileMode.Create))
                    {
                        BitmapEncoder encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(bk));
                        encoder.Save(fileStream);
                    }

                    // The business layer builds the report data from dh and the texts kept by the
                    // load handler. If the load failed early, these arrays may still hold nulls
                    // and Period may be null.
                    DataSet ds = RotoCycle.BL.SimulationDetails.PrintSimulation(ref dh, PartsPerArms, TotalNumberParts, Period);
                    // The HTML refers to the logo through the file path written above.
                    string htmlString = RotoCycle.BL.SimulationDetails.CreateHtmlSimulation(ds, contentpath);
                                       
                    // The file name carries a timestamp to the second, so two prints within the
                    // same second target the same file.
                    string _output = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Roto Cycle\Output Reports\" + @"SimulationReport_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".pdf";
                    // The output folder is created when missing.
                    if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Roto Cycle\Output Reports"))
                    {
                        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Roto Cycle\Output Reports");                        
                    }
                    else
                    {
                        DirectoryInfo dI = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Roto Cycle\Output Reports");
                        FileInfo[] files = dI.GetFiles("*.pdf");
                        foreach (FileInfo file in files)
                        {
                            try
                            {
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "Cannot delete file",
                                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                            }
                        }
                    }
                    try
                    {
                        // Makes sure the target file exists, closing the handle at once so the
                        // converter can write to it.
                        if (!File.Exists(_output))
                        {
                            File.Create(_output).Dispose(); //Avoid locking file with 'File.Create'
                        }

                        try
                        {
                            HtmlToPdf converter = new HtmlToPdf();
                            // A conversion failure is reported and the report dialog is not
                            // opened on the empty file.
                            PdfDocument doc = converter.ConvertHtmlString(htmlString);
                            // Saving writes the converted pages to the report file, and Close
                            // releases the document once it is saved.
                            doc.Save(_output);
                            doc.Close();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Cannot generate output report");
                            return;
                        }

                        try
                        {
                            // The dialog receives the path of the saved report; its owner is this
                            // window whenever Activated has run.
                            ReportMsgBox rmsgb = new ReportMsgBox(_output);
                            rmsgb.Owner = System.Windows.Application.Current.MainWindow;
                            rmsgb.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Cannot open output report");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other file error is shown with its stack trace as the text and its
                        // message as the caption.
                        MessageBox.Show(ex.StackTrace, ex.Message);
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures outside the inner handlers, such as writing the logo image, are logged
                // instead of shown.
                clsException.ErrorLog(exception, "RotoCycle.UI.SimulationDetails", "btnPrint_Click", "Button Print Click Event");
            }
        }
        #endregion
    }

    /// <summary>
    /// Multiplies a bound numeric value by the factor given as the converter parameter; for
    /// example, value 200 with parameter 0.5 gives "100".
    /// </summary>
    [System.Windows.Data.ValueConversion(typeof(string), typeof(string))]
    public class RatioConverter : System.Windows.Markup.MarkupExtension, System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// One shared instance is created on first use, so the converter can be written directly as
        /// a markup extension in XAML.
        /// </summary>
        private static RatioConverter _instance;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is parsed with the current culture and the parameter with the invariant
            // culture. "G0" formats with the default precision for double, so fractional results
            // are kept.
            return (System.Convert.ToDouble(value) * System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture)).ToString("G0", CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only; a write-back through this converter throws.
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returns the shared instance, creating it on the first call.
            return _instance ?? (_instance = new RatioConverter());
        }
    }

    /// <summary>
    /// Chooses a grid row's background from its description text.
    /// </summary>
    public class BackgroundColorConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Rows that are not SimulationDetail_Grid objects get a plain white brush.
            Drawing.Color topColor = Drawing.Color.White;
            Drawing.Color bottomColor = Drawing.Color.White;
            // This brush only carries the start and end points into the brush that is returned.
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.StartPoint = new System.Windows.Point(0, 0);

            // Every comparison below lowercases both sides, so matching ignores case; Description
            // must be non-null.
            RotoCycle.Model.SimulationDetail_Grid SimulationDetail_Grid = value as RotoCycle.Model.SimulationDetail_Grid;
            if (SimulationDetail_Grid != null)
            {
                string localDescription = SimulationDetail_Grid.Description;
                // Held-up cycle and full-oven steps are matched by their phrases in English,
                // Italian, Spanish, German and French. A text in any other wording falls to the
                // else branch.
                if(localDescription.ToLower().Contains("- Cycle Held-up".ToLower()) || localDescription.ToLower().Contains("- Sosta Obbligata".ToLower())
                    || localDescription.ToLower().Contains("- Ciclo Retenido".ToLower()) || localDescription.ToLower().Contains("- Zyklusbehinderung".ToLower())
                    || localDescription.ToLower().Contains("- Interruption de Cycle".ToLower()) || localDescription.ToLower().Contains("PreOven time - Oven Full".ToLower())
                    || localDescription.ToLower().Contains("Temps de Pré-Four - Four Plein".ToLower()) || localDescription.ToLower().Contains("Vorheizstation - Ofen volle Leistung".ToLower())
                    || localDescription.ToLower().Contains("Tempo Attesa Forno - Sosta Obbligata da Forno Pieno".ToLower()) || localDescription.ToLower().Contains("Tiempo de Pre-Horno - Horno Lleno".ToLower()))
                {
                    // Matched rows use the same color at both ends along a vertical line, which
                    // gives a solid fill.
                    topColor = Drawing.Color.FromArgb(81, 144, 184);
                    bottomColor = Drawing.Color.FromArgb(81, 144, 184);
                    brush.EndPoint = new System.Windows.Point(0, 1);
                }
                else
                {
                    // Other rows get a left-to-right gradient between two different colors.
                    topColor = Drawing.Color.FromArgb(32, 56, 100);
                    bottomColor = Drawing.Color.FromArgb(24, 82, 120);
                    brush.EndPoint = new System.Windows.Point(1, 0);
                }
            }
            // Copies each System.Drawing channel into a WPF color, because the returned brush
            // needs System.Windows.Media colors.
            return new System.Windows.Media.LinearGradientBrush(Color.FromArgb(topColor.A, topColor.R, topColor.G, topColor.B), Color.FromArgb(bottomColor.A, bottomColor.R, bottomColor.G, bottomColor.B), brush.StartPoint, brush.EndPoint);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Turns one field of a grid row into cell text, with the field chosen by the converter
    /// parameter.
    /// </summary>
    public class GridCellTextConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not rows, and parameter names not listed below, give an empty
            // string.
            string _displayText = "";
            RotoCycle.Model.SimulationDetail_Grid SimulationDetail_Grid = value as RotoCycle.Model.SimulationDetail_Grid;
            if (SimulationDetail_Grid != null)
            {                
                // The parameter must be non-null, since ToString is called on it.
                switch (parameter.ToString())
                {
                    case "Description":
                        // Descriptions containing "Move from", in any case, are indented by four
                        // spaces.
                        if (SimulationDetail_Grid.Description.ToLower().Contains("Move from".ToLower()))
                            _displayText = "    " + SimulationDetail_Grid.Description;
                        else
                            _displayText = SimulationDetail_Grid.Description;
                        break;
                    case "Arm1":
                        // A value whose text is "0" shows as an empty cell. Others use up to one
                        // decimal place with no forced digits, so 12.34 shows as "12.3" and 5
                        // shows as "5".
                        if (SimulationDetail_Grid.Arm1.ToString().Equals("0"))
                            _displayText = "";  
                        else
                            _displayText = SimulationDetail_Grid.Arm1.ToString("#######.#");
                        break;
                    // Same blank-on-zero rule and format as Arm1.
                    case "Arm2":
                        if (SimulationDetail_Grid.Arm2.ToString().Equals("0"))
                            _displayText = "";
                        else
                            _displayText = SimulationDetail_Grid.Arm2.ToString("#######.#");
                        break;
                    // Same blank-on-zero rule and format as Arm1.
                    case "Arm3":
                        if (SimulationDetail_Grid.Arm3.ToString().Equals("0"))
                            _displayText = "";
                        else
                            _displayText = SimulationDetail_Grid.Arm3.ToString("#######.#");
                        break;
                    // Same blank-on-zero rule and format as Arm1.
                    case "Arm4":
                        if (SimulationDetail_Grid.Arm4.ToString().Equals("0"))
                            _displayText = "";
                        else
                            _displayText = SimulationDetail_Grid.Arm4.ToString("#######.#");
                        break;
                    // Time follows the same blank-on-zero rule and one-decimal format as the arm
                    // columns.
                    case "Time":
                        if (SimulationDetail_Grid.Time.ToString().Equals("0"))
                            _displayText = "";
                        else
                            _displayText = SimulationDetail_Grid.Time.ToString("#######.#");
                        break;
                    // Utilization follows the same rule, so a zero percentage leaves the cell
                    // empty.
                    case "PercentUtilization":
                        if (SimulationDetail_Grid.PercentUtilization.ToString().Equals("0"))
                            _displayText = "";
                        else
                            _displayText = SimulationDetail_Grid.PercentUtilization.ToString("#######.#");                                                                                       
                        break;                    
                }                             
            }

            return _displayText;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Gives a row's text a left margin of 15 for "Move from" steps and 5 for all other rows and
    /// non-row values.
    /// </summary>
    public class GridCellTextMarginConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            RotoCycle.Model.SimulationDetail_Grid SimulationDetail_Grid = value as RotoCycle.Model.SimulationDetail_Grid;
            if (SimulationDetail_Grid != null)
            {
                string desc = SimulationDetail_Grid.Description;
                // The match ignores case because both sides are lowercased; Description must be
                // non-null.
                if (desc.ToLower().Contains("Move from".ToLower()))
                    return new System.Windows.Thickness(15, 0, 0, 0);                
            }
            return new System.Windows.Thickness(5, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; converting back throws.
            throw new NotImplementedException();
        }
    }
}
