/*
 * Shows recent patients as rows grouped under section headers that stick to the top of the list.
 * Each PatientListItem is either content, drawn as a patient row with formatted name, latest event
 * time and avatar, or a section, whose SectionText goes into a timeline section holder.
 * GetItemViewType makes that choice and IsSticky reuses it. Row taps go to the item list's
 * OnItemClicked. The edit and delete buttons are shown according to the view model and a global
 * restriction flag, and they pass the item to the view model. Swiping is enabled only when at
 * least one of those buttons is visible.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System.Collections;
using Selvolia.Mobile.Common.Droid;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Mobile.Common.Core;
using Com.Nostra13.Universalimageloader.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public class RecentPatientsListAdapter : BaseRecyclerViewAdapter<PatientListItem, RecentPatientsViewModel>, IStickyHeaderHandler
	{
		/// <summary>
		/// Image loader options with disk caching, built once and reused for every avatar load.
		/// </summary>
		private DisplayImageOptions _options;
		/// <summary>
		/// Size passed to AppendSizeParameters for each avatar path loaded through the image
		/// loader.
		/// </summary>
		private UILSize _size;

		public RecentPatientsListAdapter(LayoutInflater _inflater, IList _items, RecentPatientsViewModel _vm) : base(_inflater, _items, _vm)
		{
			_options = DisplayImageOptionsHelper.GetDefaultConfig(builder => builder.CacheOnDisk(true));
			_size = UILSize.PatientAvatarSmall();
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);
			var item = GetItem(position);
			if (item != null)
			{
				if (holder is TimelineSectionVH)
				{
					(holder as TimelineSectionVH).TvSection.Text = item.SectionText;
				}
				else
				{
					RecentPatientsListVH rcHolder = (RecentPatientsListVH)holder;
					rcHolder.TvName.TextFormatted = DroidPatientHelper.GetFormattedFullName(item.Patient);
					// Shows only hour and minutes, so 14:05 becomes 14h05; the date part is not
					// displayed.
					rcHolder.TvDate.Text = item.LatestEventDate.ToString("HH") + "h" + item.LatestEventDate.ToString("mm");
					// If we have an imagePath, use it
					if (DroidPathHelper.RequiresUIL(item.AvatarImgPath))
					{
						// Clearing the bitmap first keeps a recycled row from showing the previous
						// patient's avatar while the new image loads.
						rcHolder.IvAvatar.SetImageBitmap(null);
						ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(DisplayImageOptionsHelper.AppendSizeParameters(item.AvatarImgPath, _size)), rcHolder.IvAvatar, _options);
					}   // Otherwise check the icon value
					else
						rcHolder.IvAvatar.SetImageResourceSafe(Resource.Drawable.Resolve(item.AvatarImgPath));
				}
			}
		}

		/// <summary>
		/// Returns 0 for a section header and 1 for a content row; a missing item is treated as
		/// content.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			var item = GetItem(position);
			if (item != null)
			{
				if (item.IsContent)
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}
			else
				return 1;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// Must match GetItemViewType: 0 builds a section holder and 1 builds a patient row.
			if (viewType == 0)
			{
				return new TimelineSectionVH(Inflater.Inflate(Resource.Layout.i_timeline_section, parent, false));
			}
			else if (viewType == 1)
			{
				var view = Inflater.Inflate(Resource.Layout.i_patient_recent, parent, false);
				var holder = new RecentPatientsListVH(view);
				holder.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(holder.AdapterPosition);
				// The long press opens the swipe cell only if swiping was enabled for this holder
				// further down.
				holder.VClickable.LongClick += (sender, e) =>
				{
					if (holder.VCell.SwipeEnabled)
						((SwipeLayout)holder.ItemView).Toggle();
				};
				// ShowBtEdit is read once, when the holder is created, so the choice applies to
				// every row this holder later shows.
				if (ViewModel.ShowBtEdit)
				{
					holder.VEdit.Visibility = ViewStates.Visible;
					holder.VEdit.Click += (sender, e) => {
						var clicked = GetItem(holder.AdapterPosition);
						if (clicked != null)
							ViewModel.OnEditItem(clicked);
						};
				}
				else
					holder.VEdit.Visibility = ViewStates.Gone;
				// When RestrictForAAAndDate is set, the delete button is hidden and gets no click
				// handler.
				if (GlobalConsts.RestrictForAAAndDate)
				{
					holder.VDelete.Visibility = ViewStates.Gone;
				}
				else
				{
					holder.VDelete.Visibility = ViewStates.Visible;
					holder.VDelete.Click += (sender, e) =>
					{
						var clicked = GetItem(holder.AdapterPosition);
						if (clicked != null)
							ViewModel.OnDeleteItem(clicked);
					};
				}
				// With both buttons gone there is nothing to reveal, so swiping is turned off.
				holder.VCell.SwipeEnabled = holder.VEdit.Visibility == ViewStates.Visible || holder.VDelete.Visibility == ViewStates.Visible;
				return holder;
			}
			else
				return null;
		}

		/// <summary>
		/// A position is sticky exactly when GetItemViewType gives 0, that is, for section headers.
		/// </summary>
		public bool IsSticky(int pos)
		{
			return GetItemViewType(pos) == 0;
		}
	}

	public class RecentPatientsListVH : RecyclerView.ViewHolder
	{
		public TextView TvName { get; set; }
		public TextView TvDate { get; set; }
		public ImageView IvAvatar { get; set; }
		public View VClickable { get; set; }
		public View VEdit { get; set; }
		public View VDelete { get; set; }
		public SwipeLayout VCell { get; set; }

		public RecentPatientsListVH(View itemView) : base(itemView)
		{
			TvName = itemView.FindViewById<TextView>(Resource.Id.fullName);
			TvDate = itemView.FindViewById<TextView>(Resource.Id.latestEvent);
			IvAvatar = itemView.FindViewById<ImageView>(Resource.Id.ivwAvatar);
			VClickable = itemView.FindViewById<View>(Resource.Id.flPatient);
			VEdit = ItemView.FindViewById<View>(Resource.Id.patientEditButton);
			VDelete = ItemView.FindViewById<View>(Resource.Id.patientDeleteButton);
			VCell = itemView.FindViewById<SwipeLayout>(Resource.Id.flCell);
		}
	}
}
