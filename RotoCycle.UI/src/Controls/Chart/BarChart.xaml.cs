using System.Windows.Controls;

namespace RotoCycle.UI.Controls.Chart
{
    /// <summary>
    /// One bar per item of ItemsSource, side by side. Each item gives its Name, shown under the
    /// bar, and its ActionValue, a use in per cent that is the bar's height in pixels and is shown
    /// above it.
    /// </summary>
    public partial class BarChart : ItemsControl
    {
        public BarChart()
        {
            InitializeComponent();
        }
    }
}
