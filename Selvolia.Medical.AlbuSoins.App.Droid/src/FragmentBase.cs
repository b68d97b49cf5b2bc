/*
 * Binds the shared fragment base to this app's Factory, eViewKind, DatabaseManager, LogManager and
 * Guid types and hands it the factory singleton, so app fragments only name their view and view
 * model.
 */
using System;
using App.Core.ViewModels;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class FragmentBase<TView, TViewModel> : Selvolia.Mobile.Common.Core.Droid.FragmentBase<TView, TViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
		where TView : Selvolia.Mobile.Common.Core.Droid.FragmentBase<TView, TViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
		where TViewModel : ViewModel, new()
	{

		public override Factory Factory => Selvolia.Mobile.Common.Core.Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton;

	}
}
