// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart and its parts: only the
// members PCAT calls. Mono's own assembly throws NotImplementedException in BeginInit,
// ChartAreas.Add and Points.AddXY, so a form holding a chart can't be created there. This chart
// keeps its areas, legends and series with their points, and draws nothing.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// A chart control that holds its data and draws nothing.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public ChartColorPalette Palette { get; set; }

#pragma warning disable CS0067 // Raised by hit testing of drawn points; nothing is drawn here.
        public event EventHandler<ToolTipEventArgs> GetToolTipText;
#pragma warning restore CS0067

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ChartAreaCollection : Collection<ChartArea> { }

    public class LegendCollection : Collection<Legend> { }

    /// <summary>The series of a chart; Add(name) creates and adds one.</summary>
    public class SeriesCollection : Collection<Series>
    {
        public Series Add(string name)
        {
            Series series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    /// <summary>An axis; NaN bounds mean automatic.</summary>
    public class Axis
    {
        public string Title { get; set; } = string.Empty;
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class Series
    {
        public string Name { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>Adds a point and returns its index.</summary>
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = new[] { yValue } });
            return Count - 1;
        }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
    }

    public class ToolTipEventArgs : EventArgs
    {
        public ToolTipEventArgs(HitTestResult result) { HitTestResult = result; }

        public HitTestResult HitTestResult { get; }
        public string Text { get; set; } = string.Empty;
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; }
        public Series Series { get; set; }
        public int PointIndex { get; set; } = -1;
    }

    public enum ChartElementType { Nothing, DataPoint }

    public enum ChartColorPalette { None, Bright }
}
