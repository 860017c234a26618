/*
 * Starts the WPF program. A startup handler merges a language resource dictionary picked by a
 * saved setting, asks the license library for the license state, and then shows a reminder, the
 * registration form or the simulation window. With no license file, the installation date sets a
 * 30-day trial. With one license file, its expiry date drives the reminders and the expired path,
 * and with several the process exits. Date strings from the library are read as yyyyMMdd through
 * fixed substrings, and Restart shuts this instance down and launches the same assembly again.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using RotoCycle.Helper;
using LicenseValidation;
using RotoCycle.UI.Controls;

namespace RotoCycle.UI {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// Scratch date parts shared by both date parses in the startup handler; each parse
        /// overwrites all three before building a DateTime.
        /// </summary>
        int month, day, year;
        public static string totalNumberOfparts { get; set; }
        public static int Counter { get; set; }
        /// <summary>
        /// These three flags are filled in through ref by ValidateLicense.Activate_License before
        /// any of them is read.
        /// </summary>
        private bool bIsValidLicFile = false;
        private bool bIsLicenseFileFound = false;
        private bool bIsMultipleLicenseFileFound = false;
        private string HeaderText = "";
        private string expDate = "";
        /// <summary>
        /// Static so other windows can read it (Begin hides its license panel with it). It is set
        /// true only while trial days remain or on the trial's last day.
        /// </summary>
        public static bool IsTrialVersion { get; set; }
        private LicenceRegistration frm = null;

        void Application_Startup_old(object sender, StartupEventArgs e) {
            try {
                // A message box closed before the simulation window opens must not end the
                // program, so it ends only when the simulation window is closed.
                ShutdownMode = ShutdownMode.OnExplicitShutdown;
                // The chosen dictionary is merged into the application resources, so resource
                // lookups resolve against the selected language file.
                ResourceDictionary dict = new ResourceDictionary();

                // An unknown or empty setting falls back to English, the same as "en".
                switch(RotoCycle.UI.Properties.Settings.Default.Langauge) {
                    case "de":
                        dict.Source = new Uri(@"..\Langauges\German.xaml", UriKind.Relative);
                        break;
                    case "fr":
                        dict.Source = new Uri(@"..\Langauges\French.xaml", UriKind.Relative);
                        break;
                    case "es":
                        dict.Source = new Uri(@"..\Langauges\Spanish.xaml", UriKind.Relative);
                        break;
                    case "it":
                        dict.Source = new Uri(@"..\Langauges\Italian.xaml", UriKind.Relative);
                        break;
                    case "en":
                        dict.Source = new Uri(@"..\Langauges\English.xaml", UriKind.Relative);
                        break;
                    default:
                        dict.Source = new Uri(@"..\Langauges\English.xaml", UriKind.Relative);
                        break;
                }

                Application.Current.Resources.MergedDictionaries.Add(dict);

                clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "Application_Startup 1");

                // Returns the license details as a DataTable and sets the three flags. The table
                // is read only when exactly one valid file was found.
                DataTable dtDetails = ValidateLicense.Activate_License(ref bIsValidLicFile, ref bIsLicenseFileFound, ref bIsMultipleLicenseFileFound);

                if(bIsLicenseFileFound == false) //trial version
                {
                    string installationDate = ValidateLicense.GetInstallationDate();

                    // installationDate is read as yyyyMMdd: characters 0-3 are the year, 4-5 the
                    // month and 6-7 the day. A shorter string throws and lands in the catch below.
                    year = Convert.ToInt32(installationDate.Substring(0, 4));
                    month = Convert.ToInt32(installationDate.Substring(4, 2));
                    day = Convert.ToInt32(installationDate.Substring(6, 2));

                    DateTime installation = new DateTime(year, month, day);

                    // Days of trial left: an install 10 days ago gives 30 - 10 = 20. Both dates
                    // are midnight values, so the result is a whole number, which the exact ==
                    // tests below depend on.
                    double extraDays = (30.0 - (DateTime.Now.Date - installation).TotalDays);

                    // An install made today gives 30 and is still a trial. An install 30 days ago
                    // gives 0 and falls to the else branch.
                    if((extraDays <= 30.0) && (extraDays > 0.0)) {
                        IsTrialVersion = true;

                        // The reminder shows only when 1, 2 or 3 days remain; for example, an
                        // install 28 days ago gives 2.
                        if((extraDays == 1.0) || (extraDays == 2.0) || (extraDays == 3.0)) {
                            CommonMessagebox msg = new CommonMessagebox("Trial version about to expire", "Your trial version will expire in " + extraDays.ToString() + " day(s)!" + Environment.NewLine + Environment.NewLine + "Your program will stop working after " + installation.AddDays(30).ToShortDateString() + "." + Environment.NewLine + "Please upgrade to license version.");
                            msg.ShowDialog();
                        }
                    }


                    else {
                        // The expiry day still runs as a trial. A negative value (over 30 days
                        // ago), or a value above 30 (install date in the future), leaves
                        // IsTrialVersion false, so with no license file the flow reaches the
                        // registration form below.
                        if(extraDays == 0.0) {
                            CommonMessagebox msg = new CommonMessagebox("Trial version about to expire", "Reminder! Your trial version expires today. Please upgrade to license version.");
                            msg.ShowDialog();

                            IsTrialVersion = true;
                        }
                    }
                   
                }

                // Reached both for a licensed install and for a trial that has run out.
                if(IsTrialVersion == false) {
                    if(bIsLicenseFileFound == true) {
                        clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "Application_Startup 1.1");

                        if(bIsMultipleLicenseFileFound == true) {
                            clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "Multiple license files found.");

                            CommonMessagebox msg = new CommonMessagebox("Multiple license files", "Multiple license files found." + Environment.NewLine + "Please delete invalid or expired files.");
                            msg.ShowDialog();

                            // Environment.Exit ends the process at once, so nothing after it in
                            // this handler runs.
                            Environment.Exit(0);
                        }
                        else {
                            // An invalid flag, a null table or an empty table all lead to the
                            // invalid-file form in the else branch.
                            if(bIsValidLicFile && dtDetails != null && dtDetails.Rows.Count > 0) {
                                clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "Application_Startup 2");

                                // Only the first row's LicExpiryDate is used, in the same yyyyMMdd
                                // layout as the installation date.
                                expDate = dtDetails.Rows[0]["LicExpiryDate"].ToString();

                                year = Convert.ToInt32(expDate.Substring(0, 4));
                                month = Convert.ToInt32(expDate.Substring(4, 2));
                                day = Convert.ToInt32(expDate.Substring(6, 2));

                                DateTime licExpired = new DateTime(year, month, day);

                                // Expiry minus today: expiry on the 15th with today the 12th gives
                                // 3, which shows a reminder. Today the 11th gives 4, which shows
                                // none.
                                double daysleft = (licExpired - DateTime.Now.Date).TotalDays;

                                clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "DaysLeft:" + daysleft.ToString());

                                if(daysleft == 0.0) {
                                    CommonMessagebox msg = new CommonMessagebox("License about to expire", "Reminder! Your license expires today.");
                                    msg.ShowDialog();
                                }
                                else {
                                    if((daysleft <= 30.0) && (daysleft > 0.0)) {
                                        if((daysleft == 1.0) || (daysleft == 2.0) || (daysleft == 3.0)) {
                                            CommonMessagebox msg = new CommonMessagebox("License about to expire", "Your license will expire in " + daysleft + " day(s)!" + Environment.NewLine + Environment.NewLine + "Your program will stop working after " + licExpired.ToShortDateString() + "."
                                                + Environment.NewLine + "Please renew your license.");
                                            msg.ShowDialog();
                                        }
                                    }
                                }

                                // Past expiry, the renewal form is shown and the process exits
                                // whatever the form returns. Unlike the registration path below,
                                // this path has no restart.
                                if(daysleft < 0.0) {
                                    HeaderText = "License Expiration / Renewal";
                                    frm = new LicenceRegistration(HeaderText);
                                    clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "License has been expired");
                                    frm.ShowDialog();
                                    Environment.Exit(0);
                                }
                                    

                                clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "Application_Startup 3");
                            }
                            else {
                                HeaderText = "Invalid license file";
                                frm = new LicenceRegistration(HeaderText);
                                clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "Invalid license file");
                                frm.ShowDialog();
                                Environment.Exit(0);
                            }
                        }
                    }
                    else {
                        HeaderText = "License Registration";
                        frm = new LicenceRegistration(HeaderText);
                        clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "License File Not Found");
                        frm.ShowDialog();

                        // A successful activation calls Restart, which asks this instance to shut
                        // down and starts a new process; otherwise the process ends.
                        if(frm.IsActivated == true)
                            Restart();
                        else
                            Environment.Exit(0);
                    }
                }

                clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "Application_Startup 1");

                // ShowDialog blocks until the simulation window closes. Shutdown then ends the
                // program, since OnExplicitShutdown does not end it when windows close.
                Simulation simulation = new Simulation();

                simulation.ShowDialog();
                Shutdown();

            }
            catch(Exception ex) {
                // Any failure in the steps above, such as a malformed date string, is logged and
                // its message shown. The handler does not call Shutdown on this path.
                clsException.ErrorLog(ex, "RotoCycle.UI.App", "Application_Startup", "");
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Loads the language dictionary in the same way and shows the simulation window with no
        /// license check. It neither sets ShutdownMode nor calls Shutdown itself.
        /// </summary>
        void Application_Startup_New(object sender, StartupEventArgs e) {
            try {
                ResourceDictionary dict = new ResourceDictionary();

                switch(RotoCycle.UI.Properties.Settings.Default.Langauge) {
                    case "de":
                        dict.Source = new Uri(@"..\Langauges\German.xaml", UriKind.Relative);
                        break;
                    case "fr":
                        dict.Source = new Uri(@"..\Langauges\French.xaml", UriKind.Relative);
                        break;
                    case "es":
                        dict.Source = new Uri(@"..\Langauges\Spanish.xaml", UriKind.Relative);
                        break;
                    case "it":
                        dict.Source = new Uri(@"..\Langauges\Italian.xaml", UriKind.Relative);
                        break;
                    case "en":
                        dict.Source = new Uri(@"..\Langauges\English.xaml", UriKind.Relative);
                        break;
                    default:
                        dict.Source = new Uri(@"..\Langauges\English.xaml", UriKind.Relative);
                        break;
                }

                Application.Current.Resources.MergedDictionaries.Add(dict);

                clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup", "Application_Startup 1");

                Simulation frm = new Simulation();

                frm.ShowDialog();
            }
            catch(Exception ex) {
                clsException.ErrorLog(ex, "RotoCycle.UI.App", "Application_Startup", "");
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each step is wrapped separately, so a failed Shutdown is logged and the new process is
        /// still launched.
        /// </summary>
        private static void Restart() {
            try {
                // close your application
                System.Windows.Application.Current.Shutdown();
            }
            catch(Exception ex) {
                clsException.ErrorLog(ex, "RotoCycle.UI.App", "Restart", "Application.Current.Shutdown()");
            }

            try {

                // Launches the file of the assembly that holds the application's resources, so the
                // program starts again from its own binary.
                System.Diagnostics.Process.Start(System.Windows.Application.ResourceAssembly.Location);
            }
            catch(Exception ex) {
                clsException.ErrorLog(ex, "RotoCycle.UI.App", "Restart", "System.Diagnostics.Process.Start(" + System.Windows.Application.ResourceAssembly.Location + ")");
            }
        }
    }
}
