/*
 * Binds a recycler list of checkable patients: each row shows a formatted full name, a check icon
 * that follows the item's Selected flag, and an avatar. Avatars either go through the shared image
 * loader, with disk caching and a small size appended to the path, or resolve as a bundled
 * drawable. As a sticky-index adapter it also feeds the section index and the fast-scroll bubble
 * from the first letters of patient names. Row clicks are passed to the item list by adapter
 * position.
 */
using System;
using System.Collections;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoins.Objects.Client;
using Selvolia.Medical.AlbuSoins.Objects.Client.Enums;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SharePatientsListAdapter : BaseRecyclerViewAdapter<CheckablePatientListItem, ViewModel> , IStickyIndexAdapter
    {
        private DisplayImageOptions _options;
        private UILSize _size;

        public SharePatientsListAdapter(LayoutInflater _inflater, IList _items, ViewModel _vm) : base(_inflater, _items, _vm)
        {
            _options = DisplayImageOptionsHelper.GetDefaultConfig(builder => builder.CacheOnDisk(true));
            _size = UILSize.PatientAvatarSmall();
        }

        /// <summary>
        /// Returns the uppercased first character of the patient's full name, or "*" when no item
        /// exists at pos.
        /// </summary>
        public string GetSectionText(int pos)
        {
            CheckablePatientListItem item = GetItem(pos);
            return item != null ? Char.ToUpper(item.Patient.GetFullName()[0]).ToString() : "*";
        }

        public string GetFastScrollBubleText(int pos)
        {
            CheckablePatientListItem item = GetItem(pos);

            if (item != null)
            {
                string name = item.Patient.GetFullName().Proper();

                // Above 300 rows the bubble shows two letters. If Proper() yields "Martin", 350
                // rows give "Ma" and 120 rows give "M".
                if (ItemCount > 300 && name.Length > 1)
                {
                    return name.Substring(0, 2);
                }
                return name[0].ToString();
            }
            return "";
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            CheckablePatientListItem item = GetItem(position);
            if (item != null)
            {
                SharePatientsListVH vh = (SharePatientsListVH) holder;
                vh.TvName.TextFormatted = DroidPatientHelper.GetFormattedFullName(item.Patient);

                vh.IvCheck.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);

                if (DroidPathHelper.RequiresUIL(item.AvatarImgPath))
                {
                    // The path is kept in the view's Tag, so a recycled holder that already shows
                    // this avatar is not cleared and reloaded. When the path changes, the old
                    // bitmap is removed first so the previous patient's avatar does not stay
                    // visible while the new one loads.
                    if ((vh.IvAvatar.Tag == null) || (string) vh.IvAvatar.Tag != item.AvatarImgPath)
                    {
                        vh.IvAvatar.SetImageBitmap(null);
                        vh.IvAvatar.Tag = item.AvatarImgPath;
                        ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(DisplayImageOptionsHelper.AppendSizeParameters(item.AvatarImgPath, _size)), vh.IvAvatar, _options);
                    }
                }
                else
                {
                    // Clearing the Tag ensures that if this holder is later bound to a loader
                    // path, the comparison above sees a change and starts a load.
                    vh.IvAvatar.Tag = null;
                    vh.IvAvatar.SetImageResourceSafe(Resource.Drawable.Resolve(item.AvatarImgPath));
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            SharePatientsListVH vh = new SharePatientsListVH(Inflater.Inflate(Resource.Layout.i_share_patient, parent, false));

            vh.VClickable.Click += (sender, e) =>
            {
                // The list runs its click action for the row's current position.
                ((Items as IAppReactiveList)).OnItemClicked(vh.AdapterPosition);
            };

            return vh;
        }
    }

    public class SharePatientsListVH : RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }
        public ImageView IvAvatar { get; set; }
        public View VClickable { get; set; }
        public ImageView IvCheck { get; set; }

        public SharePatientsListVH(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.fullName);
            IvAvatar = itemView.FindViewById<ImageView>(Resource.Id.ivwAvatar);
            VClickable = itemView.FindViewById(Resource.Id.flSharePatient);
            IvCheck = itemView.FindViewById<ImageView>(Resource.Id.ivwCheck);
        }
    }
}
