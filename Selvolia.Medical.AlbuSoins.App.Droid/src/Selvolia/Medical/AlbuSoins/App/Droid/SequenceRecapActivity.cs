using Android.App;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// The screen that lists the entries of the routine being named.
    /// </summary>
    [Activity]
    public class SequenceRecapActivity : NotMainActivity<SequenceRecapActivity, SequenceRecapViewModel>
    {
        public RecyclerView rvTimeline;

        protected override int LayoutRessourceId
        {
            get
            {
                return Resource.Layout.a_sequence_recap;
            }
        }

        protected override void FindActivityViews()
        {
            rvTimeline = FindViewById<RecyclerView>(Resource.Id.rvTimeline);
        }
    }
}
