/*
 * Home screen shown after login. It tags crash reports with the current user id and asks for the
 * app's mandatory permissions. It then either follows a pending deep link or offers at most one
 * promotion. FindActivityViews fills the view fields from the a_home layout. The back-arrow and
 * title-margin steps are overridden with empty bodies, so nothing runs for them on this screen.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.Support.V7.Widget;
using Selvolia.Mobile.Common.Droid;
using I18NPortable;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Core.Services;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Enumerators;
using Xamarin.InAppBilling;
using Uri = Android.Net.Uri;
using Crashlytics = Com.Crashlytics.Android.Crashlytics;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class HomeActivity : NotMainActivity<HomeActivity, HomeViewModel>
    {
        private const int MENU_DISCONNECT = 1;

        public ImageView ivAvatar;
        public AppButton btPatients;
        public AppButton btSettings;
        public AppButton btShare;
        public FrameLayout flHomeInfos;
        public FrameLayout btFlHomeInfos;
        public FrameLayout flHomePatient;
        public FrameLayout btFlHomePatient;
        public AppCompatTextView tvHomeInfos;
        public AppCompatTextView tvPatientName;

        protected override int LayoutRessourceId => Resource.Layout.a_home;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            Crashlytics.SetUserIdentifier(SettingsHelper.UserId.ToString());

            DroidPermissionManager.AskAppMandatoryPermission(Factory.Singleton);

            // A pending deep link takes priority over both promotions. It is cleared after being
            // handed to the device manager, so this view model does not follow it a second time.
            if (ViewModel.DeepLinkUri != null)
            {
                Factory.Singleton.DeviceManager.HandleDeepLinking(ViewModel.DeepLinkUri, true);
                ViewModel.DeepLinkUri = null;
            }
            else if (!ViewModel.ShowAlbuSoinsReseauPromIfNeeded())
            {
                ViewModel.ShowSequencesPromIfNeeded();
            }
        }

        protected override void SetBackArrow()
        {
        }

        protected override void SetTitleMargin()
        {
        }

        protected override void FindActivityViews()
        {
            ivAvatar = FindViewById<ImageView>(Resource.Id.ivPatientAvatar);
            btPatients = FindViewById<AppButton>(Resource.Id.btPatients);
            btSettings = FindViewById<AppButton>(Resource.Id.btSettings);
            btShare = FindViewById<AppButton>(Resource.Id.btShare);
            flHomeInfos = FindViewById<FrameLayout>(Resource.Id.flHomeInfos);
            // btFlHomeInfos and flHomeInfos hold the same FrameLayout. The same pairing is made
            // for flHomePatient and btFlHomePatient below.
            btFlHomeInfos = flHomeInfos;
            flHomePatient = FindViewById<FrameLayout>(Resource.Id.flHomePatient);
            btFlHomePatient = flHomePatient;
            tvHomeInfos = FindViewById<AppCompatTextView>(Resource.Id.tvHomeInfos);
            tvPatientName = FindViewById<AppCompatTextView>(Resource.Id.tvPatientName);
        }
    }
}
