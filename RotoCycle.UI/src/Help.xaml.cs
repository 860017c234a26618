/*
 * Help window, owned by the current main window, that shows the license number from the license
 * library. While it is active it makes itself the application's main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using LicenseValidation;

namespace RotoCycle.UI {
    /// <summary>
    /// Interaction logic for Help.xaml
    /// </summary>
    public partial class Help : MetroWindow {
        public Help() {
            InitializeComponent();
            Owner = Application.Current.MainWindow;

            txtLicenseNo.Text = ValidateLicense.GetLicenseNo();

            this.InvalidateMeasure();
        }

        private void Help_Activated(object sender, EventArgs e) {
            Application.Current.MainWindow = this;
        }

        private void TitleGrid_MouseDown(object sender, MouseButtonEventArgs e) {
            if(Mouse.LeftButton == MouseButtonState.Pressed) {
                // Drags Application.Current.MainWindow, which Help_Activated has set to this
                // window.
                Application.Current.MainWindow.DragMove();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e) {
            Close();
        }
    }
}
