/*
 * Screen for choosing the date range of a patient timeline export. When the patient is set,
 * OnCreate shows a translated prompt with the patient's name in bold. Focusing either custom-date
 * field runs the matching picker command. A "next" menu item is shown only while custom dates are
 * active. Choosing it calls OnPeriodPicked. The menu can be built before or after the
 * ShowCustomDates binding first fires, so both places set the item's visibility.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Java.Lang;
using Android.Views;
using Android.Widget;
using I18NPortable;
using Selvolia.Medical.AlbuSoins.App.Common;
using Selvolia.Medical.AlbuSoins.App.Common.Views;
using Selvolia.Medical.AlbuSoins.App.Extensions;
using Selvolia.Mobile.Common.Droid;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Droid {
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class ExportTimelineDateActivity : NotMainActivity<ExportTimelineDateActivity, ExportTimelineDateViewModel>
    {
        /// <summary>
        /// Menu item id that OnOptionsItemSelected matches to tell this item apart from the base
        /// class's items.
        /// </summary>
        const int MENU_NEXT = 3;

        TextView TvDateInfo;
        /// <summary>
        /// Null until OnCreateOptionsMenu runs. The ShowCustomDates binding can fire before that,
        /// so it checks for null.
        /// </summary>
        IMenuItem MenuNext;

        protected override int LayoutRessourceId { get => Resource.Layout.a_export_timeline_date; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            TvDateInfo = FindViewById<TextView>(Resource.Id.tvExportDateInfo);

            // Runs whenever Patient changes. A null patient leaves the previous text in place.
            BuildBinding(vm => vm.Patient, () =>
            {
                if (ViewModel.Patient != null)
                {
                    // The <b> and <br /> tags are there because the text goes through
                    // Html.FromHtml below.
                    string infoFormatted = $"{"weWillExportFileOf".Translate()} <b>{ViewModel.Patient.GetFullName()}</b>.<br /> {"selectThePeriod".Translate()} :";

                    // FromHtml with flags exists only from API 24; API 24 and older use the
                    // one-argument overload.
                    if (Build.VERSION.SdkInt > BuildVersionCodes.N)
                    {
                        TvDateInfo.TextFormatted = Android.Text.Html.FromHtml(infoFormatted, Android.Text.FromHtmlOptions.ModeLegacy);

                    }
                    else
                    {
                        TvDateInfo.TextFormatted = Android.Text.Html.FromHtml(infoFormatted);
                    }
                }
            });

            // Opening the date pickers is tied to the fields getting focus, not to clicks.
            BindingHelper.BindFocusEvent(Resource.Id.etPeriodStart, this, () =>
            {
                ViewModel.PeriodStartCommandClick.Execute(null);
            });

            BindingHelper.BindFocusEvent(Resource.Id.etPeriodEnd, this, () =>
            {
                ViewModel.PeriodEndCommandClick.Execute(null);
            });

            // Keeps the "next" item in step with the custom-dates choice after the menu exists.
            BuildBinding(vm => vm.ShowCustomDates, () =>
            {
                if (MenuNext != null)
                {
                    MenuNext.SetVisible(ViewModel.ShowCustomDates);
                }
            });
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Group 0 and order 0. The title is the translated "next" key.
            MenuNext = menu.Add(0, MENU_NEXT, 0, "next".Translate());
            MenuNext.SetShowAsActionFlags(ShowAsAction.Always);
            // Sets the first visibility from the current view model value, because a binding that
            // fired before the menu existed had nothing to update.
            MenuNext.SetVisible(ViewModel.ShowCustomDates);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returns true to consume the selection, so the base class does not handle the item
            // too.
            if (item.ItemId == MENU_NEXT)
            {
                ViewModel.OnPeriodPicked();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Called by the activity base, which fills the public date-option fields from the layout.
        /// </summary>
        protected override void FindActivityViews()
        {
            flDateStart = FindViewById<FrameLayout>(Resource.Id.flDateStart);
            flDateSinceExport = FindViewById<FrameLayout>(Resource.Id.flDateSinceExport);
            flDateWeek = FindViewById<FrameLayout>(Resource.Id.flDateWeek);
            flDateMonth = FindViewById<FrameLayout>(Resource.Id.flDateMonth);
            flDateYear = FindViewById<FrameLayout>(Resource.Id.flDateYear);
            flDateCustom = FindViewById<FrameLayout>(Resource.Id.flDateCustom);
            llCustomDates = FindViewById<LinearLayout>(Resource.Id.llCustomDates);
            etPeriodStart = FindViewById<AppEditText>(Resource.Id.etPeriodStart);
            etPeriodEnd = FindViewById<AppEditText>(Resource.Id.etPeriodEnd);
        }

        public FrameLayout flDateStart;
        public FrameLayout flDateSinceExport;
        public FrameLayout flDateWeek;
        public FrameLayout flDateMonth;
        public FrameLayout flDateYear;
        public FrameLayout flDateCustom;
        public LinearLayout llCustomDates;
        public AppEditText etPeriodStart;
        public AppEditText etPeriodEnd;
    }
}
