/*
 * Screen showing a single block of text. It binds one AppCompatTextView from the a_text_display
 * layout, with TextDisplayViewModel as its view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class TextDisplayActivity: NotMainActivity<TextDisplayActivity, TextDisplayViewModel>
    {
        public AppCompatTextView tvwDisplayedText;

        protected override int LayoutRessourceId => Resource.Layout.a_text_display;

        protected override void FindActivityViews()
        {
            tvwDisplayedText = FindViewById<AppCompatTextView>(Resource.Id.tvwDisplayedText);
        }
    }
}
