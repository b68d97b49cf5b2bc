using Android.Support.V4.App;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Pages of fragments the subclass hands out by position.
    /// </summary>
    public abstract class BaseFragmentStatePagerAdapter : FragmentStatePagerAdapter
    {
        protected BaseFragmentStatePagerAdapter(FragmentManager _fm) : base(_fm)
        {
        }
    }
}
