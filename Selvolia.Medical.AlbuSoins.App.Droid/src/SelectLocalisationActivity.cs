/*
 * Lets the user pick a wound location on a body figure that can be turned between front and back.
 * OnCreate binds the view model's ManIsFront flag to AnimateMan, which swaps the figure drawable
 * and switches which of the two selected-side labels shows. Two animators and a first-run flag are
 * shared between calls. This lets a new turn cancel one still running, and lets the first call set
 * the state without animating.
 */
using Android.App;
using Android.Animation;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content.Res;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using I18NPortable;
using Selvolia.Medical.Object.Data;
using Selvolia.Medical.AlbuSoins.Core;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SelectLocalisationActivity: BackingResultActivity<SelectLocalisationActivity, SuiviPlaiesLocationViewModel>
    {
        /// <summary>
        /// False until AnimateMan has run once. The first call only sets the final drawable and
        /// label visibility, and every later call animates.
        /// </summary>
        private bool FirstAnimationDone = false;
        /// <summary>
        /// Kept across calls so that a new call can tell whether the previous turn is still running
        /// and cancel it.
        /// </summary>
        private Animator animReveal;
        private Animator animHide;

        public AppCompatImageView ivMan;
        public AppCompatTextView tvFront;
        public AppCompatTextView tvBack;
        public AppCompatTextView tvFrontSelected;
        public AppCompatTextView tvBackSelected;
        public AppCompatEditText etDetail;
        public AppCompatTextView vLocationLeft;
        public AppCompatTextView vLocationRight;
        public AppCompatEditText etLocation;
        public FrameLayout vLocationFront;
        public FrameLayout vLocationBack;
        public AppCompatImageView ivDelete;
   
        /// <summary>
        /// Containers for body regions on the figure; this class only looks them up.
        /// </summary>
        public FrameLayout vManHead;
        public FrameLayout vManEpauleDroite;
        public FrameLayout vManEpauleGauche;
        public FrameLayout vManBrasDroit;
        public FrameLayout vManBrasGauche;
        public FrameLayout vManAvantBrasDroit;
        public FrameLayout vManAvantBrasGauche;
        public FrameLayout vManMainDroite;
        public FrameLayout vManMainGauche;
        public FrameLayout vManTorse;
        public FrameLayout vManAbdomen;
        public FrameLayout vManHanche;
        public FrameLayout vManCuisseDroite;
        public FrameLayout vManCuisseGauche;
        public FrameLayout vManJambeDroite;
        public FrameLayout vManJambeGauche;
        public FrameLayout vManPiedDroit;
        public FrameLayout vManPiedGauche;


        /// <summary>
        /// Each change of ManIsFront notified through BuildBinding calls AnimateMan with the view
        /// model's current value.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Bindings
            BuildBinding<bool>(x => x.ManIsFront, () => { AnimateMan(ViewModel.ManIsFront); });
        }

        private void AnimateMan(bool toFront)
        {
            // Because && binds tighter than ||, this reads as "either animator exists and is
            // running". The end handlers are removed before cancelling because Animator.Cancel
            // also raises AnimationEnd. Left attached, that event would hide a label the new turn
            // is about to show.
            if (animReveal != null && animReveal.IsRunning || animHide != null && animHide.IsRunning)
            {
                animHide.AnimationEnd -= OnAnimToFrontEnded;
                animHide.AnimationEnd -= OnAnimToBackEnded;
                animReveal?.Cancel();
                animHide?.Cancel();
            }
            
            if (FirstAnimationDone)
            {
                // After the first call the figure turns through a side view. A one-shot two-frame
                // drawable shows man_left (to front) or man_right (to back) for 200 ms, then the
                // target view for 100 ms, and stays on that last frame.
                AnimationDrawable rocketAnimation = new AnimationDrawable();
                rocketAnimation.OneShot = true;
                rocketAnimation.AddFrame(ResourcesCompat.GetDrawable(Resources, toFront ? Resource.Drawable.man_left : Resource.Drawable.man_right, null), 200);
                rocketAnimation.AddFrame(ResourcesCompat.GetDrawable(Resources, toFront ? Resource.Drawable.man_front : Resource.Drawable.man_back, null), 100);
                ivMan.SetImageDrawable(rocketAnimation);
                rocketAnimation.Start();
            } else
            {
                ivMan.SetImageDrawable(ResourcesCompat.GetDrawable(Resources, toFront ? Resource.Drawable.man_front : Resource.Drawable.man_back, null));
            }
            
            // Circular reveal needs API 21 (Lollipop), so older devices and the first call take
            // the plain visibility switch below.
            if (FirstAnimationDone && Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                if (toFront)
                {
                    // Worked case, with both labels 200 px wide and 60 px high: the front label
                    // grows from its right-edge middle (200, 30) with radius 0 to 200. At the same
                    // time the back label shrinks from its left-edge middle (0, 30) with radius
                    // 200 to 0. Both stay visible until animHide ends.
                    animReveal = ViewAnimationUtils.CreateCircularReveal(tvFrontSelected, tvFront.Width, tvFront.Height / 2, 0, tvFront.Width);
                    animHide = ViewAnimationUtils.CreateCircularReveal(tvBackSelected, 0, tvBack.Height / 2, tvBack.Width, 0);
                    tvFrontSelected.Visibility = ViewStates.Visible;
                    tvBackSelected.Visibility = ViewStates.Visible;
                    // Only animHide gets an end handler. When it finishes, the shrunk label is set
                    // to Gone and the revealed one stays Visible.
                    animHide.AnimationEnd += OnAnimToFrontEnded;
                    animReveal.Start();
                    animHide.Start();
                } else
                {
                    // Mirror of the front case: the back label grows from its left-edge middle,
                    // and the front label shrinks toward its right-edge middle.
                    animReveal = ViewAnimationUtils.CreateCircularReveal(tvBackSelected, 0, tvBack.Height / 2, 0, tvBack.Width);
                    animHide = ViewAnimationUtils.CreateCircularReveal(tvFrontSelected, tvFront.Width, tvFront.Height / 2, tvFront.Width, 0);
                    tvBackSelected.Visibility = ViewStates.Visible;
                    tvFrontSelected.Visibility = ViewStates.Visible;
                    animHide.AnimationEnd += OnAnimToBackEnded;
                    animReveal.Start();
                    animHide.Start();
                }
            } else
            {
                // Without animation exactly one selected label is visible, matching toFront.
                if (toFront)
                {
                    tvFrontSelected.Visibility = ViewStates.Visible;
                    tvBackSelected.Visibility = ViewStates.Gone;
                } else
                {
                    tvFrontSelected.Visibility = ViewStates.Gone;
                    tvBackSelected.Visibility = ViewStates.Visible;
                }
            }

            // Set after the whole switch, so the first call itself never animates.
            FirstAnimationDone = true;
        }

        /// <summary>
        /// Each handler hides the label that was shrinking, leaving only the target side's label
        /// visible.
        /// </summary>
        private void OnAnimToBackEnded(object sender, System.EventArgs e) { tvFrontSelected.Visibility = ViewStates.Gone; }
        private void OnAnimToFrontEnded(object sender, System.EventArgs e) { tvBackSelected.Visibility = ViewStates.Gone; }

        protected override int LayoutRessourceId { get { return Resource.Layout.a_suivi_plaies_location; } }

        /// <summary>
        /// The id 601 is not checked in this class. Saving happens in the SaveAction override,
        /// which hands it to the view model.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Validate
            menu.Add(0, 601, 0, "OK").SetShowAsActionFlags(ShowAsAction.Always);

            // Default
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Override of the base save hook; it only delegates to the view model's Save.
        /// </summary>
        protected override void SaveAction()
        {
            ViewModel.Save();
        }

        protected override void FindActivityViews()
        {
            ivMan = FindViewById<AppCompatImageView>(Resource.Id.ivMan);
            tvFront = FindViewById<AppCompatTextView>(Resource.Id.tvLocationFront);
            tvBack = FindViewById<AppCompatTextView>(Resource.Id.tvLocationBack);
            tvFrontSelected = FindViewById<AppCompatTextView>(Resource.Id.tvLocationFrontSelected);
            tvBackSelected = FindViewById<AppCompatTextView>(Resource.Id.tvLocationBackSelected);
            etDetail = FindViewById<AppCompatEditText>(Resource.Id.etDetail);
            vLocationLeft = FindViewById<AppCompatTextView>(Resource.Id.vLocationLeft);
            vLocationRight = FindViewById<AppCompatTextView>(Resource.Id.vLocationRight);
            etLocation = FindViewById<AppCompatEditText>(Resource.Id.etLocation);
            vLocationFront = FindViewById<FrameLayout>(Resource.Id.vLocationFront);
            vLocationBack = FindViewById<FrameLayout>(Resource.Id.vLocationBack);
            ivDelete = FindViewById<AppCompatImageView>(Resource.Id.ivDelete);

            vManHead = FindViewById<FrameLayout>(Resource.Id.vManHead);
            vManEpauleDroite = FindViewById<FrameLayout>(Resource.Id.vManEpauleDroite);
            vManEpauleGauche = FindViewById<FrameLayout>(Resource.Id.vManEpauleGauche);
            vManBrasDroit = FindViewById<FrameLayout>(Resource.Id.vManBrasDroit);
            vManBrasGauche = FindViewById<FrameLayout>(Resource.Id.vManBrasGauche);
            vManAvantBrasDroit = FindViewById<FrameLayout>(Resource.Id.vManAvantBrasDroit);
            vManAvantBrasGauche = FindViewById<FrameLayout>(Resource.Id.vManAvantBrasGauche);
            vManMainDroite = FindViewById<FrameLayout>(Resource.Id.vManMainDroite);
            vManMainGauche = FindViewById<FrameLayout>(Resource.Id.vManMainGauche);
            vManTorse = FindViewById<FrameLayout>(Resource.Id.vManTorse);
            vManAbdomen = FindViewById<FrameLayout>(Resource.Id.vManAbdomen);
            vManHanche = FindViewById<FrameLayout>(Resource.Id.vManHanche);
            vManCuisseDroite = FindViewById<FrameLayout>(Resource.Id.vManCuisseDroite);
            vManCuisseGauche = FindViewById<FrameLayout>(Resource.Id.vManCuisseGauche);
            vManJambeDroite = FindViewById<FrameLayout>(Resource.Id.vManJambeDroite);
            vManJambeGauche = FindViewById<FrameLayout>(Resource.Id.vManJambeGauche);
            vManPiedDroit = FindViewById<FrameLayout>(Resource.Id.vManPiedDroit);
            vManPiedGauche = FindViewById<FrameLayout>(Resource.Id.vManPiedGauche);
        }
    }
}
