using System;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A Java runnable made from an action, for files that do not import Java.Lang.
    /// </summary>
    public class Runnable : Java.Lang.Runnable
    {
        public Runnable(Action _action) : base(_action)
        {
        }
    }
}
