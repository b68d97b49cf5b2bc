/*
 * Lists patients with an avatar and a formatted name in a RecyclerView. Through
 * IStickyIndexAdapter it supplies section letters and fast-scroll bubble text, and each row offers
 * swipe buttons for edit and delete. The constructor prepares image loader options with disk
 * caching and a small avatar size, and every remote avatar bind reuses them. OnCreateViewHolder
 * wires the click handlers once per holder and decides which swipe buttons exist. OnBindViewHolder
 * loads the avatar through Universal Image Loader or from a local drawable, depending on the path.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Selvolia.Medical.AlbuSoins.App.Core;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class AllPatientsListAdapter : BaseRecyclerViewAdapter<PatientListItem, AllPatientsViewModel>, IStickyIndexAdapter
    {
        /// <summary>
        /// Built once in the constructor and passed to every DisplayImage call, with disk caching
        /// turned on.
        /// </summary>
        private DisplayImageOptions _options;
        private UILSize _size;

        public AllPatientsListAdapter(LayoutInflater _inflater, IList _items, AllPatientsViewModel _vm) : base(_inflater, _items, _vm)
        {
            _options = DisplayImageOptionsHelper.GetDefaultConfig(builder =>
            {
                builder.CacheOnDisk(true);
            });

            _size = UILSize.PatientAvatarSmall();
        }

        /// <summary>
        /// Returns the upper-cased first character of the full name, for example "dupont" gives
        /// "D". Returns "*" when no item exists at pos.
        /// </summary>
        public string GetSectionText(int pos)
        {
            var item = GetItem(pos);
            return item != null ? item.Patient.GetFullName()[0].ToString().ToUpper() : "*";
        }

        /// <summary>
        /// Returns two letters when the list holds more than 300 patients and the proper-cased name
        /// has at least 2 characters, for example 350 rows and "Martin" give "Ma". Otherwise it
        /// returns the first letter, so 120 rows give "M". With no item it returns an empty string.
        /// </summary>
        public string GetFastScrollBubleText(int pos)
        {
            var item = GetItem(pos);

            if (item != null)
            {
                var fullName = item.Patient.GetFullName().Proper();
                if (ItemCount > 300 && fullName.Length > 1)
                    return fullName.Substring(0, 2);
                else
                    return fullName[0].ToString();
            }
            else
                return "";
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var item = GetItem(position);

            if (item != null)
            {
                var vh = (AllPatientsListVH)holder;
                vh.TvName.TextFormatted = item.Patient.GetFormattedFullName();

                // Paths the image loader must fetch go through it; any other path is resolved as a
                // drawable resource of the app.
                if (DroidPathHelper.RequiresUIL(item.AvatarImgPath))
                {
                    // Nécessaire pour le recyclage des cellules
                    vh.IvAvatar.SetImageBitmap(null);
                    // Size parameters are added to the path before it becomes a URI, so the loader
                    // requests the small avatar size set in the constructor.
                    ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(DisplayImageOptionsHelper.AppendSizeParameters(item.AvatarImgPath, _size)), vh.IvAvatar, _options);
                }
                else
                    vh.IvAvatar.SetImageResourceSafe(Resource.Drawable.Resolve(item.AvatarImgPath));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var vh = new AllPatientsListVH(Inflater.Inflate(Resource.Layout.i_patient_all, parent, false));
            vh.VClickable.Click += (sender, e) => (Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
            // A long press opens or closes the swipe layout, but only on rows where at least one
            // action button is shown.
            vh.VClickable.LongClick += (sender, e) =>
            {
                if (vh.VCell.SwipeEnabled)
                    ((SwipeLayout)vh.ItemView).Toggle(true);
            };

            // ShowBtEdit is read once, when the holder is created, so the edit button keeps the
            // visibility chosen at that time for the whole life of the holder.
            if (ViewModel.ShowBtEdit)
            {
                vh.VEdit.Visibility = ViewStates.Visible;
                vh.VEdit.Click += (sender, e) =>
                {
                    // The item is looked up at tap time and skipped when null, for example when
                    // the row has no valid position any more.
                    var item = GetItem(vh.AdapterPosition);

                    if (item != null)
                        ViewModel.OnEditItem(item);
                };
            }
            else
                vh.VEdit.Visibility = ViewStates.Gone;

            // When GlobalConsts.RestrictForAAAndDate is set, the delete button is hidden and gets
            // no handler.
            if (GlobalConsts.RestrictForAAAndDate)
                vh.VDelete.Visibility = ViewStates.Gone;
            else
            {
                vh.VDelete.Visibility = ViewStates.Visible;
                vh.VDelete.Click += (sender, e) =>
                {
                    var item = GetItem(vh.AdapterPosition);

                    if (item != null)
                        ViewModel.OnDeleteItem(item);
                };
            }

            // Swiping is enabled only when it would reveal a visible button. If edit and delete
            // are both gone, the row cannot be swiped.
            vh.VCell.SwipeEnabled = vh.VDelete.Visibility == ViewStates.Visible || vh.VEdit.Visibility == ViewStates.Visible;

            return vh;
        }
    }

    public class AllPatientsListVH : RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }
        public ImageView IvAvatar { get; set; }
        public View VClickable { get; set; }
        public View VEdit { get; set; }
        public View VDelete { get; set; }
        public SwipeLayout VCell { get; set; }
        public AllPatientsListVH(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.fullName);
            IvAvatar = itemView.FindViewById<ImageView>(Resource.Id.ivwAvatar);
            VClickable = itemView.FindViewById(Resource.Id.flPatient);
            VEdit = ItemView.FindViewById(Resource.Id.patientEditButton);
            VDelete = ItemView.FindViewById(Resource.Id.patientDeleteButton);
            VCell = itemView.FindViewById<SwipeLayout>(Resource.Id.flCell);
        }
    }
}
