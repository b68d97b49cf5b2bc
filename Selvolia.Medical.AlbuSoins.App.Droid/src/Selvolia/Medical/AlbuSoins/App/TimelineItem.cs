using System;
using Android.Media;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A row of the timeline: an entry (Evenement), or the header of a day or of the pinned entry.
    /// </summary>
    public class TimelineItem
    {
        public Guid EventId { get; set; }
        public Guid AuteurId { get; set; }
        public DateTime DateCreation { get; set; }
        public virtual bool IsSection
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsPinSection
        {
            get
            {
                return false;
            }
        }
        public bool IsPinned { get; set; }
        /// <summary>
        /// Its date was changed.
        /// </summary>
        public bool IsEdited { get; set; }
        public bool Selected { get; set; }
        public bool DisableSwipe { get; set; }
        public bool IsInSequenceMode { get; set; }
        public bool DisabledForSequence { get; set; }
        /// <summary>
        /// Came from the server: the row lights up once.
        /// </summary>
        public bool HighlightBackground { get; set; }
        public bool Loading { get; set; }
        public float DisabledCellAlpha
        {
            get
            {
                return IsInSequenceMode && DisabledForSequence ? 0.4f : 1f;
            }
        }
        /// <summary>
        /// The title of the section it is in (the day's, or the pinned entry's star).
        /// </summary>
        public string SectionTitle { get; set; }
        public string EventName { get; set; }
        public string EventTimeAuthor { get; set; }
        public string PhotoPath { get; set; }
        public bool HasPhoto
        {
            get
            {
                return !string.IsNullOrEmpty(PhotoPath);
            }
        }
        public string Note { get; set; }
        public bool HasDetailText
        {
            get
            {
                return !string.IsNullOrEmpty(Note);
            }
        }
        public string Description { get; set; }
        public bool HasDescription
        {
            get
            {
                return !string.IsNullOrEmpty(Description);
            }
        }
        public string LeftIconPath { get; set; }
        /// <summary>
        /// The screen a tap on the row opens; none for a note or a care.
        /// </summary>
        public eViewKind? DetailView { get; set; }
        public virtual string DetailIconPath
        {
            get
            {
                return DetailView != null ? "ic_timeline_detail" : null;
            }
        }
        public bool HasDetailIcon
        {
            get
            {
                return DetailIconPath != null;
            }
        }

        /// <summary>
        /// A tap on the row outside routine mode (the entry is the timeline's SelectedEventId).
        /// </summary>
        public virtual void OnClick(TimelineViewModel _vm)
        {
            if (DetailView != null)
            {
                _vm.Factory.Navigator.StartView(DetailView.Value);
            }
        }
    }

    /// <summary>
    /// The header of a day.
    /// </summary>
    public class SectionTimelineItem : TimelineItem
    {
        public SectionTimelineItem(DateTime _day, string _title)
        {
            DateCreation = _day;
            EventName = SectionTitle = _title;
        }

        public override bool IsSection
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// The header of the pinned entry, above every day.
    /// </summary>
    public class PinSectionTimelineItem : SectionTimelineItem
    {
        public PinSectionTimelineItem(string _eventName, string _sectionTitle) : base(DateTime.MaxValue, _sectionTitle)
        {
            EventName = _eventName;
        }

        public override bool IsPinSection
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// A vital sign's value; the timeline offers the chart while it holds one.
    /// </summary>
    public class ConstanteTimelineItem : TimelineItem
    {
    }

    /// <summary>
    /// A treatment, which may be stopped.
    /// </summary>
    public class TraitementTimelineItem : TimelineItem
    {
        /// <summary>
        /// The treatment is stopped: it can't be part of a routine.
        /// </summary>
        public bool IsArchived { get; set; }
    }

    /// <summary>
    /// A voice memo: a tap plays it, another stops it.
    /// </summary>
    public class MemoTimelineItem : TimelineItem
    {
        private readonly string filePath;
        private readonly Action<MemoTimelineItem> onPlayEnded;
        private MediaPlayer player;

        public MemoTimelineItem(string _filePath, Action<MemoTimelineItem> _onPlayEnded)
        {
            filePath = _filePath;
            onPlayEnded = _onPlayEnded;
        }

        public bool IsPlaying
        {
            get
            {
                return player != null;
            }
        }

        public override string DetailIconPath
        {
            get
            {
                return IsPlaying ? "ic_memo_stop" : "ic_memo_play";
            }
        }

        public override void OnClick(TimelineViewModel _vm)
        {
            if (IsPlaying)
            {
                StopMemo();
                return;
            }
            player = new MediaPlayer();
            player.SetDataSource(filePath);
            player.Prepare();
            player.Completion += (sender, e) =>
            {
                StopMemo();
                onPlayEnded(this);
            };
            player.Start();
        }

        public void StopMemo()
        {
            player?.Stop();
            player?.Release();
            player = null;
        }
    }
}
