// Stands in for the Xamarin binding of MPAndroidChart (MikePhil.Charting); it keeps the chart's data and settings and draws nothing.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Formatter;
using MikePhil.Charting.Interfaces.Datasets;
using MikePhil.Charting.Util;

namespace MikePhil.Charting.Util
{
    /// <summary>The chart's drawing area; here it keeps only the offsets that SetViewPortOffsets sets.</summary>
    public class ViewPortHandler : Java.Lang.Object
    {
        public float OffsetLeft { get; internal set; }
        public float OffsetTop { get; internal set; }
        public float OffsetRight { get; internal set; }
        public float OffsetBottom { get; internal set; }
    }
}

namespace MikePhil.Charting.Formatter
{
    /// <summary>Turns a point's value into the text drawn over it; the device shell prints a line's values through it.</summary>
    public interface IValueFormatter
    {
        string GetFormattedValue(float _value, Entry _entry, int _dataSetIndex, ViewPortHandler _viewPortHandler);
    }

    /// <summary>Turns an axis value into its label; the device shell prints each point's x label through the x axis's one.</summary>
    public interface IAxisValueFormatter
    {
        string GetFormattedValue(float _value, AxisBase _axis);
    }
}

namespace MikePhil.Charting.Highlight
{
    /// <summary>A highlighted value of the chart: its x, its y and the index of its line.</summary>
    public class Highlight : Java.Lang.Object
    {
        public Highlight(float _x, float _y, int _dataSetIndex)
        {
            X = _x;
            Y = _y;
            DataSetIndex = _dataSetIndex;
        }

        public float X { get; }
        public float Y { get; }
        public int DataSetIndex { get; }
    }
}

namespace MikePhil.Charting.Interfaces.Datasets
{
    /// <summary>A line of a line chart as the chart and the device shell read it: its label, its points and their formatter.</summary>
    public interface ILineDataSet
    {
        string Label { get; }
        int EntryCount { get; }
        Entry GetEntryForIndex(int _index);
        IValueFormatter ValueFormatter { get; }
    }
}

namespace MikePhil.Charting.Data
{
    /// <summary>One point of a chart line: its x and y values.</summary>
    public class Entry : Java.Lang.Object
    {
        private readonly float x;
        private readonly float y;

        public Entry(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public float GetX()
        {
            return x;
        }
        public float GetY()
        {
            return y;
        }
    }

    /// <summary>A chart line: its points, its label and the look the app gives it, which is kept and not drawn.</summary>
    public class LineDataSet : Java.Lang.Object, ILineDataSet
    {
        private readonly List<Entry> values;

        public LineDataSet(IList<Entry> _yVals, string _label)
        {
            values = _yVals.ToList();
            Label = _label;
        }

        public string Label { get; }
        public int EntryCount
        {
            get
            {
                return values.Count;
            }
        }
        public int Color { get; set; }
        public int CircleColor { get; private set; }
        public float LineWidth { get; set; } = 1f;
        public float CircleRadius { get; set; } = 8f;
        public bool DrawCircleHole { get; private set; } = true;
        public bool DrawValues { get; private set; } = true;
        public int HighLightColor { get; set; }
        public int ValueTextColor { get; set; }
        public float ValueTextSize { get; set; } = 17f;
        public IValueFormatter ValueFormatter { get; set; }

        public Entry GetEntryForIndex(int _index)
        {
            return values[_index];
        }
        public void SetCircleColor(int _color)
        {
            CircleColor = _color;
        }
        public void SetDrawCircleHole(bool _enabled)
        {
            DrawCircleHole = _enabled;
        }
        public void SetDrawValues(bool _enabled)
        {
            DrawValues = _enabled;
        }
    }

    /// <summary>The lines a line chart shows.</summary>
    public class LineData : Java.Lang.Object
    {
        public LineData(IList<ILineDataSet> _dataSets)
        {
            DataSets = _dataSets.ToList();
        }

        public IList<ILineDataSet> DataSets { get; }
        public int DataSetCount
        {
            get
            {
                return DataSets.Count;
            }
        }
    }
}

namespace MikePhil.Charting.Components
{
    /// <summary>What every chart component (axis, legend) has: whether it is shown, its text size and its text colour.</summary>
    public abstract class ComponentBase : Java.Lang.Object
    {
        public bool Enabled { get; set; } = true;
        public float TextSize { get; set; } = 10f;
        public int TextColor { get; set; } = Color.Black.ToArgb();
    }

    /// <summary>An axis of the chart: the label and line settings the app gives it, kept and not drawn, and the formatter of its labels.</summary>
    public abstract class AxisBase : ComponentBase
    {
        public float Granularity { get; set; } = 1f;
        public IAxisValueFormatter ValueFormatter { get; set; }
        public bool DrawGridLines { get; private set; } = true;
        public bool DrawAxisLine { get; private set; } = true;
        public int LabelCount { get; private set; } = 6;
        public bool ForceLabels { get; private set; }
        public float? AxisMinimum { get; private set; }
        public float? AxisMaximum { get; private set; }

        public void SetDrawGridLines(bool _enabled)
        {
            DrawGridLines = _enabled;
        }
        public void SetDrawAxisLine(bool _enabled)
        {
            DrawAxisLine = _enabled;
        }
        public void SetAxisMinValue(float _min)
        {
            AxisMinimum = _min;
        }
        public void SetAxisMaxValue(float _max)
        {
            AxisMaximum = _max;
        }

        public void SetLabelCount(int _count, bool _force)
        {
            LabelCount = _count;
            ForceLabels = _force;
        }
    }

    /// <summary>The chart's x axis, with its position and its label angle.</summary>
    public class XAxis : AxisBase
    {
        /// <summary>Where the x axis is drawn.</summary>
        public enum XAxisPosition
        {
            Top,
            BottomInside
        }

        public XAxisPosition Position { get; set; } = XAxisPosition.Top;
        public float LabelRotationAngle { get; set; }
    }

    /// <summary>A y axis of the chart, on the left or on the right.</summary>
    public class YAxis : AxisBase
    {
        /// <summary>Which side of the chart a y axis is on.</summary>
        public enum AxisDependency
        {
            Left,
            Right
        }

        /// <summary>Where a y axis's labels are drawn.</summary>
        public enum YAxisLabelPosition
        {
            InsideChart
        }

        public YAxis(AxisDependency _axis)
        {
            Dependency = _axis;
        }

        public AxisDependency Dependency { get; }
        public YAxisLabelPosition LabelPosition { get; private set; }

        public void SetPosition(YAxisLabelPosition _position)
        {
            LabelPosition = _position;
        }
    }

    /// <summary>The chart's legend: its position, form and size, kept and not drawn.</summary>
    public class Legend : ComponentBase
    {
        /// <summary>Where the legend is drawn.</summary>
        public enum LegendPosition
        {
            RightOfChartInside,
            BelowChartLeft,
        }

        /// <summary>The shape drawn before each legend entry.</summary>
        public enum LegendForm
        {
            Square,
            Circle
        }

        public LegendPosition Position { get; set; } = LegendPosition.BelowChartLeft;
        public LegendForm Form { get; set; } = LegendForm.Square;
        public float FormSize { get; set; } = 8f;
    }

    /// <summary>The view shown over a highlighted value, inflated from its layout into itself.</summary>
    public abstract class MarkerView : RelativeLayout
    {
        public MarkerView(Context _context, int _layoutResource) : base(_context)
        {
            LayoutInflater.From(_context).Inflate(_layoutResource, this);
        }

        public abstract void RefreshContent(Entry _e, MikePhil.Charting.Highlight.Highlight _highlight);
        public abstract int GetXOffset(float _xpos);
        public abstract int GetYOffset(float _ypos);
    }
}

namespace MikePhil.Charting.Charts
{
    /// <summary>A line chart view: holds its lines, axes and settings; the device shell prints its values and taps them through TapValue.</summary>
    public class LineChart : ViewGroup
    {
        public LineChart(Context _context, IAttributeSet _attrs) : base(_context, _attrs) { }

        public XAxis XAxis { get; } = new XAxis();
        public YAxis AxisLeft { get; } = new YAxis(YAxis.AxisDependency.Left);
        public YAxis AxisRight { get; } = new YAxis(YAxis.AxisDependency.Right);
        public Legend Legend { get; } = new Legend();
        public ViewPortHandler ViewPortHandler { get; } = new ViewPortHandler();
        public LineData Data { get; set; }
        public MarkerView MarkerView { get; set; }
        public string Description { get; private set; }
        public bool TouchEnabled { get; private set; } = true;
        public bool DragEnabled { get; set; } = true;
        public bool ScaleXEnabled { get; set; } = true;
        public bool ScaleYEnabled { get; set; } = true;
        public bool HighlightPerDragEnabled { get; set; } = true;
        public bool HighlightPerTapEnabled { get; set; } = true;
        public bool KeepPositionOnRotation { get; set; }
        public bool DrawBorders { get; private set; }
        public float BorderWidth { get; private set; } = 1f;
        public bool DrawGridBackground { get; private set; } = true;
        public bool DrawMarkerViews { get; private set; } = true;
        public MikePhil.Charting.Highlight.Highlight[] Highlighted { get; private set; }
        public float VisibleXRangeMinimum { get; private set; }
        public float ZoomScaleX { get; private set; } = 1f;
        public float ZoomScaleY { get; private set; } = 1f;
        public float CenterX { get; private set; }
        public float CenterY { get; private set; }

        public void SetDescription(string _description)
        {
            Description = _description;
        }
        public void SetTouchEnabled(bool _enabled)
        {
            TouchEnabled = _enabled;
        }
        public void SetScaleEnabled(bool _enabled)
        {
            ScaleXEnabled = ScaleYEnabled = _enabled;
        }
        public void SetDrawBorders(bool _enabled)
        {
            DrawBorders = _enabled;
        }
        public void SetBorderWidth(float _width)
        {
            BorderWidth = _width;
        }
        public void SetDrawGridBackground(bool _enabled)
        {
            DrawGridBackground = _enabled;
        }
        public void SetDrawMarkerViews(bool _enabled)
        {
            DrawMarkerViews = _enabled;
        }
        public void HighlightValues(MikePhil.Charting.Highlight.Highlight[] _highs)
        {
            Highlighted = _highs;
        }
        public void SetVisibleXRangeMinimum(float _minXRange)
        {
            VisibleXRangeMinimum = _minXRange;
        }

        /// <summary>A finger's tap on that value of that line: highlights it and shows the marker on it; false when taps highlight nothing.</summary>
        public bool TapValue(int _dataSetIndex, int _index)
        {
            if (!TouchEnabled || !HighlightPerTapEnabled || Data == null)
                return false;
            Entry entry = Data.DataSets[_dataSetIndex].GetEntryForIndex(_index);
            var highlight = new MikePhil.Charting.Highlight.Highlight(entry.GetX(), entry.GetY(), _dataSetIndex);
            HighlightValues(new[] { highlight });
            if (DrawMarkerViews)
                MarkerView?.RefreshContent(entry, highlight);
            return true;
        }

        public void SetViewPortOffsets(float _left, float _top, float _right, float _bottom)
        {
            ViewPortHandler.OffsetLeft = _left;
            ViewPortHandler.OffsetTop = _top;
            ViewPortHandler.OffsetRight = _right;
            ViewPortHandler.OffsetBottom = _bottom;
        }

        public void ZoomAndCenter(float _scaleX, float _scaleY, float _xValue, float _yValue, YAxis.AxisDependency _axis)
        {
            ZoomScaleX = _scaleX;
            ZoomScaleY = _scaleY;
            CenterX = _xValue;
            CenterY = _yValue;
        }
    }
}
