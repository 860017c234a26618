using System.Windows;

namespace RotoCycle.UI.Controls
{
    /// <summary>
    /// A question with Yes and No buttons, shown with ShowDialog. IsSimulation tells the caller
    /// whether Yes was chosen; No or Escape leaves it false.
    /// </summary>
    public partial class MessageBoxWith2buttons : Window
    {
        public bool IsSimulation { get; private set; }

        public MessageBoxWith2buttons(string title, string message)
        {
            InitializeComponent();
            Title = title;
            txtMessage.Text = message;
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            IsSimulation = true;
            Close();
        }
    }
}
