using System.Windows;

namespace RotoCycle.UI.UI
{
    /// <summary>
    /// Asks whether to close the program. Yes shuts the application down; No or Escape only
    /// closes this box.
    /// </summary>
    public partial class CloseAppMsgBox : Window
    {
        public CloseAppMsgBox()
        {
            InitializeComponent();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
