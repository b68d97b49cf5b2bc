/*
 * The patients list's two tabs share this base. Each tab inflates the f_patients layout and keeps
 * its list, empty placeholder and loading bar in public fields that FindFragmentViews fills from
 * the view it is given. The two concrete tabs differ only by their view model (every patient, or
 * the recent ones) and are built through their NewInstance.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// A tab of the patients list.
    /// </summary>
    public abstract class PatientsFragment<TView, TViewModel> : FragmentBase<TView, TViewModel>
        where TView : PatientsFragment<TView, TViewModel>
        where TViewModel : PatientsFragmentViewModel, new()
    {
        /// <summary>
        /// These stay null until FindFragmentViews has run on the inflated view, so nothing may use
        /// them before.
        /// </summary>
        public RecyclerView rvPatients;
        public TextView vEmptyPlaceHolder;
        public ProgressBar pbLoading;

        protected override int LayoutRessourceId
        {
            get
            {
                return Resource.Layout.f_patients;
            }
        }

        /// <summary>
        /// Each id must exist in f_patients; FindViewById returns null for an id the view does not
        /// contain.
        /// </summary>
        protected override void FindFragmentViews(View _view)
        {
            rvPatients = _view.FindViewById<RecyclerView>(Resource.Id.rvPatients);
            vEmptyPlaceHolder = _view.FindViewById<TextView>(Resource.Id.vEmptyPlaceHolder);
            pbLoading = _view.FindViewById<ProgressBar>(Resource.Id.pbLoading);
        }
    }

    /// <summary>
    /// The patients list's tab of every patient.
    /// </summary>
    public class AllPatientsFragment : PatientsFragment<AllPatientsFragment, AllPatientsViewModel>
    {
        /// <summary>
        /// The tab's content comes entirely from AllPatientsViewModel, given as the type argument,
        /// so the factory only has to construct it.
        /// </summary>
        public static AllPatientsFragment NewInstance()
        {
            return new AllPatientsFragment();
        }
    }

    /// <summary>
    /// The patients list's tab of the patients with entries these last days.
    /// </summary>
    public class RecentPatientsFragment : PatientsFragment<RecentPatientsFragment, RecentPatientsViewModel>
    {
        public static RecentPatientsFragment NewInstance()
        {
            return new RecentPatientsFragment();
        }
    }
}
