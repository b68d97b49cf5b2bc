/*
 * Plots the readings of one or more constantes as lines on an MPAndroidChart LineChart, with the
 * rvCharts list laid out beside it. OnCreate finds both views, SetupChart styles the chart and
 * arranges both for the current orientation, then GenerateCharts turns ViewModel.Lines into
 * datasets and runs again on every Lines.Changed event. Dates become x values as offsets from one
 * shared baseline kept in the static XAxisValueFormatter.Baseline, which the axis labels and the
 * tap marker read back through the view model. Rotation does not recreate the activity, so
 * OnConfigurationChanged only redoes the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Widget;
using App.Core.ViewModels;
using Java.Lang;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Formatter;
using MikePhil.Charting.Interfaces.Datasets;
using MikePhil.Charting.Util;
using Selvolia.Mobile.Common.Droid;
using Orientation = Android.Content.Res.Orientation;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	[Activity(ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class ConstanteChartActivity : NotMainActivity<ConstanteChartActivity, ConstanteChartViewModel>
	{
		#region Views

		LineChart Chart;
		/// <summary>
		/// rvCharts and RvCharts both hold the view with id rvCharts: the public one is set in
		/// FindActivityViews, the private one in OnCreate, and only RvCharts is used for layout
		/// here.
		/// </summary>
		public RecyclerView rvCharts;
		RecyclerView RvCharts;

		#endregion

		#region Constructors

		public ConstanteChartActivity()
		{
		}

		#endregion

		#region Overrides

		protected override int LayoutRessourceId => Resource.Layout.a_constante_chart;

		/// <summary>
		/// Chart and RvCharts must be found before SetupChart, which sets their layout parameters
		/// through SetupOrientation. When Lines is null the chart stays empty and no update
		/// subscription is made.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			Chart = FindViewById<LineChart>(Resource.Id.lcConstante);
            RvCharts = FindViewById<RecyclerView>(Resource.Id.rvCharts);
            SetupChart();

            if (ViewModel.Lines != null)
            {
                GenerateCharts();

                // Each Changed notification rebuilds every dataset from scratch rather than
                // patching the chart.
                ViewModel.Lines.Changed
                    .Subscribe(_ => GenerateCharts());
            }
		}

        /// <summary>
        /// The ConfigChanges attribute keeps the activity alive across rotation, so this is where
        /// the chart and list are moved to their new places.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            SetupOrientation(newConfig.Orientation);
        }

        protected override void FindActivityViews()
        {
            rvCharts = FindViewById<RecyclerView>(Resource.Id.rvCharts);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Portrait makes rvCharts a 56dp-high, full-width horizontal strip above the chart and
        /// gives it the 4dp elevation; landscape makes it a 56dp-wide, full-height vertical column
        /// to the chart's left and hands the elevation back to the action bar. A width or height of
        /// -1 is MATCH_PARENT.
        /// </summary>
        private void SetupOrientation(Orientation orientation)
        {
            if (orientation == Orientation.Portrait)
            {
                Chart.XAxis.LabelRotationAngle = -22.5f;
                var layoutParamsRv = (RelativeLayout.LayoutParams)RvCharts.LayoutParameters;
                    
                layoutParamsRv.Height = 56.DpToPx();
                layoutParamsRv.Width = -1;
                RvCharts.LayoutParameters = layoutParamsRv;
                RvCharts.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal,
                    false));
                RvCharts.SetPadding(8.DpToPx(), 0, 8.DpToPx(), 0);

                ViewCompat.SetElevation(RvCharts, DimensionHelper.DpToPx(4));
                AppCompat.SupportActionBar.Elevation = 0;

                var layoutParamsChart = (RelativeLayout.LayoutParams) Chart.LayoutParameters;
                // An anchor of 0 removes a rule, so the chart drops its RightOf link and sits
                // below the strip; both rules are set each time because the previous orientation
                // may have left either one.
                layoutParamsChart.AddRule(LayoutRules.RightOf, 0);
                layoutParamsChart.AddRule(LayoutRules.Below, Resource.Id.rvCharts);
                Chart.LayoutParameters = layoutParamsChart;
            }
            else
            {
                Chart.XAxis.LabelRotationAngle = 0;

                var layoutParamsRv = (RelativeLayout.LayoutParams) RvCharts.LayoutParameters;
                layoutParamsRv.Width = 56.DpToPx();
                layoutParamsRv.Height = -1;
                RvCharts.LayoutParameters = layoutParamsRv;
                RvCharts.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical,
                    false));
                RvCharts.SetPadding(0, 0, 0, 0);

                ViewCompat.SetElevation(RvCharts, 0);
                AppCompat.SupportActionBar.Elevation = DimensionHelper.DpToPx(4);

                var layoutParamsChart = (RelativeLayout.LayoutParams)Chart.LayoutParameters;
                layoutParamsChart.AddRule(LayoutRules.RightOf, Resource.Id.rvCharts);
                layoutParamsChart.AddRule(LayoutRules.Below, 0);
                Chart.LayoutParameters = layoutParamsChart;
            }
        }

        /// <summary>
        /// Allows horizontal drag and pinch zoom only, hides the right axis, and draws the labels
        /// of both axes inside the plot with zero viewport offsets, so the lines fill the whole
        /// view. X labels go through XAxisValueFormatter to show dates, and a granularity of 1
        /// keeps them at least one x unit apart. Tapping a point highlights it and shows
        /// ValueMarkerView.
        /// </summary>
        private void SetupChart()
        {
            Chart.SetDescription("");
            Chart.SetTouchEnabled(true);
            Chart.DragEnabled = true;
            Chart.SetScaleEnabled(true);
            Chart.ScaleXEnabled = true;
            Chart.ScaleYEnabled = false;
            Chart.SetDrawBorders(false);
            Chart.SetBorderWidth(0);

            Chart.AxisRight.Enabled = false;

            Chart.XAxis.Position = XAxis.XAxisPosition.BottomInside;
            Chart.XAxis.TextSize = 16;
            Chart.XAxis.TextColor = ContextCompat.GetColor(this, Resource.Color.gray);
            Chart.XAxis.SetDrawGridLines(false);
            Chart.XAxis.SetDrawAxisLine(false);
            Chart.XAxis.SetLabelCount(5, false);
            Chart.XAxis.Granularity = 1f;
            Chart.XAxis.ValueFormatter = new XAxisValueFormatter();

            Chart.AxisLeft.TextSize = 16;
            Chart.AxisLeft.SetPosition(YAxis.YAxisLabelPosition.InsideChart);
            Chart.AxisLeft.TextColor = ContextCompat.GetColor(this, Resource.Color.gray);
            Chart.AxisLeft.SetDrawGridLines(false);
            Chart.AxisLeft.SetDrawAxisLine(false);
            Chart.AxisLeft.Granularity = 1f;

            Chart.Legend.Position = Legend.LegendPosition.RightOfChartInside;
            Chart.Legend.Form = Legend.LegendForm.Circle;
            Chart.Legend.TextSize = 12;
            Chart.Legend.FormSize = 12;

            Chart.SetDrawGridBackground(false);
            Chart.HighlightPerDragEnabled = false;
            Chart.HighlightPerTapEnabled = true;

            Chart.SetPadding(0,0,0,0);
            Chart.SetViewPortOffsets(0f, 0f, 0f, 0f);
            Chart.SetDrawMarkerViews(true);
            Chart.MarkerView = new ValueMarkerView(this);

            Chart.KeepPositionOnRotation = true;

            // Applies the layout for the orientation the activity starts in; later changes arrive
            // through OnConfigurationChanged.
            SetupOrientation(Resources.Configuration.Orientation);
            Chart.Invalidate();
        }

        /// <summary>
        /// Rebuilds the whole chart from ViewModel.Lines, one LineDataSet of (x from date, value)
        /// entries per line, the first blue and every later one green. For two lines spanning x 30
        /// to 90 and 45 to 120, the axis runs from 29 to 121 and the view is zoomed and centred on
        /// 120, the latest reading. With no lines the loop never runs and both bounds stay at -1.
        /// </summary>
        void GenerateCharts()
        {
            var lineDataSets = new List<ILineDataSet>();
            float minXLabel = -1;
            float maxXLabel = -1;

            foreach (var line in ViewModel.Lines)
            {
                var entries = new List<Entry>();
                // First() throws on a line with no values. The baseline is one month before the
                // earliest first reading of all lines, so every x value is positive. All lines
                // share this baseline, which labels and markers use too.
                var baseDate = ViewModel.Lines.Min(l => l.Values.First().DateTime).AddMonths(-1);
                // The baseline is recomputed and stored on each pass but has the same value every
                // time, and it is set before any entry of the line is converted.
                XAxisValueFormatter.Baseline = baseDate.Date;
                foreach (var chartValue in line.Values)
                {
                    entries.Add(new Entry(ViewModel.ConvertDateTimeToFloat(chartValue.DateTime, XAxisValueFormatter.Baseline), chartValue.Value));
                }
                // The smallest first x and largest last x over all lines set the axis bounds and
                // zoom.
                minXLabel = lineDataSets.Count == 0 ? entries.First().GetX() : System.Math.Min(minXLabel, entries.First().GetX());
                maxXLabel = lineDataSets.Count == 0 ? entries.Last().GetX() : System.Math.Max(maxXLabel, entries.Last().GetX());

                var dataSet = new LineDataSet(entries, line.Title);
                dataSet.Color = ContextCompat.GetColor(this, lineDataSets.Count == 0 ? Resource.Color.as_blue : Resource.Color.as_green);
                dataSet.SetCircleColor(dataSet.Color);
                dataSet.LineWidth = 1;
                dataSet.CircleRadius = 5;
                dataSet.SetDrawCircleHole(false);
                dataSet.HighLightColor = ContextCompat.GetColor(this, Resource.Color.as_blue_light);

                dataSet.SetDrawValues(true);
                dataSet.ValueTextColor = dataSet.Color;
                dataSet.ValueTextSize = 12;
                dataSet.ValueFormatter = new YAxisValueFormatter();

                lineDataSets.Add(dataSet);
                
            }

            var data = new LineData(lineDataSets);
            // The legend appears only when there is more than one line to tell apart.
            Chart.Legend.Enabled = ViewModel.Lines.Count > 1;

            Chart.XAxis.SetAxisMinValue(minXLabel - 1f);
            Chart.XAxis.SetAxisMaxValue(maxXLabel + 1f);
            // Clears any highlight so the marker does not stay on a point from the old data.
            Chart.HighlightValues(null);

            Chart.Data = data;
            Chart.Invalidate();

            // At least 5 x units must stay visible, which limits how far the user can zoom in; the
            // starting x zoom comes from GetProperZoom over the data span, with the y scale kept
            // at 1.
            Chart.SetVisibleXRangeMinimum(5f);
            Chart.ZoomAndCenter(ViewModel.GetProperZoom(minXLabel, maxXLabel, XAxisValueFormatter.Baseline), 1f, maxXLabel, 0, YAxis.AxisDependency.Left);
            
        }

        #endregion

        #region Inner Classes

        /// <summary>
        /// Formats the value text drawn at each point, not the axis labels, through the view model.
        /// </summary>
        private class YAxisValueFormatter : Java.Lang.Object, IValueFormatter
        {
            public string GetFormattedValue(float value, Entry entry, int dataSetIndex,
                ViewPortHandler viewPortHandler)
            {
                return ConstanteChartViewModel.GetFormattedValue(value);
            }
        }


        /// <summary>
        /// Turns an x value back into a date label. Baseline is static, so every instance shares
        /// it, and GenerateCharts must set it before the chart draws.
        /// </summary>
        private class XAxisValueFormatter : Java.Lang.Object, IAxisValueFormatter
        {
            public static DateTime Baseline { get; set; }

            public string GetFormattedValue(float value, AxisBase axis)
            {
                return ConstanteChartViewModel.ConvertFloatToStringDate(value, Baseline);
            }

            public int DecimalDigits => 0;
        }

        private class ValueMarkerView : MarkerView
        {
            TextView TvValue { get; set; }
            TextView TvTime { get; set; }
            TextView TvDate { get; set; }
            ConstanteChartActivity Instance { get; set; }

            public ValueMarkerView(ConstanteChartActivity _instance) : base(_instance, Resource.Layout.i_chart_marker)
            {
                TvValue = FindViewById<TextView>(Resource.Id.tvValue);
                TvTime = FindViewById<TextView>(Resource.Id.tvTime);
                TvDate = FindViewById<TextView>(Resource.Id.tvDate);
                Instance = _instance;
            }

            /// <summary>
            /// Shifting left by half its own width centres the marker over the point.
            /// </summary>
            public override int GetXOffset(float xpos)
            {
                return -Width / 2;
            }

            /// <summary>
            /// The marker normally sits 6dp below the point and flips above it when it would run
            /// past the chart's bottom edge. Example: with a chart 500px high, a marker 80px high
            /// and a point at 450px, 530 &gt; 500, so it is drawn above with a 6dp gap.
            /// </summary>
            public override int GetYOffset(float ypos)
            {
                if (ypos + Height > Instance.Chart.Height)
                {
                    return -(Height + 6.DpToPx());
                }

                return 6.DpToPx();
            }

            /// <summary>
            /// Time and date come from the same shared baseline used to build the x values, so they
            /// match the tapped reading.
            /// </summary>
            public override void RefreshContent(Entry e, MikePhil.Charting.Highlight.Highlight highlight)
            {
                TvValue.Text = e.GetY().ToString() ?? "";
                var xValue = e.GetX();
                TvTime.Text = Instance.ViewModel.GetMarkerViewTime(XAxisValueFormatter.Baseline, xValue);
                TvDate.Text = Instance.ViewModel.GetMarkerViewDate(XAxisValueFormatter.Baseline, xValue);
            }
        }
        #endregion
    }
}
