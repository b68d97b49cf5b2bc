using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The patient's vital signs over time: one chart per vital sign measured, picked in a strip of
    /// icons; a blood pressure's chart has a line for each of its two values. Dates are drawn as
    /// days since a baseline.
    /// </summary>
    public class ConstanteChartViewModel : ViewModel
    {
        private static readonly CultureInfo French = CultureInfo.GetCultureInfo("fr-FR");

        private readonly List<(Constante Constante, List<Evenement> Values)> charts = new List<(Constante, List<Evenement>)>();
        private Constante selected;

        public ConstanteChartViewModel()
        {
            AddInitiator<TimelineViewModel>(vm => Init(vm.PatientId, vm.SelectedEventId));
        }

        public override string ScreenTitle
        {
            get
            {
                return selected?.Nom;
            }
        }

        [ListBinding(UIComponentName = "rvCharts")]
        public AppReactiveList<SelectChartItem> Charts { get; private set; }

        /// <summary>
        /// The chart picked; null when the patient has no value.
        /// </summary>
        public AppReactiveList<ChartLine> Lines { get; private set; }

        /// <summary>
        /// Opens on the chart of the entry tapped in the timeline, else on the first.
        /// </summary>
        private void Init(Guid _patientId, Guid? _eventId)
        {
            var events = Factory.DatabaseManager.GetEvenements(_patientId, e => e.Type == eEvenementType.Constante);
            foreach (Constante constante in Factory.DatabaseManager.GetConstantes())
            {
                var values = events.Where(e => e.ConstanteId == constante.ConstanteId).OrderBy(e => e.DateCreation).ToList();
                if (values.Count > 0)
                {
                    charts.Add((constante, values));
                }
            }
            Guid? openedConstanteId = events.FirstOrDefault(e => e.EvenementId == _eventId)?.ConstanteId ?? charts.FirstOrDefault().Constante?.ConstanteId;
            Charts = Factory.Binder.BuildReactiveList(charts.Select(c => new SelectChartItem { IconPath = c.Constante.Icone }), item =>
            {
                Select(Charts.IndexOf(item));
                Factory.UIHelper.SetScreenTitle(selected.Nom);
            });
            if (charts.Count > 0)
            {
                Lines = Factory.Binder.BuildReactiveList(new List<ChartLine>(), null);
                Select(charts.FindIndex(c => c.Constante.ConstanteId == openedConstanteId));
            }
        }

        /// <summary>
        /// Shows that chart's lines.
        /// </summary>
        private void Select(int _index)
        {
            for (int i = 0; i < Charts.Count; i++)
            {
                Charts[i].Selected = i == _index;
            }
            Charts.UpdateAllItemsData();
            selected = charts[_index].Constante;
            List<Evenement> values = charts[_index].Values;
            var split = values.Select(e => e.Valeur.Split('/').Select(AddConstanteViewModel.ParseValue).ToArray()).ToList();
            string[] titles = selected.ConstanteId == DatabaseManager.TensionArterielleId ? new[] { "Systolique", "Diastolique" } : new[] { selected.Nom };
            Lines.Clear();
            Lines.AddRange(titles.Select((title, n) => new ChartLine
            {
                Title = title,
                Values = values.Select((e, i) => (e, v: split[i].ElementAtOrDefault(n))).Where(p => p.v != null)
                    .Select(p => new ChartValue { DateTime = p.e.DateCreation, Value = p.v.Value }).ToList()
            }).Where(l => l.Values.Count > 0));
        }

        /// <summary>
        /// Days since the baseline.
        /// </summary>
        public float ConvertDateTimeToFloat(DateTime _dateTime, DateTime _baseline)
        {
            return (float)(_dateTime - _baseline).TotalDays;
        }

        /// <summary>
        /// To the nearest second, which a float of days keeps.
        /// </summary>
        private static DateTime ToDateTime(float _value, DateTime _baseline)
        {
            long ticks = _baseline.AddDays(_value).Ticks + TimeSpan.TicksPerSecond / 2;
            return new DateTime(ticks - ticks % TimeSpan.TicksPerSecond);
        }

        /// <summary>
        /// An axis label: the day.
        /// </summary>
        public static string ConvertFloatToStringDate(float _value, DateTime _baseline)
        {
            return ToDateTime(_value, _baseline).ToString("dd/MM", French);
        }

        /// <summary>
        /// A value as written in French, with up to two decimals.
        /// </summary>
        public static string GetFormattedValue(float _value)
        {
            return _value.ToString("0.##", French);
        }

        public string GetMarkerViewTime(DateTime _baseline, float _value)
        {
            return ToDateTime(_value, _baseline).ToString("HH:mm", French);
        }

        public string GetMarkerViewDate(DateTime _baseline, float _value)
        {
            return ToDateTime(_value, _baseline).ToString("dd/MM/yyyy", French);
        }

        /// <summary>
        /// The horizontal zoom that shows the month up to the last value, or all values when they
        /// span less (the axis runs a day beyond the first and the last).
        /// </summary>
        public float GetProperZoom(float _minX, float _maxX, DateTime _baseline)
        {
            DateTime last = _baseline.AddDays(_maxX);
            float month = (float)(last - last.AddMonths(-1)).TotalDays;
            return Math.Max(1f, (_maxX - _minX + 2f) / month);
        }
    }

    /// <summary>
    /// A chart of the strip, shown by its vital sign's icon.
    /// </summary>
    public class SelectChartItem
    {
        public string IconPath { get; set; }
        public bool Selected { get; set; }
    }

    /// <summary>
    /// A line of the chart: a vital sign's values (or one of a blood pressure's two) under its title.
    /// </summary>
    public class ChartLine
    {
        public string Title { get; set; }
        public List<ChartValue> Values { get; set; }
    }

    /// <summary>
    /// A point of a chart line: a value and when it was measured.
    /// </summary>
    public class ChartValue
    {
        public DateTime DateTime { get; set; }
        public float Value { get; set; }
    }
}
