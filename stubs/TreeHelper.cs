// Stands in for MahApps.Metro's TreeHelper.FindChild, which is not served here.

using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
    public static class TreeHelper
    {
        /// <summary>
        /// Finds the first element of type T named childName anywhere below parent, or null.
        /// Both the logical tree and the visual tree are searched: a window built in code has only
        /// its logical tree until it is shown, while template parts are only in the visual tree.
        /// </summary>
        public static T FindChild<T>(this DependencyObject parent, string childName) where T : DependencyObject
        {
            return Search<T>(parent, childName, new HashSet<DependencyObject>());
        }

        /// <summary>
        /// Each element is searched once, although it may be reached through both trees.
        /// </summary>
        private static T Search<T>(DependencyObject parent, string childName, HashSet<DependencyObject> searched) where T : DependencyObject
        {
            var children = new List<DependencyObject>();
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is DependencyObject)
                    children.Add((DependencyObject)child);
            }
            if (parent is Visual)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                    children.Add(VisualTreeHelper.GetChild(parent, i));
            }

            foreach (DependencyObject child in children)
            {
                if (!searched.Add(child))
                    continue;

                FrameworkElement element = child as FrameworkElement;
                if (child is T && element != null && element.Name == childName)
                    return (T)child;

                T found = Search<T>(child, childName, searched);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
