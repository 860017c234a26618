using System.Windows;

namespace RotoCycle.UI.UI
{
    /// <summary>
    /// Tells where the report PDF was written. The path is in a read-only text box, so it can be
    /// copied.
    /// </summary>
    public partial class ReportMsgBox : Window
    {
        public ReportMsgBox(string reportPath)
        {
            InitializeComponent();
            txtReportPath.Text = reportPath;
        }
    }
}
