/*
 * Defines shared pieces of the Simulation window: a compiled pattern that matches runs of
 * non-digit characters, and a nested type that holds a year and a value.
 */
using System.Windows;
using RotoCycle.UI.Controls;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MessageBox = System.Windows.MessageBox;
using RotoCycle.Model;
using RotoCycle.Helper;
using RotoCycle.BL;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace RotoCycle.UI
{
    /// <summary>
    /// Interaction logic for Simulation.xaml
    /// </summary>
    public partial class Simulation : MetroWindow
    {

        #region "Variables"

        /// <summary>
        /// Matches one or more characters that are not ASCII digits, so any text containing such a
        /// run gives a match.
        /// </summary>
        static readonly Regex _regex = new Regex("[^0-9]+");

        #endregion

        /// <summary>
        /// Holds one year and one value, with a parameterless constructor so instances can be built
        /// and then filled through the setters.
        /// </summary>
        public class MyData
        {
            public MyData() { }

            public int Year { get; set; }
            public double Value { get; set; }
        }
    }
}
