/*
 * Supplies a WPF value converter that ignores the bound value and returns a new vertical gradient
 * brush, red at the top through yellow and green to blue at the bottom, on every call.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace Calculator
{
    public class ConvertToBrush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LinearGradientBrush scaleBrush = new LinearGradientBrush();

// Define the brush's direction.
            scaleBrush.StartPoint = new Point(0, 0);
            scaleBrush.EndPoint = new Point(0, 1);
// Add gradient stops.
            scaleBrush.GradientStops.Add(new GradientStop(Colors.Red, 0.0));
            // With stops at 0.25 and 0.75, the middle half of the height blends from yellow to
            // green.
            scaleBrush.GradientStops.Add(new GradientStop(Colors.Yellow, 0.25));
            scaleBrush.GradientStops.Add(new GradientStop(Colors.Green, 0.75));
            scaleBrush.GradientStops.Add(new GradientStop(Colors.Blue, 1.0));
            return scaleBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back throws on any call.
            throw new NotImplementedException();
        }
    }
}
