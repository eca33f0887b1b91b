// Stand-in for the WPF Toolkit's Chart and ColumnSeries (System.Windows.Controls.DataVisualization.Toolkit),
// which no package registry here serves. It holds only the members that PeriodsPage uses.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Holds its series as its own children, so that they inherit its DataContext, and lays them
    /// over each other.
    /// </summary>
    public class Chart : ItemsControl
    {
        public Chart()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));
        }

        public ItemCollection Series
        {
            get { return Items; }
        }
    }

    /// <summary>
    /// Draws one column per item of ItemsSource: its height from the item's DependentValuePath
    /// value, against the largest one, and its caption from its IndependentValuePath value.
    /// </summary>
    public class ColumnSeries : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(ColumnSeries),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string IndependentValuePath { get; set; }
        public string DependentValuePath { get; set; }
        public string Title { get; set; }

        private static object ValueOf(object item, string path)
        {
            return item.GetType().GetProperty(path).GetValue(item, null);
        }

        private FormattedText Text(string text)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 11, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            FormattedText title = Text(Title ?? "");
            drawingContext.DrawText(title, new Point(0, 0));
            if (ItemsSource == null)
                return;
            object[] items = ItemsSource.Cast<object>().ToArray();
            if (items.Length == 0)
                return;
            double[] values = items.Select(item => Convert.ToDouble(ValueOf(item, DependentValuePath), CultureInfo.InvariantCulture)).ToArray();
            double max = Math.Max(values.Max(), 1);
            double width = ActualWidth / items.Length;
            double bottom = ActualHeight - title.Height;
            double space = Math.Max(bottom - title.Height, 0);
            for (int i = 0; i < items.Length; i++)
            {
                double height = Math.Max(values[i], 0) / max * space;
                drawingContext.DrawRectangle(Brushes.SteelBlue, null, new Rect(i * width + width / 8, bottom - height, width * 3 / 4, height));
                FormattedText caption = Text(Convert.ToString(ValueOf(items[i], IndependentValuePath), CultureInfo.InvariantCulture));
                drawingContext.DrawText(caption, new Point(i * width + (width - caption.Width) / 2, bottom));
            }
        }
    }
}
