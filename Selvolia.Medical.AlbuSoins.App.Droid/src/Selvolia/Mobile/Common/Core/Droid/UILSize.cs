using Android.App;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// The size, in pixels, an image is loaded at for where it is shown.
    /// </summary>
    public class UILSize
    {
        private UILSize(int _dp)
        {
            Width = Height = (int)(_dp * Application.Context.Resources.DisplayMetrics.Density + 0.5f);
        }

        public int Width { get; }
        public int Height { get; }

        public static UILSize PatientAvatarSmall()
        {
            return new UILSize(48);
        }
        public static UILSize PatientAvatarBig()
        {
            return new UILSize(120);
        }
        public static UILSize TimelinePhotoSize()
        {
            return new UILSize(240);
        }
    }
}
