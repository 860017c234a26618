/*
 * Declares a class holding no fields and no methods.
 */
using System.Windows;

namespace RotoCycle.Helper
{
    public class FindControlHelper
    {
        /// <summary>
        /// Constructor performs no initialization.
        /// </summary>
        public FindControlHelper()
        { }
    }
}
