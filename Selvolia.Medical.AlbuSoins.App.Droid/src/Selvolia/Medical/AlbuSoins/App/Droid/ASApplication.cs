using System;
using Android.App;
using Android.Runtime;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Base of the editions' application class (which carries [Application] and sets the marks).
    /// </summary>
    public class ASApplication : Application
    {
        public ASApplication(IntPtr _javaReference, JniHandleOwnership _transfer) : base(_javaReference, _transfer)
        {
        }

        public static eSoftwareMark SoftwareMark { get; set; }

        public static eSubSoftwareMark SubSoftwareMark { get; set; }

        public override void OnCreate()
        {
            base.OnCreate();
            // A link opens its patient in the run it came with; one left by an earlier run is dropped.
            SettingsHelper.DeepLinkPatientId = Guid.Empty;
        }
    }
}
