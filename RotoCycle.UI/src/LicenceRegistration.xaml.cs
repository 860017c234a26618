/*
 * A WPF window that shows this machine's registration and license values, copies them to the
 * clipboard, and activates a license from a chosen .rtclic file. Only the constructor that takes
 * header text hooks Loaded, which sets the title and height and fills both text boxes from
 * LicenseValidation.ValidateLicense. Import copies the file into a Licenses folder under the
 * application base directory, calls Activate_License, and reads the expiry from the returned
 * table. It then either sets IsActivated and closes the window, or shows an error title and
 * shrinks the window. The title text drives both row visibility and window height.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Data;
using System.Reflection;
using MahApps.Metro.Controls;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for LicenceRegistration.xaml
    /// </summary>
    public partial class LicenceRegistration : MetroWindow
    {
        /// <summary>
        /// Builds the XAML only and doesn't hook Loaded, so the title, height and key boxes keep
        /// whatever the XAML gives them.
        /// </summary>
        public LicenceRegistration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only btnCopyLicFile_Click sets this to true, when an accepted license has zero or more
        /// days left, so callers can read it after the window closes.
        /// </summary>
        public bool IsActivated = false;

        /// <summary>
        /// Held until Loaded, because the title control is written in MyWindow_Loaded rather than
        /// in the constructor.
        /// </summary>
        private string _headerText = "";
        public LicenceRegistration(string HeaderText)
        {
            this.InitializeComponent();
            // The handler fills the title and keys once the window loads; _headerText is assigned
            // on the next line but is only read by that handler.
            this.Loaded += new System.Windows.RoutedEventHandler(MyWindow_Loaded);
            _headerText = HeaderText;
        }
        /// <summary>
        /// Only an exact, case-sensitive title "License Registration" gives the row an auto height;
        /// any other title, such as "Invalid license file", collapses it to zero.
        /// </summary>
        private void ShowHideRow()
        {
            if (txtTitle.Text.Equals("License Registration"))
            {
                RowToHide.Height = new GridLength(1, GridUnitType.Auto);
            }
            else
            {
                RowToHide.Height = new GridLength(0);
            }
        }

        /// <summary>
        /// Uses the same title test as ShowHideRow: a match gives MaxHeight and anything else gives
        /// MinHeight, so txtTitle.Text must be set before calling this.
        /// </summary>
        private void SetHight()
        {
            if (txtTitle.Text.Equals("License Registration"))
            {
                this.Height = this.MaxHeight;
            }
            else
            {
                this.Height = this.MinHeight;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void MyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // TitleGrid_MouseDown drags Application.Current.MainWindow, so making this window the
            // main window lets that drag move this window.
            Application.Current.MainWindow = this;
            try
            {
                txtTitle.Text = _headerText;
                // The height is chosen from the title assigned just above.
                SetHight();
                //Get registration Key
                txtRegistrationKey.Text = LicenseValidation.ValidateLicense.GetRegistrationNo();
                //Get license Key
                txtLicenseNumber.Text = LicenseValidation.ValidateLicense.GetLicenseNo();
                
            }
            catch (Exception ex)
            {
                // Any failure in the title or key lookups is only shown as a message, and the
                // window stays open with the fields filled so far.
                MessageBox.Show(ex.Message);
            }
        }

        private void TitleGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, so other buttons are ignored.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                Application.Current.MainWindow.DragMove();
            }
        }

        private void btnCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            // The license-number box is labelled "Device ID" in the copied text, with the
            // registration key on the second line.
            string txt = "Device ID: " + txtLicenseNumber.Text.Trim() + Environment.NewLine +
                         "Registration Key: " + txtRegistrationKey.Text.Trim();
            try
            {
                // If SetText throws, SetDataObject is tried next; only when both fail is the first
                // exception logged together with both values.
                Clipboard.SetText(txt);
            }
            catch (Exception ex)
            {
                try
                {
                    Clipboard.SetDataObject(txt);
                }
                catch (Exception)
                {
                    Helper.clsException.ErrorLog(ex, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "License Number: " + txtLicenseNumber.Text.Trim() + "Registration Key: " + txtRegistrationKey.Text.Trim());
                }
            }
        }

        /// <summary>
        /// The import runs in order: pick the file, copy it into Licenses, activate, check the
        /// expiry date, then either finish the activation or undo the copy.
        /// </summary>
        private void btnCopyLicFile_Click(object sender, RoutedEventArgs e)
        {
            string ExpiryDate = "";
            int iYear, iMonth, iDay;
            bool IsLicensed = false;
            bool IsValidLicense = false;
            bool IsActivationSucceded = false;
            string fileName = "";
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            // Restricts the dialog to .rtclic files; cancelling the dialog skips all of the work
            // below.
            ofd.Filter = "License File (*.rtclic)| *.rtclic";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // These null-exception ErrorLog calls with numbered markers trace how far the
                // import got.
                Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "btnCopyLicFile_Click 1");
                //Get the path of specified file
                string filePath = ofd.FileName;
                fileName = Path.GetFileName(filePath);
                Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "btnCopyLicFile_Click 2");
                //Copy file from selected file path to license folder.
                string flieDestination = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Licenses"),fileName);

                if (!Directory.Exists(Path.GetDirectoryName(flieDestination)))
                {
                    try
                    {
                        Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "btnCopyLicFile_Click 3");
                        Directory.CreateDirectory(Path.GetDirectoryName(flieDestination));
                        Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "btnCopyLicFile_Click 4");
                    }
                    catch (Exception ex)
                    {
                        Helper.clsException.ErrorLog(ex, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "CreateDirectory :" + Directory.CreateDirectory(Path.GetDirectoryName(flieDestination)));
                    }
                }
                try
                {
                    Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "btnCopyLicFile_Click 5");
                    // The copy overwrites any file of the same name; a failure is only logged, and
                    // activation is still attempted below.
                    System.IO.File.Copy(filePath, flieDestination, true);
                    Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "btnCopyLicFile_Click 6");
                }
                catch (Exception ex)
                {
                    Helper.clsException.ErrorLog(ex, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "File.Copy from " + filePath + " to " + flieDestination);
                }
                // Activate_License reports through the ref flags, and its returned table supplies
                // LicExpiryDate in the first row.
                DataTable dtActivationResponse = LicenseValidation.ValidateLicense.Activate_License(ref IsLicensed, ref IsValidLicense, ref IsActivationSucceded);
                Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "btnCopyLicFile_Click 7");
                // If the license is not valid, nothing further happens: no message, the title is
                // unchanged, and the copied file stays in Licenses.
                if (IsValidLicense)
                {
                    Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "License File Found");
                    // A valid file that is not licensed, or that gives a null or empty table,
                    // falls to "Invalid license file".
                    if (IsLicensed && dtActivationResponse != null && dtActivationResponse.Rows.Count > 0)
                    {
                        ExpiryDate = dtActivationResponse.Rows[0]["LicExpiryDate"].ToString();
                        // The expiry text is read by position: the first four characters are the
                        // year, the next two the month and the next two the day; a shorter or
                        // non-numeric value throws here.
                        iYear = Convert.ToInt32(ExpiryDate.Substring(0, 4));
                        iMonth = Convert.ToInt32(ExpiryDate.Substring(4, 2));
                        iDay = Convert.ToInt32(ExpiryDate.Substring(6, 2));

                        DateTime ld = new DateTime(iYear, iMonth, iDay);
                        // Both sides are midnight dates, so days is a whole number: zero on the
                        // expiry day and negative after it.
                        double days = (ld - DateTime.Now.Date).TotalDays;
                        Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "DaysLeft:" + days);
                        if (days == 0)
                        {
                            Controls.CommonMessagebox comm = new Controls.CommonMessagebox("License about to expire", "Reminder! Your license expires today.");
                            comm.ShowDialog();
                        }
                        else if (days <= 30 && days > 0)
                        {
                            // Only 1, 2 or 3 days left shows a warning; 4 to 30 days pass without
                            // a message despite the outer range.
                            if ((days == 1 || days == 2 || days == 3))
                            {
                                Controls.CommonMessagebox comm = new Controls.CommonMessagebox("License about to expire", "Your license will expire in " + days.ToString() + " day(s)!"
                                                                                            + Environment.NewLine + Environment.NewLine + "Your program will stop working after " + ld.ToShortDateString() + "."
                                                                                            + Environment.NewLine + "Please renew your license.");
                                comm.ShowDialog();
                            }
                        }

                        // Zero or more days left activates, including licenses with more than 30
                        // days left; a negative count only changes the title.
                        if (days < 0)
                            txtTitle.Text = "License has been expired";
                        else
                            IsActivated = true;
                    }
                    else
                    {
                        txtTitle.Text = "Invalid license file";
                    }

                    if (IsActivated)
                    {
                        //Delete "LicenseType.txt" file
                        string strLicName = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Licenses"), "LicenseType.txt");
                        // Only the folder is checked before deleting; File.Delete does not throw
                        // when the file itself is missing.
                        if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(strLicName)))
                        {
                            System.IO.File.Delete(strLicName);
                        }

                        Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "License Activated:" + IsActivated);

                        try
                        {
                            // This deletes the user's original selected file, not the copy in
                            // Licenses; a failure is only logged.
                            System.IO.File.Delete(filePath);
                            Helper.clsException.ErrorLog(null, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "btnCopyLicFile_Click 8");
                        }
                        catch (Exception ex)
                        {
                            Helper.clsException.ErrorLog(ex, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                                                     System.Reflection.MethodInfo.GetCurrentMethod().Name, "File.Delete from " + filePath);
                        }
                        Controls.CommonMessagebox comm = new Controls.CommonMessagebox("License activated", "License activated successfully.");
                        comm.ShowDialog();
                        // Passing nulls is fine here because btnClose_Click does not use its
                        // arguments.
                        btnClose_Click(null ,null);
                    }
                    else
                    {
                        // The title now holds an error message, so the row collapses and the
                        // height drops to MinHeight.
                        ShowHideRow();
                        SetHight();
                        //Delete copied license file from Licenses folder.
                        try
                        {
                            // Removes the copy so a rejected or expired file does not stay in
                            // Licenses; any error is ignored.
                            System.IO.File.Delete(flieDestination);
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
        }

       
    }
}
