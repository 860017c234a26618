// Stands in for MahApps.Metro (MetroWindow and its XAML namespace), which is not served here.

using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// A plain Window. ShowTitleBar is only kept; nothing draws a title bar of its own.
    /// </summary>
    public class MetroWindow : Window
    {
        public bool ShowTitleBar { get; set; }
    }
}
