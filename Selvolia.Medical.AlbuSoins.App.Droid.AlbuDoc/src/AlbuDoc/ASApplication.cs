/*
 * Registers the Android application with its label, icon, theme and a large heap, and tags the
 * shared base application with the AlbuDoc software marks at startup.
 */
using Android.App;
using Android.Runtime;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Droid.AlbuDoc
{
    [Application(
        Label = "@string/appName",
        Icon = "@mipmap/ic_launcher",
        Theme = "@style/AppTheme",
        LargeHeap = true)]
    public class ASApplication : Droid.ASApplication
    {
        public ASApplication(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public override void OnCreate()
        {
            // Both marks are set before base.OnCreate, so any base startup code that reads them
            // already sees the AlbuDoc values.
            SoftwareMark = eSoftwareMark.Albudoc;
            SubSoftwareMark = eSubSoftwareMark.Albudoc;
            base.OnCreate();
        }
    }
}
