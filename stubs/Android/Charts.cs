// Stand-in for the MPAndroidChart binding (MikePhil.Charting): a line chart that keeps the data
// sets, axes and description it is given, so the Device can print them; it draws nothing.
using System.Collections.Generic;
using Android.Content;

namespace MikePhil.Charting.Components
{
    public abstract class AxisBase : Java.Lang.Object
    {
        public bool DrawLabels { get; private set; } = true;
        public bool DrawGridLines { get; private set; } = true;
        public int LabelCount { get; private set; }
        public void SetDrawLabels(bool enabled) { DrawLabels = enabled; }
        public void SetDrawGridLines(bool enabled) { DrawGridLines = enabled; }
        /// <summary>
        /// The force flag is ignored here; in MPAndroidChart it makes the axis show exactly that
        /// many labels.
        /// </summary>
        public void SetLabelCount(int count, bool force) { LabelCount = count; }
    }

    public class YAxis : AxisBase { }

    public class XAxis : AxisBase
    {
        public enum XAxisPosition { Top, Bottom }
        public XAxisPosition Position { get; set; }
    }

    public class Description : Java.Lang.Object
    {
        public string Text { get; set; } = "";
    }
}

namespace MikePhil.Charting.Data
{
    public class Entry : Java.Lang.Object
    {
        public Entry(float x, float y) { X = x; Y = y; }
        public float X { get; }
        public float Y { get; }
    }

    public class LineDataSet : Java.Lang.Object, MikePhil.Charting.Interfaces.Datasets.ILineDataSet
    {
        public LineDataSet(IList<Entry> yVals, string label) { Entries = yVals; Label = label; }
        public IList<Entry> Entries { get; }
        public string Label { get; }
        public int[] Colors { get; private set; }
        public int CircleColor { get; private set; }
        public float LineWidth { get; set; }
        public void SetColors(params int[] colors) { Colors = colors; }
        public void SetCircleColor(int color) { CircleColor = color; }
    }

    public class LineData : Java.Lang.Object
    {
        public List<MikePhil.Charting.Interfaces.Datasets.ILineDataSet> DataSets { get; } = new List<MikePhil.Charting.Interfaces.Datasets.ILineDataSet>();
        public void AddDataSet(MikePhil.Charting.Interfaces.Datasets.ILineDataSet dataSet) { DataSets.Add(dataSet); }
    }
}

namespace MikePhil.Charting.Interfaces.Datasets
{
    public interface ILineDataSet { }
}

namespace MikePhil.Charting.Charts
{
    using MikePhil.Charting.Components;
    using MikePhil.Charting.Data;

    public class LineChart : Android.Views.View
    {
        public LineChart(Context context) : base(context) { }
        public LineData Data { get; set; }
        public YAxis AxisLeft { get; } = new YAxis();
        public YAxis AxisRight { get; } = new YAxis();
        public XAxis XAxis { get; } = new XAxis();
        public Description Description { get; } = new Description();
        public string NoDataText { get; private set; } = "";
        /// <summary>
        /// The animations do nothing in this stub; MPAndroidChart animates the data in along that
        /// axis for the given milliseconds.
        /// </summary>
        public void AnimateX(int durationMillis) { }
        public void AnimateY(int durationMillis) { }
        public void SetDrawBorders(bool enabled) { }
        public void SetNoDataText(string text) { NoDataText = text; }
    }
}
