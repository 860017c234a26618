/*
 * Start window: shows the license number, or hides the license panel for a trial according to
 * App.IsTrialVersion. It opens the simulation window modally, runs a circular progress animation
 * from 0 to 100 whenever it is activated, and can be dragged by its title area.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using RotoCycle.UI.UI;
using RotoCycle.Model;
using RotoCycle.Helper;
using System.ComponentModel;
using System.Threading;
using LicenseValidation;

namespace RotoCycle.UI {
    /// <summary>
    /// Interaction logic for Begin.xaml
    /// </summary>
    public partial class Begin : Window {
        Simulation frm = null;
        public int sec = 0;
        /// <summary>
        /// The same DataHolder instance is passed to every Simulation opened from this window.
        /// </summary>
        DataHolder dh = new DataHolder();
        DispatcherTimer dispatcherTimer = new DispatcherTimer();

        public Begin() {
            InitializeComponent();

            if(App.IsTrialVersion) {
                LicenseStack.Visibility = System.Windows.Visibility.Hidden;
            }
            else {
                txtLicenseNo.Text = ValidateLicense.GetLicenseNo();
            }
        }

        static void run() { }

        private void btnClose_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void btnSimulation_Click(object sender, RoutedEventArgs e) {
            // ShowDialog blocks until the simulation closes. An exception thrown while it runs is
            // logged and not rethrown.
            frm = new Simulation(dh);
            try {
                frm.ShowDialog();

            }
            catch(Exception ex) {
                clsException.ErrorLog(ex, "RotoCycle.UI.Begin", "btnSimulation_Click", "Button Simulation Click Event");

            }
        }

        private void Begin_Loaded(object sender, RoutedEventArgs e) {

        }

        private void TitleGrid_MouseDown(object sender, MouseButtonEventArgs e) {
            // DragMove throws unless the left button is down, hence the check. It moves this window.
            if(Mouse.LeftButton == MouseButtonState.Pressed) {
                DragMove();
            }
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e) {
        }

        private void Begin_Closing(object sender, CancelEventArgs e) {
        }

        /// <summary>
        /// Runs on the UI thread each time the window is activated. Invoke at Background priority
        /// lets pending rendering run before each step, and Sleep(12) spaces the 101 steps over at
        /// least about 1.2 seconds. Because Invoke is synchronous, the captured i is read at its
        /// current value.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e) {
            int i = 0;

            while(i <= 100) {
                CircularProgressBar1.Dispatcher.Invoke(new Func<int>(() => CircularProgressBar1.Value = i), System.Windows.Threading.DispatcherPriority.Background);
                lbl_CountDownTime.Text = i.ToString() + " %";

                Thread.Sleep(12);

                i++;
            }
        }
    }
}
