/*
 * Form for entering a new treatment: text fields for name, dosage, quantity, form and note, three
 * time-of-day toggles and seven weekday icons. OnCreate binds the view model's Morning, Noon and
 * Evening flags to AnimateButton and binds each weekday image path to its ImageView. The options
 * menu offers a save action that calls ViewModel.Save. The ActivityResumed flag, kept by OnResume
 * and OnPause, decides whether toggle changes are animated or applied at once. FindActivityViews
 * must assign the overlay views and weekday ImageViews before the binding callbacks use them.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Animation;

using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class NewTreatmentActivity : ManageReturnActivity<NewTreatmentActivity, NewTreatmentViewModel>
    {
        private const int MENU_SAVE = 1;

        /// <summary>
        /// True only between OnResume and OnPause. It starts false, so binding values delivered
        /// during OnCreate set visibility directly, without an animation.
        /// </summary>
        private bool ActivityResumed;

        public AppCompatEditText etName;
        public AppCompatEditText etDosage;
        public AppCompatEditText etQuantity;
        public AppCompatEditText etForme;
        public AppCompatEditText etNote;

        private View vMorningSelected;
        private View vNoonSelected;
        private View vEveningSelected;

        public FrameLayout vMorning;
        public FrameLayout vNoon;
        public FrameLayout vEvening;

        private ImageView ivMonday;
        private ImageView ivTuesday;
        private ImageView ivWednesday;
        private ImageView ivThursday;
        private ImageView ivFriday;
        private ImageView ivSaturday;
        private ImageView ivSunday;

        public FrameLayout flMonday;
        public FrameLayout flTuesday;
        public FrameLayout flWednesday;
        public FrameLayout flThursday;
        public FrameLayout flFriday;
        public FrameLayout flSaturday;
        public FrameLayout flSunday;

        public AppTextView tvAllDays;

        protected override int LayoutRessourceId => Resource.Layout.a_treatment_new;

        /// <summary>
        /// Text passed to the ManageReturnActivity base as the details of its back message.
        /// </summary>
        protected override string BackMessageDetails => "ce traitement";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Each toggle's overlay view is shown or hidden to match the bound flag. AnimateButton
            // chooses between a reveal animation and an immediate change.
            BuildBinding<bool>(x => x.Morning, b => AnimateButton(vMorningSelected, b));
            BuildBinding<bool>(x => x.Noon, b => AnimateButton(vNoonSelected, b));
            BuildBinding<bool>(x => x.Evening, b => AnimateButton(vEveningSelected, b));

            // The third lambda is a predicate that lets only non-null paths through, so
            // Resource.Drawable.Resolve is never handed null. The resolved drawable id is then
            // applied with SetImageResourceSafe.
            BuildBinding<string>(x => x.MondayImagePath, res => ivMonday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            BuildBinding<string>(x => x.TuesdayImagePath, res => ivTuesday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            BuildBinding<string>(x => x.WednesdayImagePath, res => ivWednesday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            BuildBinding<string>(x => x.ThursdayImagePath, res => ivThursday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            BuildBinding<string>(x => x.FridayImagePath, res => ivFriday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            BuildBinding<string>(x => x.SaturdayImagePath, res => ivSaturday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            BuildBinding<string>(x => x.SundayImagePath, res => ivSunday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // ShowAsAction.IfRoom puts the done icon in the app bar when space allows and in the
            // overflow menu otherwise.
            IMenuItem saveItem = menu.Add(0, MENU_SAVE, 0, "save".Translate());
            saveItem.SetIcon(Resource.Drawable.ic_action_done);
            saveItem.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Check the selected menu item
            switch (item.ItemId)
            {
                case MENU_SAVE:
                    ViewModel.Save();
                    // Returning true consumes the event; any other id goes to the base handler.
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Set after base.OnResume, so AnimateButton animates only once the activity is in the
            // foreground.
            ActivityResumed = true;
        }

        protected override void OnPause()
        {
            base.OnPause();

            ActivityResumed = false;
        }

        /// <summary>
        /// Shows or hides a selection overlay. On Lollipop or later, while the activity is resumed,
        /// it runs a 100 ms circular reveal from the view's centre. For an 80-pixel-wide view, the
        /// radius grows from 0 to 40 when selected and shrinks from 40 to 0 when not. Otherwise,
        /// including below API 21 where CreateCircularReveal is unavailable, visibility is set at
        /// once.
        /// </summary>
        private void AnimateButton(View button, bool selected)
        {
            if (ActivityResumed && Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // The view must be visible while the animation runs, even when hiding, or the
                // shrinking circle would not be seen.
                button.Visibility = ViewStates.Visible;
                Animator circularReveal = ViewAnimationUtils.CreateCircularReveal(button, button.Width / 2, button.Height / 2, selected ? 0 : button.Width / 2, selected ? button.Width / 2 : 0);
                circularReveal.SetDuration(100);
                // Final visibility is applied when the animation ends. Invisible, rather than
                // Gone, keeps the overlay's space in the layout.
                circularReveal.AnimationEnd += (sender, e) => { button.Visibility = selected ? ViewStates.Visible : ViewStates.Invisible; };
                circularReveal.Start();
            }
            else
            {
                button.Visibility = selected ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        protected override void FindActivityViews()
        {
            etName = (AppCompatEditText)FindViewById(Resource.Id.etName);
            etDosage = (AppCompatEditText)FindViewById(Resource.Id.etDosage);
            etQuantity = (AppCompatEditText)FindViewById(Resource.Id.etQuantity);
            etForme = (AppCompatEditText)FindViewById(Resource.Id.etForme);
            etNote = (AppCompatEditText)FindViewById(Resource.Id.etNote);

            vMorning = (FrameLayout)FindViewById(Resource.Id.vMorning);
            vNoon = (FrameLayout)FindViewById(Resource.Id.vNoon);
            vEvening = (FrameLayout)FindViewById(Resource.Id.vEvening);

            flMonday = (FrameLayout)FindViewById(Resource.Id.flMonday);
            flTuesday = (FrameLayout)FindViewById(Resource.Id.flTuesday);
            flWednesday = (FrameLayout)FindViewById(Resource.Id.flWednesday);
            flThursday = (FrameLayout)FindViewById(Resource.Id.flThursday);
            flFriday = (FrameLayout)FindViewById(Resource.Id.flFriday);
            flSaturday = (FrameLayout)FindViewById(Resource.Id.flSaturday);
            flSunday = (FrameLayout)FindViewById(Resource.Id.flSunday);

            tvAllDays = (AppTextView)FindViewById(Resource.Id.tvAllDays);

            // These overlays and the weekday ImageViews below are the targets of the OnCreate
            // bindings. They must be found here, or AnimateButton and SetImageResourceSafe have no
            // views to act on.
            vMorningSelected = FindViewById(Resource.Id.vMorningSelected);
            vNoonSelected = FindViewById(Resource.Id.vNoonSelected);
            vEveningSelected = FindViewById(Resource.Id.vEveningSelected);

            ivMonday = FindViewById<ImageView>(Resource.Id.ivMonday);
            ivTuesday = FindViewById<ImageView>(Resource.Id.ivTuesday);
            ivWednesday = FindViewById<ImageView>(Resource.Id.ivWednesday);
            ivThursday = FindViewById<ImageView>(Resource.Id.ivThursday);
            ivFriday = FindViewById<ImageView>(Resource.Id.ivFriday);
            ivSaturday = FindViewById<ImageView>(Resource.Id.ivSaturday);
            ivSunday = FindViewById<ImageView>(Resource.Id.ivSunday);
        }
    }
}
