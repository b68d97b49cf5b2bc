/*
 * Displays the a_receive_patient_illustration layout and exposes its btGo frame and tvwExplanation
 * text as public fields, filled in by FindActivityViews. The class attaches no click or text
 * handling to them itself.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.OS;
using App.Core.ViewModels;
using Com.Miguelcatalan.Materialsearchview;
using I18NPortable;
using ReactiveUI;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Support.V4.View;




namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ReceivePatientIllustrationActivity : NotMainActivity<ReceivePatientIllustrationActivity, ReceivePatientIllustrationViewModel>
    {
        public FrameLayout btGo;

        public AppCompatTextView tvwExplanation;

        protected override int LayoutRessourceId => Resource.Layout.a_receive_patient_illustration;

        protected override void FindActivityViews()
        {
            btGo = FindViewById<FrameLayout>(Resource.Id.btGo);
            tvwExplanation = FindViewById<AppCompatTextView>(Resource.Id.tvwExplanation);
        }
    }
}
