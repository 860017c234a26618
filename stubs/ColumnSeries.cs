// Stands in for ColumnSeries of the WPF Toolkit charting package, which is not served here.

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Only declared by the UI (fields CL0 to CL5); it has no members.
    /// </summary>
    public class ColumnSeries
    {
    }
}
