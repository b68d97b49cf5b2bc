/*
 * Launcher activity for the login screen. Its constructor creates the platform factory singleton
 * before any lifecycle method of the activity runs. OnCreate swaps the launcher theme for the app
 * theme and shows the disclaimer, and the mandatory permissions are asked only from the
 * disclaimer's callback. Any URI carried by the launching intent, or by a later intent delivered
 * to the running activity, is copied into the view model as a deep link string.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Content;
using Selvolia.Mobile.Common.Droid;
using Selvolia.Mobile.Common.Core.Droid;
using Android.Support.V7.Widget;
using Android.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Utils;
using Selvolia.Mobile.Common.Core.Services;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(MainLauncher = true, ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration, Theme = ("@style/LauncherTheme"))]
    public class LoginActivityBase : ActivityBase<LoginActivityBase, LoginViewModel>
    {
        public AppButton btSubscription;
        public AppButton btConnection;
        public AppButton btFogottenPassword;
        public AppEditText edtLogin;
        public AppEditText edtPassword;
        public LinearLayout llRememberUser;
        public AppCompatCheckBox cbRememberUser;


        public LoginActivityBase() : base()
        {
            DroidFactory.CreateSingleton(ASApplication.SoftwareMark, ASApplication.SubSoftwareMark);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is set before base.OnCreate builds the views, since Android applies a
            // theme only to views created after it is set.
            SetTheme(Resource.Style.AppTheme);
            base.OnCreate(bundle);

            ViewModel.ShowDisclaimer(() =>
            {
                DroidPermissionManager.AskAppMandatoryPermission(Factory.Singleton);
            }
            );

           
        }
        protected override void OnNewIntent(Android.Content.Intent _intent)
        {
            base.OnNewIntent(_intent);
            SetDeepLinkUri(_intent);
        }
        /// <summary>
        /// DeepLinkUri is overwritten only when the intent carries data. A null intent, or one
        /// without data, leaves any earlier value in place.
        /// </summary>
        private void SetDeepLinkUri(Android.Content.Intent _intent)
        {
            if (_intent?.Data != null)
            {
                ViewModel.DeepLinkUri = _intent.Data.ToString();
            }
        }

        protected override void OnViewModelInstanciated(Bundle _bundle)
        {
            base.OnViewModelInstanciated(_bundle);
            // The launching intent is read here, once the view model exists, because the link is
            // stored on ViewModel.
            SetDeepLinkUri(this.Intent);
        }

        protected override void FindActivityViews()
        {
            btSubscription = (AppButton)FindViewById(Resource.Id.btSubscription);
            btConnection = (AppButton)FindViewById(Resource.Id.btConnection);
            btFogottenPassword = (AppButton)FindViewById(Resource.Id.btFogottenPassword);
            edtLogin = (AppEditText)FindViewById(Resource.Id.edtLogin);
            edtPassword = (AppEditText)FindViewById(Resource.Id.edtPassword);
            llRememberUser = (LinearLayout)FindViewById(Resource.Id.llRememberUser);
            cbRememberUser = (AppCompatCheckBox)FindViewById(Resource.Id.cbRememberUser);
        }
        protected override int LayoutRessourceId => Resource.Layout.a_login;
        public override bool IsRoot { get => true; }
    }
}
