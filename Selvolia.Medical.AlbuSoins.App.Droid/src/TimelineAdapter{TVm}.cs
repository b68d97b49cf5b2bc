/*
 * Provides the shared binding for a timeline list and is left abstract for view-model-specific
 * subclasses. Items map either to section headers, which show a name and a pinned style, or to
 * swipeable event rows. Event rows carry a title, an author line, left and detail icons, pinned
 * and edited markers, an optional photo, note and description, a loading spinner and a pin border.
 * Sequence mode changes several parts together: it disables swiping, hides the detail icon,
 * animates the left icon as a selection toggle and can disable clicks. Row clicks go to the item
 * list, while pin, edit and delete call virtual hooks.
 */
using System;
using System.Collections;
using Android.Animation;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using I18NPortable;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;
using Selvolia.Mobile.Common.Droid.Fragment;
using Selvolia.Mobile.Common.Droid.UI.FastScroll;
using Color = Android.Graphics.Color;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class TimelineAdapter<TVm> : BaseRecyclerViewAdapter<TimelineItem, TVm>, IStickyIndexAdapter, IStickyHeaderHandler where TVm : class
    {
        /// <summary>
        /// Photo loads are cached on disk, and _size is appended to each photo path before loading.
        /// </summary>
        private DisplayImageOptions _options;
        private UILSize _size;

        public TimelineAdapter(LayoutInflater _inflater, IList _items, TVm _vm) : base(_inflater, _items, _vm)
        {
            _options = DisplayImageOptionsHelper.GetDefaultConfig(builder => builder.CacheOnDisk(true));
            _size = UILSize.TimelinePhotoSize();
        }

        public string GetSectionText(int _pos)
        {
            // Always empty, so timeline rows contribute no letter to the section index.
            return "";
        }

        public string GetFastScrollBubleText(int _pos)
        {
            TimelineItem item = GetItem(_pos);

            if (item != null)
            {
                // The section title is padded with one space on each side, so "Today" shows as "
                // Today ".
                return " " + item.SectionTitle + " ";
            }

            return "";
        }

        /// <summary>
        /// Stickiness is decided by the item's class (SectionTimelineItem), while GetItemViewType
        /// uses the IsSection flag.
        /// </summary>
        public bool IsSticky(int pos)
        {
            TimelineItem item = GetItem(pos);
            return item != null && item is SectionTimelineItem;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
        {
            base.OnBindViewHolder(_holder, _position);

            TimelineItem item = GetItem(_position);
            if (item == null) return;
            // Section holders get only the name and the pinned styling, then return before any
            // row-only view is touched.
            if (_holder is TimelineSectionVH)
            {
                TimelineSectionVH sectionVh = _holder as TimelineSectionVH;
                sectionVh.TvSection.Text = item.EventName;
                SetSectionStarIcon(item, sectionVh);
                return;
            }

            TimelineRowVH vh = _holder as TimelineRowVH;
            vh.TvTitle.Text = item.EventName;
            // The author line is collapsed rather than left empty when there is nothing to show,
            // so it takes no space.
            if (string.IsNullOrEmpty(item.EventTimeAuthor))
            {
                vh.TvSubtitle.Visibility = ViewStates.Gone;
            }
            else
            {
                vh.TvSubtitle.Visibility = ViewStates.Visible;
                vh.TvSubtitle.Text = item.EventTimeAuthor;
            }
            SetEventStarIcon(item, vh);
            SetEventEditedIcon(item, vh);
            SetLeftIcon(_position, item, vh);
            SetRightIcon(_position, item, vh);
            // Sequence mode disables swiping just as the item's own DisableSwipe flag does.
            if (item.DisableSwipe || item.IsInSequenceMode)
            {
                DisableSwipe(item, vh);
            }
            else
            {
                SetSwipeIcons(item, vh);
            }

            vh.PbLoading.Visibility = item.Loading ? ViewStates.Visible : ViewStates.Gone;

            vh.IvPhoto.Visibility = item.HasPhoto ? ViewStates.Visible : ViewStates.Gone;
            if (item.HasPhoto)
            {
                if (DroidPathHelper.RequiresUIL(item.PhotoPath))
                {
                    // The Tag remembers the loaded path, so rebinding the same photo does not
                    // clear and reload it. When the path changes, the stale bitmap is removed
                    // first so the previous event's photo is not shown while loading.
                    if ((string) vh.IvPhoto.Tag != item.PhotoPath)
                    {
                        vh.IvPhoto.SetImageBitmap(null);
                        string photoPathWithSizeParameters = DisplayImageOptionsHelper.AppendSizeParameters(item.PhotoPath, _size);
                        ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(photoPathWithSizeParameters), vh.IvPhoto, _options);
                    }
                    // Set after the load call and on both branches, so the next bind compares
                    // against this photo.
                    vh.IvPhoto.Tag = item.PhotoPath;
                }
                else
                {
                    // A null Tag forces a fresh load if this recycled holder later gets a loader
                    // path.
                    vh.IvPhoto.Tag = null;
                    vh.IvPhoto.SetImageResourceSafe(Resource.Drawable.Resolve(item.PhotoPath));
                }
            }

            vh.TvNote.Visibility = item.HasDetailText ? ViewStates.Visible : ViewStates.Gone;
            if (item.HasDetailText)
            {
                vh.TvNote.Text = item.Note;
            }
            vh.TvDescription.Visibility = item.HasDescription ? ViewStates.Visible : ViewStates.Gone;
            if (item.HasDescription)
            {
                vh.TvDescription.Text = item.Description;
            }

            // The highlight plays once. The action animates the cell background from its current
            // colour (or white if it has none) to a fixed colour over 800 ms, then clears
            // HighlightBackground so a later rebind does not replay it.
            if (item.HighlightBackground)
            {
                Factory.Singleton.UIHelper.RunOnUiThread(() =>
                {
                    var anim = ObjectAnimator.OfObject(vh.VCell, "backgroundColor", new ArgbEvaluator(), vh.VCell.GetBackgroundColorOrWhite().ToArgb(), Color.ParseColor("#F2F6FF").ToArgb());
                    anim.SetDuration(800);
                    anim.Start();
                    item.HighlightBackground = false;
                }, 500);
            }

            // Reapplied on every bind because a recycled holder may still carry another item's
            // border or hidden line.
            SetBorderOnPinCell(item, vh, _position);

            if (vh.VCell != null)
            {
                vh.VCell.Alpha = item.DisabledCellAlpha;
            }

            if (vh.VClickable != null)
            {
                // Equivalent to !IsInSequenceMode || !DisabledForSequence: outside sequence mode a
                // row is always clickable, and inside it only when the row is not disabled for the
                // sequence.
                vh.VClickable.Enabled = (!item.IsInSequenceMode || (item.IsInSequenceMode && !item.DisabledForSequence));
            }

        }

        /// <summary>
        /// In sequence mode the left icon becomes a selection marker with a flip animation;
        /// otherwise the item's own icon is shown.
        /// </summary>
        protected virtual void SetLeftIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
        {
            if (_item.IsInSequenceMode)
            {
                AnimateLeftIcon(_position, _item, _vh);
            }
            else
            {
                // Restore default icon
                _vh.IvIcon.SetImageResourceSafe(GetLeftIconResource(_item));
            }
        }

        /// <summary>
        /// Items active in a sequence show the empty check; all others, including disabled sequence
        /// items, show LeftIconPath. For example, IsInSequenceMode true with DisabledForSequence
        /// true gives LeftIconPath.
        /// </summary>
        private int GetLeftIconResource(TimelineItem _item)
        {
            return Resource.Drawable.Resolve((_item.IsInSequenceMode && !_item.DisabledForSequence) ? "ic_timeline_empty_check" : _item.LeftIconPath);
        }

        /// <summary>
        /// The icon's Tag holds the selection state and stable id last drawn on it. The icon
        /// animates only when the holder still shows the same item and its Selected flag changed:
        /// it shrinks horizontally to zero over 100 ms, swaps the image, then scales to -1
        /// (mirrored) when selected or to 1 otherwise. For example, Tag (false, 42) with item 42
        /// now selected animates, while a holder recycled from item 17 is set directly.
        /// </summary>
        protected void AnimateLeftIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
        {
            long positionId = GetItemId(_position);
            if (_vh.IvIcon.Tag != null &&
                ((ImageTag) _vh.IvIcon.Tag).StableId == positionId &&
                (((ImageTag) _vh.IvIcon.Tag).Selected != _item.Selected))
            {
                _vh.IvIcon.Animate().ScaleX(0f).SetDuration(100).WithEndAction(new Runnable(() =>
                {
                    _vh.IvIcon.SetImageResourceSafe(_item.Selected ? Resource.Drawable.ic_timeline_selected : GetLeftIconResource(_item));
                    _vh.IvIcon.Animate().ScaleX(_item.Selected ? -1f : 1f).SetDuration(100);
                }));
            }
            else
            {
                _vh.IvIcon.SetImageResourceSafe(_item.Selected ? Resource.Drawable.ic_timeline_selected : GetLeftIconResource(_item));
                _vh.IvIcon.ScaleX = _item.Selected ? -1f : 1f;
            }

            // Stored after either branch, so the next bind can detect a selection change for this
            // item.
            _vh.IvIcon.Tag = new ImageTag(_item.Selected, positionId);
        }

        protected virtual void SetRightIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
        {
            // The detail icon is hidden in sequence mode regardless of HasDetailIcon.
            bool visible = !_item.IsInSequenceMode && _item.HasDetailIcon;
            _vh.IvDetail.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            if (visible)
            {
                _vh.IvDetail.SetImageResourceSafe(Resource.Drawable.Resolve(_item.DetailIconPath));
            }
        }

        protected virtual void SetEventStarIcon(TimelineItem _item, TimelineRowVH _vh)
        {
            // Visibility is set in both cases because the holder may have been showing a pinned
            // item before.
            _vh.IvEventStar.Visibility = _item.IsPinned ? ViewStates.Visible : ViewStates.Gone;

            if (_item.IsPinned)
            {
                _vh.IvEventStar.SetImageResourceSafe(Resource.Drawable.Resolve("ic_event_star"));
            }
        }

        protected virtual void SetEventEditedIcon(TimelineItem _item, TimelineRowVH _vh)
        {
            _vh.IvEventEdited.Visibility = _item.IsEdited ? ViewStates.Visible : ViewStates.Gone;

            if (_item.IsEdited)
            {
                _vh.IvEventEdited.SetImageResourceSafe(Resource.Drawable.Resolve("ic_event_edited"));
            }
        }

        protected virtual void SetSectionStarIcon(TimelineItem _item, TimelineSectionVH _vh)
        {
            // Invisible rather than Gone, so the header keeps the star's space whether or not the
            // section is pinned.
            _vh.IvEventStarWhite.Visibility = _item.IsPinSection ? ViewStates.Visible : ViewStates.Invisible;
            _vh.LlSection.SetBackgroundColor(_item.IsPinSection ? Color.ParseColor("#5561A0") : Color.ParseColor("#939CCA"));
        }

        protected virtual void SetSwipeIcons(TimelineItem _item, TimelineRowVH _vh)
        {
            // Rows whose section title equals the translated "starIcon" text lose their edit and
            // delete actions; the star still reflects IsPinned.
            bool hide = _item.SectionTitle == "starIcon".Translate();
            _vh.VEdit.Visibility = hide ? ViewStates.Gone : ViewStates.Visible;
            _vh.VDelete.Visibility = hide ? ViewStates.Gone : ViewStates.Visible;
            _vh.IvStar.SetImageResourceSafe(Resource.Drawable.Resolve(_item.IsPinned ? "ic_star_filled" : "ic_star"));
            // Re-enabled explicitly because DisableSwipe may have turned swiping off while this
            // holder showed another item.
            _vh.VCell.SwipeEnabled = true;
        }

        protected virtual void DisableSwipe(TimelineItem _item, TimelineRowVH _vh)
        {
            _vh.VCell.SwipeEnabled = false;
        }

        /// <summary>
        /// These hooks are empty, so the base adapter takes no action for pin, edit or delete;
        /// subclasses override them to act on the item.
        /// </summary>
        protected virtual void OnPinClicked(TimelineItem _item)
        {
        }

        protected virtual void OnEditClicked(TimelineItem _item)
        {
        }

        protected virtual void OnDeleteClicked(TimelineItem _item)
        {
        }

        protected virtual void SetBorderOnPinCell(TimelineItem _item, TimelineRowVH _vh, int _position)
        {
            // Only a pinned item at position 1 gets the border, in the same colour as a pinned
            // section header, and its gray line is hidden; every other row resets both.
            if (_item.IsPinned && _position == 1)
            {
                _vh.GrayLine.Visibility = ViewStates.Invisible;
                _vh.VCell.AddBorder(Color.ParseColor("#5561A0"));
            }
            else
            {
                _vh.GrayLine.Visibility = ViewStates.Visible;
                _vh.VCell.RemoveBorder();
            }
        }

        /// <summary>
        /// A missing item counts as a section, and the returned value picks the holder type in
        /// OnCreateViewHolder.
        /// </summary>
        public override int GetItemViewType(int _position)
        {
            TimelineItem item = GetItem(_position);

            if (item != null)
            {
                return item.IsSection ? TimelineRowType.Section : TimelineRowType.Row;
            }

            return TimelineRowType.Section;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
        {
            if (_viewType == TimelineRowType.Section)
            {
                return new TimelineSectionVH(Inflater.Inflate(Resource.Layout.i_timeline_section, _parent, false));
            }

            if (_viewType == TimelineRowType.Row)
            {
                TimelineRowVH vh = new TimelineRowVH(Inflater.Inflate(Resource.Layout.i_timeline_row, _parent, false));

                // Handlers are attached once per holder and read AdapterPosition at click time, so
                // they follow whichever item the recycled holder currently shows.
                vh.VClickable.Click += (sender, e) =>
                {
                    // The list runs its click action for the row's current position.
                    ((Items as IAppReactiveList)).OnItemClicked(vh.AdapterPosition);
                };

                vh.VClickable.LongClick += (sender, e) =>
                {
                    TimelineItem item = GetItem(vh.AdapterPosition);
                    // A long click opens the swipe cell only outside sequence mode and only when
                    // swiping is allowed for the item.
                    if (item != null && !item.DisableSwipe && !item.IsInSequenceMode)
                    {
                        var cell = vh.ItemView as SwipeLayout;
                        cell.Toggle(true);
                    }
                };

                // After the hook runs, SetSwipeIcons redraws the swipe icons from the item's
                // current state without waiting for a rebind.
                vh.VPin.Click += (sender, e) =>
                {
                    TimelineItem item = GetItem(vh.AdapterPosition);
                    if (item != null)
                    {
                        OnPinClicked(item);
                        SetSwipeIcons(item, vh);
                    }
                };

                vh.VEdit.Click += (sender, e) =>
                {
                    TimelineItem item = GetItem(vh.AdapterPosition);
                    if (item != null)
                    {
                        OnEditClicked(item);
                    }
                };

                vh.VDelete.Click += (sender, e) =>
                {
                    TimelineItem item = GetItem(vh.AdapterPosition);
                    if (item != null)
                    {
                        OnDeleteClicked(item);
                    }
                };

                return vh;
            }

            // Reached only for view types other than TimelineRowType.Section and Row.
            throw new ArgumentException($"Aucun correspondance pour le viewType ({_viewType}).");
        }

        /// <summary>
        /// GetItemViewType returns these values and OnCreateViewHolder switches on them, so a new
        /// row kind needs both updated.
        /// </summary>
        public static class TimelineRowType
        {
            public const int Section = 0;
            public const int Row = 1;
        }
    }

    public class TimelineSectionVH : RecyclerView.ViewHolder
    {
        public TextView TvSection { get; set; }
        public LinearLayout LlSection { get; set; }
        public ImageView IvEventStarWhite { get; set; }
        public TimelineSectionVH(View _itemView) : base(_itemView)
        {
            TvSection = _itemView.FindViewById<TextView>(Resource.Id.tvTimelineSection);
            LlSection = _itemView.FindViewById<LinearLayout>(Resource.Id.llSection);
            IvEventStarWhite = _itemView.FindViewById<ImageView>(Resource.Id.ivEventStarWhite);
        }
    }

    public class TimelineRowVH : RecyclerView.ViewHolder
    {
        public View GrayLine { get; set; }

        // Background
        public TextView TvTitle { get; set; }
        public TextView TvSubtitle { get; set; }
        public ImageView IvEventEdited { get; set; }
        public ImageView IvEventStar { get; set; }
        public ImageView IvStar { get; set; }
        public ImageView IvIcon { get; set; }
        public ImageView IvDetail { get; set; }
        public ProgressBar PbLoading { get; set; }

        // Foreground
        public View VDelete { get; set; }
        public View VPin { get; set; }
        public View VEdit { get; set; }
        /// <summary>
        /// VClickable takes row clicks and long clicks, and OnBindViewHolder disables it for
        /// sequence-disabled rows. VCell is the swipe container whose SwipeEnabled, alpha, border
        /// and highlight animation binding drives.
        /// </summary>
        public FrameLayout VClickable { get; set; }
        public SwipeLayout VCell { get; set; }
        public ImageView IvPhoto { get; set; }
        public TextView TvNote { get; set; }
        public TextView TvDescription { get; set; }

        public TimelineRowVH(View itemView) : base(itemView)
        {
            // Background
            GrayLine = itemView.FindViewById(Resource.Id.grayLine);
            TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvTimelineTitle);
            TvSubtitle = itemView.FindViewById<TextView>(Resource.Id.tvTimelineSubtitle);
            IvIcon = itemView.FindViewById<ImageView>(Resource.Id.ivTimelineIcon);
            IvDetail = itemView.FindViewById<ImageView>(Resource.Id.ivTimelineDetail);
            IvStar = itemView.FindViewById<ImageView>(Resource.Id.ivStar);
            IvEventEdited = itemView.FindViewById<ImageView>(Resource.Id.ivEventEdited);
            IvEventStar = itemView.FindViewById<ImageView>(Resource.Id.ivEventStar);
            PbLoading = itemView.FindViewById<ProgressBar>(Resource.Id.pbTimelineLoading);

            // Foreground
            VClickable = itemView.FindViewById<FrameLayout>(Resource.Id.flTimeline);
            VCell = itemView.FindViewById<SwipeLayout>(Resource.Id.flCell);
            VPin = itemView.FindViewById(Resource.Id.flTimelinePin);
            VEdit = itemView.FindViewById(Resource.Id.flTimelineEdit);
            VDelete = itemView.FindViewById(Resource.Id.flTimelineDelete);
            IvPhoto = itemView.FindViewById<ImageView>(Resource.Id.ivTimelinePhoto);
            TvNote = itemView.FindViewById<TextView>(Resource.Id.tvTimelineNote);
            TvDescription = itemView.FindViewById<TextView>(Resource.Id.tvTimelineDescription);
        }
    }
}
