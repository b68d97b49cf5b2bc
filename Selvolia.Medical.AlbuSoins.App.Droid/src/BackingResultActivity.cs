/*
 * Base for screens that end with a save: each subclass supplies SaveAction, and a menu item with
 * id 601 runs it and is consumed here, while every other id goes on to ManageReturnActivity.
 */
using Android.Views;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public abstract class BackingResultActivity<TView, TViewModel> : ManageReturnActivity<TView, TViewModel> 
		where TView : ActivityBase<TView, TViewModel>
		where TViewModel : ViewModel, new()
	{

		protected override string BackMessageDetails => "cet élément";

		#region Protected methods
		protected abstract void SaveAction();
		#endregion

		#region Public methods
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			
			if (item.ItemId == 601)
			{
				SaveAction();
				return true;
			}
				

			return base.OnOptionsItemSelected(item);
		}
		#endregion

	}
}
