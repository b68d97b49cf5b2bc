/*
 * Ties ReportViewModel to the shared report adapter; every list behavior comes from
 * BaseReportAdapter, since nothing is overridden.
 */
using Android.Views;
using Selvolia.Mobile.Common.Core.Droid;
using System.Collections;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class ReportAdapter : BaseReportAdapter<ReportViewModel>
	{
		public ReportAdapter(LayoutInflater _inflater, IList _items, ReportViewModel _vm) : base(_inflater, _items, _vm) { }
	}
}
