/*
 * Serves the two patient tabs of a pager. It returns the already-built recent and all-patients
 * fragments for the tab indices defined on PatientsListViewModel, and takes each tab's title by
 * position from the given array.
 */
using Android.Support.V4.App;
using Selvolia.Mobile.Common.Core.Droid;
using Java.Lang;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class PatientsPageAdapter : BaseFragmentStatePagerAdapter
	{
		private AllPatientsFragment allPatientsFm;
		private RecentPatientsFragment recentPatientsFm;
		private readonly string[] titles;

		public PatientsPageAdapter(FragmentManager _fm, AllPatientsFragment _allPatientsFm, RecentPatientsFragment _recentPatientsFm, string[] _titles) : base(_fm)
		{
			allPatientsFm = _allPatientsFm;
			recentPatientsFm = _recentPatientsFm;
			titles = _titles;
		}

		public override ICharSequence GetPageTitleFormatted(int position)
		{
			// The titles array is indexed directly, so it must hold an entry for each of the two
			// positions.
			return new String(titles[position]);
		}

		public override int Count => 2;

		public override Android.Support.V4.App.Fragment GetItem(int position)
		{
			switch (position)
			{
				case PatientsListViewModel.TabRecents:
					return recentPatientsFm;

				case PatientsListViewModel.TabAllPatients:
					return allPatientsFm;

				// Any position other than the two tab constants yields no fragment.
				default:
					return null;
			}
		}
	}
}
