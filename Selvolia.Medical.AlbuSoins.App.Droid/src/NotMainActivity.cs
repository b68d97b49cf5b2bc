/*
 * Base for the app's secondary activities. It fixes IsRoot to false, sealed so subclasses cannot
 * change it. It also requires view models built on this app's Factory, DatabaseManager, LogManager
 * and Guid keys, with a parameterless constructor.
 */
using Android.OS;
using Android.Content;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Droid;
using Android.Views;
using Java.Lang;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class NotMainActivity<TView, TViewModel> : ActivityBase<TView, TViewModel>
       where TView : ActivityBase<TView, TViewModel>
       where TViewModel : ViewModel<Factory, eViewKind, DatabaseManager, LogManager, System.Guid>, new()
    {

        public sealed override bool IsRoot { get => false; }
    }
}
