using System;
using System.Windows;
using System.Windows.Media;

namespace RotoCycle.UI.UI
{
    /// <summary>
    /// A ring that fills clockwise from the top as Value goes from 0 to 100 (per cent).
    /// </summary>
    public class CircularProgressBar : FrameworkElement
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(CircularProgressBar),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Draws the grey track, then the done part over it. An arc whose end meets its start
        /// draws nothing, so 100 and above draw the whole ring instead.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            const double thickness = 10;
            double radius = (Math.Min(ActualWidth, ActualHeight) - thickness) / 2;
            Point center = new Point(ActualWidth / 2, ActualHeight / 2);
            Pen track = new Pen(Brushes.LightGray, thickness);
            Pen done = new Pen(Brushes.SteelBlue, thickness);

            drawingContext.DrawEllipse(null, track, center, radius, radius);
            if (Value >= 100)
            {
                drawingContext.DrawEllipse(null, done, center, radius, radius);
            }
            else if (Value > 0)
            {
                double angle = Value / 100.0 * 2 * Math.PI;
                Point start = new Point(center.X, center.Y - radius);
                Point end = new Point(center.X + radius * Math.Sin(angle), center.Y - radius * Math.Cos(angle));

                StreamGeometry arc = new StreamGeometry();
                using (StreamGeometryContext context = arc.Open())
                {
                    context.BeginFigure(start, false, false);
                    context.ArcTo(end, new Size(radius, radius), 0, Value > 50, SweepDirection.Clockwise, true, false);
                }
                drawingContext.DrawGeometry(null, done, arc);
            }
        }
    }
}
