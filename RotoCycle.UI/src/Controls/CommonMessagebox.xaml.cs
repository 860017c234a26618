using System.Windows;

namespace RotoCycle.UI.Controls
{
    /// <summary>
    /// A message with an OK button. Shown with ShowDialog, OK or Escape closes it.
    /// </summary>
    public partial class CommonMessagebox : Window
    {
        public CommonMessagebox(string title, string message)
        {
            InitializeComponent();
            Title = title;
            txtMessage.Text = message;
        }
    }
}
