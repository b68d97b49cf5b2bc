/*
 * Shows one patient's care timeline: a list ordered by date with day headings, plus an optional
 * pinned copy of one event at the top. From there the user can pin, edit, delete, refresh, export,
 * share and pick entries for a routine. Init loads the patient header and builds the list on a
 * background task from the local database. Once the list is shown on the UI thread, PullTimeline
 * fetches server changes. Server changes and local edits both pass through ManageTimelineItems,
 * which keeps the list sorted and removes day headings left empty. Local changes raise
 * NeedToSyncTimeline, and OnDestroyed pushes them to the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Sharepoint.Core;
using Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro;
using Selvolia.Mobile.Common.Core;
using Selvolia.Tools.Text.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// With opt-in serialization only the members marked JsonProperty are saved with the view
    /// model: the selected routine ids, the selected event and the patient id.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class TimelineViewModel : ShareablePatientViewModel
    {
        #region Properties

        private bool needSetDefaultScreenTitle;
        private string sequenceSuccessMessage;

        /// <summary>
        /// Translated once, when the view model is built; both ScreenTitle and
        /// SetDefaultScreenTitle use this same string.
        /// </summary>
        private readonly string timelineTitle = "timeline".Translate();

        public override string ScreenTitle => timelineTitle;

        /// <summary>
        /// Created on first read, so callers never get null; it is emptied only when sequence mode
        /// is entered.
        /// </summary>
        [JsonProperty] public List<Guid> SelectedSequenceItemIds => selectedSequenceItemIds ?? (selectedSequenceItemIds = new List<Guid>());
        private List<Guid> selectedSequenceItemIds;
        /// <summary>
        /// ToggleItem refuses a new selection once the list already holds this many ids, so a
        /// routine holds at most 20 events.
        /// </summary>
        private const int SequenceItemsMaxCount = 20;
        /// <summary>
        /// Tracks whether the save button was already asked to show for the current selection, so
        /// it is only requested again after the selection has dropped back to zero.
        /// </summary>
        private bool saveSequenceButtonAdded;

        #endregion

        #region Constructor

        public TimelineViewModel()
        {
            // Patients list
            AddInitiator<PatientsListViewModel>(vm =>
            {
                // A pending deep link wins over the list's selection. If both are null, Value
                // throws InvalidOperationException, so the list screen must supply an id when no
                // deep link is waiting.
                var patientId = GetDeepLinkPatientId() ?? vm.SelectedPatientId;
                Init(patientId.Value);
            });
            
            AddInitiator<PatientFormViewModel>(vm =>
            {
                Init(vm.SavedPatientId);
            });

            AddInitiator<HomeViewModel>(vm =>
            {
                var patientId = GetDeepLinkPatientId() ?? vm.NearPatientId;
                Init(patientId.Value);
            });
        }

        /// <summary>
        /// Reads the deep-link patient id and clears the setting in the same step, so a deep link
        /// opens the timeline only once. Guid.Empty in the setting means that no link is pending.
        /// </summary>
        private Guid? GetDeepLinkPatientId()
        {
            Guid? deepLinkPatientId = null;
            if (SettingsHelper.DeepLinkPatientId != Guid.Empty)
            {
                deepLinkPatientId = SettingsHelper.DeepLinkPatientId;
                SettingsHelper.DeepLinkPatientId = Guid.Empty;
            }
            return deepLinkPatientId;
        }
        
        /// <summary>
        /// The order matters: the patient is read first because LoadTimeline uses
        /// Patient.PatientId, and Items is replaced with an empty list before any rows are added to
        /// it.
        /// </summary>
        private void Init(Guid patientId)
        {
            PatientId = patientId;
            UpdatePatient();
            Items = Factory.Binder.BuildReactiveList(new List<TimelineItem>(), OnClickItem);
            LoadTimeline();
        }

        #endregion

        #region Params

        private bool NeedToSyncTimeline
        {
            get
            {
                return needToSyncTimeline;
            }
            set
            {
                // Without the network version the flag stays false, so timeline changes alone
                // start no push on destroy; pending routines are still pushed.
                if (SettingsHelper.HasNetworkVersion)
                {
                    needToSyncTimeline = value;
                }
            }
        }
        [JsonProperty] public Guid? SelectedEventId { get; set; }

        [JsonProperty] public Guid PatientId { get; set; }

        /// <summary>
        /// Loaded by UpdatePatient. Loading, pinning and pulling all read it, so it must be set
        /// before any of them run.
        /// </summary>
        Patient Patient { get; set; }

        TimelineBinding timeline;
        public TimelineBinding Timeline => timeline ?? (timeline = Factory.Bindings.Timeline);

        #endregion

        #region Bindings

        #region Header
        [ImageBinding(UIComponentName = "ivwAvatar", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay, Target = "PatientAvatarMedium")]
        public string ImgPath { get => imgPath; set => this.RaiseAndSetIfChanged(ref imgPath, value); }
        private string imgPath;

        [OWPropertyBinding(UIComponentName = "tvwName")]
        public string Name { get => name; set => this.RaiseAndSetIfChanged(ref name, value); }
        private string name;

        [OWPropertyBinding(UIComponentName = "tvwAge")]
        public string Age { get => age; set => this.RaiseAndSetIfChanged(ref age, value); }
        private string age;

        [OWPropertyBinding(UIComponentName = "tvwCity")]
        public string City { get => city; set => this.RaiseAndSetIfChanged(ref city, value); }
        private string city;

        [OWPropertyBinding(UIComponentName = "tvwCity", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool IsCityVisible { get => isCityVisible; private set => this.RaiseAndSetIfChanged(ref isCityVisible, value); }
        private bool isCityVisible;

        public bool GraphEnabled { get => graphEnabled; set => this.RaiseAndSetIfChanged(ref graphEnabled, value); }
        private bool graphEnabled;

        public bool ModeSequence { get => modeSequence; set => this.RaiseAndSetIfChanged(ref modeSequence, value); }
        private bool modeSequence;

        public bool? ShowSaveSequenceButton { get => showSaveSequenceButton; set => this.RaiseAndSetIfChanged(ref showSaveSequenceButton, value); }
        private bool? showSaveSequenceButton;
        #endregion

        #region Body

        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "btAddElement")]
        public ICommand AddElementViewCommand => addElementViewCommand ?? (addElementViewCommand = BuildCommand((() =>
        {
            // The sample patient is read-only here, as in the edit, delete and share actions
            // further down.
            if (PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }

            // Any memo audio still playing is stopped before the add screen opens.
            StopPlayingMemos();
            Factory.Navigator.StartView(eViewKind.AddElement);
        })));

        private ICommand addElementViewCommand;

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "pbLoading")]
        public bool Loading
        {
            get { return loading; }
            set { this.RaiseAndSetIfChanged(ref loading, value); }
        }

        private bool loading;

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "vEmptyPlaceHolder")]
        public bool ShowEmptyPlaceHolder
        {
            get { return showEmptyPlaceHolder; }
            set { this.RaiseAndSetIfChanged(ref showEmptyPlaceHolder, value); }
        }
        private bool showEmptyPlaceHolder;

        /// <summary>
        /// Set the first time an automatic pull starts, so that each later PullTimeline call
        /// without manualRefresh only re-pins the current event.
        /// </summary>
        private bool DataPulled { get; set; }

        [SpecificBinding(Platform = eBindingPlatform.Ios, SpecificBinding = eSpecificBinding.NetworkActivityIndicator)]
        [OWPropertyBinding(Platform = eBindingPlatform.Android, PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "pbSyncLoader")]
        public bool LoadingServer
        {
            get { return loadingServer; }
            set { this.RaiseAndSetIfChanged(ref loadingServer, value); }
        }

        private bool loadingServer;

        /// <summary>
        /// Also passed to ScrollTopOfList in OnReload and used as the second component of the iOS
        /// refresh binding.
        /// </summary>
        const string ListTimeline = "rvTimeline";
        [ListBinding(UIComponentName = ListTimeline)]
        public AppReactiveList<TimelineItem> Items { get; set; }
        #endregion

        #region Actions
        [CommandBinding(UIComponentName = "btSeePatient")]
        public ICommand SeePatientCommand => seePatientCommand ?? (seePatientCommand = BuildCommand(() =>
        {
            // In routine selection mode, taps on the header do not leave the screen.
            if (ModeSequence)
            {
                return;
            }
            Factory.Navigator.StartView(eViewKind.SeePatient);
        }));

        ICommand seePatientCommand;

        [CommandBinding(UIComponentName = "swipeContainer", Type = eEventType.Refreshed)]
        public ICommand RefreshTimelineCommand => refreshTimelineCommand ?? (refreshTimelineCommand = BuildCommand((() =>
        {
            PullTimeline(manualRefresh: true);
        })));

        ICommand refreshTimelineCommand;

        [SpecificBinding(Platform = eBindingPlatform.Ios, SpecificBinding = eSpecificBinding.SwipeContainerRefreshing, UIComponentName = "swipeContainer")]
        public bool ContainerRefreshing
        {
            get
            {
                return containerRefreshing;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref containerRefreshing, value);
            }
        }
        private bool containerRefreshing;

        [TWPropertyBinding(Platform = eBindingPlatform.Android, UIComponentName = "swipeContainer", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        [SpecificBinding(Platform = eBindingPlatform.Ios, SpecificBinding = eSpecificBinding.SwipeContainerEnabled, UIComponentName = "swipeContainer", UIComponentName2 = ListTimeline)]
        public bool ContainerEnabled
        {
            get
            {
                return containerEnabled;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref containerEnabled, value);
            }
        }
        private bool containerEnabled;

        #endregion
        #endregion
        #region Private Methods

        /// <summary>
        /// Lookup tables used to turn events into rows, keyed by their ids. ToDictionary throws on
        /// a duplicate key, so a repeated id in a table stops loading.
        /// </summary>
        private Dictionary<Guid, Constante> Constantes;
        private Dictionary<Guid, Auteur> Auteurs;
        private Dictionary<Guid, Traitement> Traitements;

        /// <summary>
        /// Called again before each batch of changes, so rows built later see referenced entries
        /// saved since the first load.
        /// </summary>
        private void LoadAuxiliaryData()
        {
            Constantes = Factory.DatabaseManager.GetConstantes().ToDictionary(c => c.ConstanteId);
            Auteurs = Factory.DatabaseManager.Table<Auteur>().ToDictionary(a => a.AuteurId);
            Traitements = Factory.DatabaseManager.Table<Traitement>().ToDictionary(t => t.TraitementId);
        }

        /// <summary>
        /// Runs as async void, so exceptions escaping the outer await are not seen by Init. The row
        /// building happens on a worker thread, and the continuation moves back to the UI thread
        /// before it touches Items or the bound flags.
        /// </summary>
        private async void LoadTimeline()
        {
            Loading = true;
            await Task.Run(() =>
            {
                LoadAuxiliaryData();

                return TimelineHelper.BuildItems(Patient.PatientId,
                    Constantes,
                    Auteurs,
                    Traitements,
                    OnMemoClicked);
            }).ContinueWith((t) =>
            {
                Factory.UIHelper.RunOnUiThread(() =>
                {
                    try
                    {
                        try
                        {
                            // t.Result rethrows any failure of the build as an AggregateException.
                            // The outer catch logs it and shows it, while the finally still clears
                            // the spinner and sets the placeholder.
                            Items.AddRange(t.Result);
                        }
                        finally
                        {
                            Loading = false;
                            ShowEmptyPlaceHolder = Items.Count == 0;
                        }

                        UpdateGraphEnabledFlag();
                        // The pull starts only after the local rows are in place.
                        // ManageTimelineItems then merges the diffs into the existing list instead
                        // of taking its empty-list branch.
                        PullTimeline();
                    }
                    catch (Exception ex)
                    {
                        Factory.LogManager.AddError(ex, PatientId);
                        ASUiHelper.ShowErrorDialog(ex.ToString());
                    }
                });
            });
        }

        /// <summary>
        /// The pinned event is read from the database, so PinEvent is told not to write it back or
        /// change its sync status. Only the row at the top is rebuilt.
        /// </summary>
        private void PinCurrentEvent()
        {
            PinEvent(Factory.DatabaseManager.GetCurrentPinnedEvent(Patient.PatientId), true, false, false);
        }

        /// <summary>
        /// Shows or hides the pinned copy at the top of the list, where Items[0] is the pin heading
        /// and Items[1] the copy. When _needUpdateDb is true it also stores the pin state and marks
        /// the timeline for sync. A null event does nothing.
        /// </summary>
        private void PinEvent(Evenement _event, bool _toPin, bool _needUpdateDb = true, bool _updateSyncStatus = true)
        {
            if (_event == null)
            {
                return;
            }

            if (_needUpdateDb)
            {
                _event.PinInDb(_toPin, _updateSyncStatus);
                NeedToSyncTimeline = true;
            }

            // Add item
            if (_toPin)
            {
                TimelineItem item = TimelineHelper.ConvertEventInternal(_event,
                    Constantes,
                    Auteurs,
                    Traitements,
                    OnMemoClicked,
                    "starIcon".Translate(),
                    _event.DateCreation.ToString(DateFormat.PinnedTimelineEvent),
                    false,
                    false,
                    ModeSequence);

                // Pinning requires at least one row in Items, since Items[0] is read here.
                if (Items[0].IsPinSection)
                {
                    // Needed so that we don't re-add an item already added
                    var oldEventId = Items[1].EventId;
                    if (oldEventId != _event.EvenementId)
                    {
                        // Replaces the previous pinned copy in place. The old event is then passed
                        // as an update so that its dated row is rebuilt without the pin mark.
                        Items[1] = item;
                        Evenement oldEvent = Factory.DatabaseManager.Find<Evenement>(e => e.EvenementId == oldEventId);
                        ManageTimelineItems(null, new[] {oldEvent}, null);
                    }
                }
                else
                {
                    Items.InsertRange(0, new TimelineItem[]
                    {
                        new PinSectionTimelineItem("aLaUne".Translate(), "starIcon".Translate()),
                        item
                    });
                }
            }
            else
            {
                // Unpinning assumes the pin heading and its copy are the first two rows. The event
                // is then refreshed as an update so its dated row loses the pin mark.
                Items.RemoveRange(0, 2);
                ManageTimelineItems(null, new[] {_event}, null);
            }
        }

        /// <summary>
        /// Pulls server changes for the patient. manualRefresh comes from the swipe gesture and
        /// uses the swipe spinner; an automatic pull uses the network indicator and locks the swipe
        /// until it ends. Without the network version, after an automatic pull has already run, or
        /// for the sample patient, it only re-pins the current event.
        /// </summary>
        private async void PullTimeline(bool manualRefresh = false)
        {
            if (SettingsHelper.HasNetworkVersion && (!DataPulled || manualRefresh) && PatientId != GlobalConsts.PatientSampleId)
            {
                DataPulled = true;
                if (manualRefresh)
                {
                    ContainerRefreshing = true;
                }
                else
                {
                    LoadingServer = true;
                    ContainerEnabled = false;
                }

                // The screen is captured now so that, when the pull fails, the retry bar only
                // appears if the user has not moved to another screen meanwhile.
                var currentView = Factory.Navigator.GetCurrentView<IView<Factory, eViewKind, DatabaseManager, LogManager, Guid>>();
                await Task.Run(() =>
                {
                    SynchronizerManager syncManager = SynchronizerManager.New();

                    // The returned token is kept so OnDestroyed can cancel a pull still running.
                    // The callback clears it as soon as the pull reports back. The last sync date
                    // of the patient is passed along with the callback.
                    PullToken = syncManager.TimelinePull(PatientId, pullResult =>
                    {
                        PullToken = null;
                        if (!string.IsNullOrEmpty(pullResult.Message))
                        {
                            Factory.LogManager.AddError(pullResult.Message, null, PatientId);
                        }

                        // The list is changed on the UI thread only, where the screen reads it
                        // and the user's taps change it too.
                        Factory.UIHelper.RunOnUiThread(() =>
                        {
                            if (pullResult.HasData)
                            {
                                // Groups the pulled events by sync action, each pair holding the
                                // event as its key and the action as its value. Indexing a lookup
                                // by an action with no events gives an empty sequence, never null.
                                var diffEvents = pullResult.Items.ToLookup(g => g.Value, g => g.Key);
                                ManageTimelineItems(diffEvents[eSyncAction.Added], diffEvents[eSyncAction.Updated], diffEvents[eSyncAction.Deleted], highlightBackground: true);
                            }

                            // Runs whether or not the pull brought data, so the pinned copy at the
                            // top matches the database after the merge.
                            PinCurrentEvent();

                            if(manualRefresh)
                            {
                                ContainerRefreshing = false;
                            }
                            else
                            {
                                LoadingServer = false;
                                ContainerEnabled = true;   
                            }
                            
                            // A canceled pull, such as one canceled when the screen is destroyed,
                            // shows no retry bar. The bar offers a manual retry only when the
                            // device reports a connection.
                            if (!pullResult.IsSuccess && !pullResult.IsCanceled)
                            {
                                var isCurrentView = Factory.Navigator.GetCurrentView<IView<Factory, eViewKind, DatabaseManager, LogManager, Guid>>() == currentView;

                                if (isCurrentView)
                                {
                                    Action refreshAction = null;
                                    if (Factory.DeviceManager.CheckConnectionAvailable())
                                    {
                                        refreshAction = refreshAction ?? (refreshAction = () => PullTimeline(manualRefresh: true));
                                    }

                                    ASUiHelper.ShowRefreshSnackBar(refreshAction);
                                }
                            }
                        });

                    }, Patient.LastSyncDateData);
                });
            }
            else
            {
                PinCurrentEvent();
            }
        }

        /// <summary>
        /// Applies added, updated and deleted events to the displayed list. On an empty list it
        /// just converts the adds and updates, newest first. Otherwise updates are handled as a
        /// removal followed by an insert, so a changed date moves the row to its new place.
        /// </summary>
        private void ManageTimelineItems(IEnumerable<Evenement> toAdd, IEnumerable<Evenement> toUpdate, IEnumerable<Evenement> toDelete, bool highlightBackground = false)
        {
            LoadAuxiliaryData();

            if (Items.Count == 0)
            {
                List<Evenement> eventsToAdd = new List<Evenement>();
                if (toAdd != null)
                {
                    eventsToAdd.AddRange(toAdd);
                }
                if (toUpdate != null)
                {
                    eventsToAdd.AddRange(toUpdate);
                }
                List<TimelineItem> itemsToAdd = TimelineHelper.ConvertEvents(eventsToAdd.OrderByDescending(e => e.DateCreation),
                    Constantes,
                    Auteurs,
                    Traitements,
                    OnMemoClicked,
                    false,
                    highlightBackground,
                    ModeSequence);
                Items.AddRange(itemsToAdd);
                PinCurrentEvent();
            }
            else
            {
                // A one-element buffer reused for each converted event, so the converter is called
                // with a single event at a time.
                Evenement[] currentEvent = new Evenement[1];

                // Treat deletion and update
                List<Evenement> toBeRemoved = new List<Evenement>();
                if (toUpdate != null)
                {
                    // Needed to remove items that will be updated...
                    toBeRemoved.AddRange(toUpdate);
                }
                if (toDelete != null)
                {
                    toBeRemoved.AddRange(toDelete);
                }

                foreach (var evenement in toBeRemoved)
                {
                    var i = Items.IndexOf(e => e.EventId == evenement.EvenementId);
                    // Found at index 1 under a pin heading, the match is the pinned copy at the
                    // top, not the event's dated row. That row is removed by the recursive pass
                    // below.
                    bool hasPinSection = HasPinSection() && i == 1;

                    if (i >= 0)
                    {
                        // When the row is the only one under its day heading, the heading at i - 1
                        // is removed with it.
                        if (IsSingleItemForTheDay(i))
                        {
                            Items.RemoveRange(i - 1, 2);
                        }
                        else
                        {
                            Items.RemoveAt(i);
                        }

                        if (hasPinSection)
                        {
                            // Passing the event as a deletion removes its dated row too, because
                            // the second search no longer finds the pinned copy.
                            ManageTimelineItems(null, null, new[] {evenement});
                        }
                    }
                }

                // Treat inserts
                List<Evenement> eventsToAdd = new List<Evenement>();
                if (toAdd != null)
                {
                    eventsToAdd.AddRange(toAdd);
                }
                if (toUpdate != null)
                {
                    eventsToAdd.AddRange(toUpdate);
                }

                foreach (Evenement e in eventsToAdd)
                {
                    currentEvent[0] = e;
                    var newItems = TimelineHelper.ConvertEvents(currentEvent,
                        Constantes,
                        Auteurs,
                        Traitements,
                        OnMemoClicked,
                        false,
                        highlightBackground,
                        ModeSequence);
                    // Converting one event gives a list whose second entry is the event's row. The
                    // whole list is inserted only when no row of that day exists yet, so a new day
                    // gets its heading.
                    var item = newItems[1];

                    var index = FindOrderedListIndex(item);
                    bool sectionExists = IsSectionExisting(item);
                    // Index 1 would fall between the pin heading and the pinned copy, so the
                    // insert is moved past them. For example, with [pin heading, pinned copy, day
                    // heading, …], a row for an existing day goes to 3, just under the day
                    // heading. A new day's rows go to 2, before the old first heading.
                    if (HasPinSection() && index == 1)
                    {
                        index += sectionExists ? 2 : 1;
                    }

                    if (sectionExists)
                    {
                        Items.Insert(index, item);
                    }
                    else
                    {
                        Items.InsertRange(index, newItems);
                    }

                    // A row that arrives pinned also gets its copy at the top, without writing to
                    // the database again.
                    if (item.IsPinned)
                    {
                        PinEvent(e, true, false, false);
                    }
                }
            }

            // Every caller, the pull's callback included, runs on the UI thread; the placeholder
            // is still posted there, so it follows once the queued work before it has run.
            Factory.UIHelper.RunOnUiThread(() =>
            {
                ShowEmptyPlaceHolder = Items.Count == 0;
            });
        }

        /// <summary>
        /// Needs more than one row, so a lone pin heading with no copy beneath it does not count.
        /// </summary>
        private bool HasPinSection()
        {
            return Items.Count() > 1 && Items[0].IsPinSection;
        }

        /// <summary>
        /// Returns where a new row belongs in the sorted list, using TimelineItemComparer. A
        /// negative search result is turned back into the insertion point with ~, as
        /// List&lt;T&gt;.BinarySearch does. A null Items gives 0.
        /// </summary>
        private int FindOrderedListIndex(TimelineItem newItem)
        {
            int index = 0;
            if (Items != null)
            {
                index = Items.BinarySearch(newItem, new TimelineItemComparer());

                if (index < 0)
                {
                    index = ~index;
                }
            }

            return index;
        }

        /// <summary>
        /// A row is alone for its day when a section sits just above it, and the row below is
        /// either a section or does not exist. Index 0 is never treated as alone, because nothing
        /// sits above it.
        /// </summary>
        private bool IsSingleItemForTheDay(int index)
        {
            if (index == 0)
            {
                return false;
            }
            if (index == Items.Count - 1)
            {
                return Items[index - 1].IsSection;
            }
            return Items[index - 1].IsSection && Items[index + 1].IsSection;
        }

        /// <summary>
        /// Matches on the calendar date only: any row of the same day means the heading already
        /// exists, so only the event row is inserted.
        /// </summary>
        private bool IsSectionExisting(TimelineItem _item)
        {
            return Items.Any(e => e.DateCreation.Date == _item.DateCreation.Date);
        }

        /// <summary>
        /// Memos keep playing only when the tapped row is a memo that is already playing. In
        /// sequence mode a tap toggles the selection, and rows disabled for sequences ignore it.
        /// Otherwise the row handles its own tap. In every case the row is redrawn.
        /// </summary>
        public void OnClickItem(TimelineItem item)
        {
            SelectedEventId = item.EventId;

            if (item.GetType() != typeof(MemoTimelineItem) || !(item as MemoTimelineItem).IsPlaying)
            {
                StopPlayingMemos();
            }

            if (ModeSequence)
            {
                if (!item.DisabledForSequence)
                {
                    ToggleItem(item);
                }
            }
            else
            {
                item.OnClick(this);
            }

            Items.Refresh(item);
        }

        public void OnMemoClicked(MemoTimelineItem item)
        {
            Items.Refresh(item);
        }

        /// <summary>
        /// Only one event can be pinned per patient. The previous one is unpinned first, and its
        /// sync status is left unchanged. The tapped event is then pinned or unpinned according to
        /// its row, and that flag is flipped last, after PinEvent has read it.
        /// </summary>
        public void OnPinClicked(TimelineItem item)
        {
            // unpin the other event
            var pinnedEvent = Factory.DatabaseManager.GetCurrentPinnedEvent(Patient.PatientId);
            if (pinnedEvent != null && pinnedEvent.EvenementId != item.EventId)
            {
                PinEvent(pinnedEvent, false, _updateSyncStatus: false);
            }

            // pin the item
            var currentEvent = Factory.DatabaseManager.Find<Evenement>(e => e.EvenementId == item.EventId);
            PinEvent(currentEvent, !item.IsPinned);

            item.IsPinned = !item.IsPinned;
        }

        /// <summary>
        /// Only the event's author may change its date, and only with the network version. The
        /// selected id is kept so that the date picker's result, handled in OnResult, knows which
        /// event to move.
        /// </summary>
        public void OnEditItem(TimelineItem item)
        {
            if (PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }

            if (item.AuteurId != SettingsHelper.UserId)
            {
                var oldAuthor = Factory.DatabaseManager.Find<Auteur>(item.AuteurId);
                ASUiHelper.ShowErrorDialog(string.Format("{0} \n\nDemandez à {1} de modifier la date.", "cantModifyEvent".Translate(), oldAuthor.FullName));
                return;
            }

            if (!SettingsHelper.HasNetworkVersion)
            {
                Factory.InAppManager.ShowAlbuSoinsReseauPopup();
                return;
            }

            SelectedEventId = item.EventId;
            Factory.Navigator.StartView(eViewKind.DateTimePicker);
        }

        public void OnDeleteItem(TimelineItem item)
        {
            if (PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }

            if (item.AuteurId != SettingsHelper.UserId)
            {
                var oldAuthor = Factory.DatabaseManager.Find<Auteur>(item.AuteurId);
                ASUiHelper.ShowErrorDialog(string.Format("{0} \n\nDemandez à {1} de le supprimer.", "cantModifyEvent".Translate(), oldAuthor.FullName));
                return;
            }

            string msg = item.IsPinned ? "Attention, cet élément est épinglé." : null;
            // Runs only once the deletion is confirmed; msg adds a warning when the event is
            // pinned.
            Factory.UIHelper.ShowConfirmDeleteDialog("cet élément", () =>
            {
                Evenement deletedEvent = Factory.DatabaseManager.DeleteEvenement(item.EventId);
                int index = Items.IndexOf(item);

                // Remove pinned event from timeline
                if (item.IsPinned)
                {
                    PinEvent(deletedEvent, false, _updateSyncStatus: false);
                    // Unpinning removed the two rows at the top, so the row's position moves up by
                    // two.
                    index = index - 2;
                }

                // Remove empty section if this is the last item for this date:
                //	Case 1: it's the last item of the timeline and the previous item is a section
                //	Case 2: it's not the last item, but the next item is a section too
                if (Items[index - 1].IsSection && (index == Items.Count - 1 || Items[index + 1].IsSection))
                {
                    index--;

                    Items.RemoveAt(index);
                }

                Items.RemoveAt(index);

                UpdateGraphEnabledFlag();
                ShowEmptyPlaceHolder = Items.Count == 0;
                NeedToSyncTimeline = true;
            }, null, msg);
        }

        /// <summary>
        /// UpdateEvenement returns the id of the event to show, or null when nothing changed. The
        /// same id updates the row in place; a different id adds that event and removes the edited
        /// one.
        /// </summary>
        public void OnNewDateSelected(DateTime dt)
        {
            if (SelectedEventId != null)
            {
                var currentEvent = Factory.DatabaseManager.Find<Evenement>(e => e.EvenementId == SelectedEventId);
                var shownEventId = Factory.DatabaseManager.UpdateEvenement(currentEvent, dt);
                if (shownEventId != null)
                {
                    Evenement shownEvent = Factory.DatabaseManager.Find<Evenement>(e => e.EvenementId == shownEventId);

                    if (SelectedEventId == shownEventId)
                    {
                        ManageTimelineItems(null, new[] {shownEvent}, null);
                    }
                    else
                    {
                        ManageTimelineItems(new[] {shownEvent}, null, new[] {currentEvent});
                    }

                    NeedToSyncTimeline = true;
                }
            }
        }

        public void ShowGraph()
        {
            SelectedEventId = null;
            Factory.Navigator.StartView(eViewKind.ConstanteChart);
        }

        public void ShowMenu()
        {
            string[] choices =
            {
                "createRoutine".Translate()
            };

            Factory.UIHelper.ShowSelectionDialog(null, choices, index =>
            {
                if (index == 0)
                {
                    SwitchSequenceMode();
                }
            });
        }

        /// <summary>
        /// Export choices, in order: nothing to export, the network version goes straight to
        /// picking dates, then a cap for the free version. For example, 101 rows that are not day
        /// headings triggers the upgrade popup. Otherwise the date screen opens once the export
        /// promotion has been shown, and the info screen before that.
        /// </summary>
        public void ExportPatient()
        {
            if (Items.Count == 0)
            {
                ASUiHelper.ShowInfoDialog("Il n'y a aucun élément à exporter dans le dossier de soins.");
                return;
            }

            if (SettingsHelper.HasNetworkVersion)
            {
                Factory.Navigator.StartView(eViewKind.ExportTimelineDate);
                return;
            }

            int maxItemsCount = 100;

            if (Items.Where(i => !(i is SectionTimelineItem)).Count() > maxItemsCount)
            {
                Factory.InAppManager.ShowAlbuSoinsReseauPopup("discoverNetworkVersionFeatureExportTooBig".Translate(GlobalConsts.SoftwareName));
                return;
            }

            if(SettingsHelper.ExportPromShowed)
            {
                Factory.Navigator.StartView(eViewKind.ExportTimelineDate);
                return;
            }

            Factory.Navigator.StartView(eViewKind.ExportTimelineInfo);
        }

        public void SharePatient()
        {
            if (PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }

            // Sharing goes ahead only when the popup helper returns true. It syncs first when the
            // timeline has unpushed changes.
            if (Factory.InAppManager.ShowAlbuSoinsReseauPopupIfNeeded())
            {
                SharePatients(new[] {Patient.PatientId}, syncDataBefore: NeedToSyncTimeline);
            }
        }

        /// <summary>
        /// Stops every memo that is playing and redraws each stopped row; a null Items is ignored.
        /// </summary>
        void StopPlayingMemos()
        {
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    if (item != null && item.GetType() == typeof(MemoTimelineItem))
                    {
                        var memoItem = item as MemoTimelineItem;
                        if (memoItem.IsPlaying)
                        {
                            memoItem.StopMemo();
                            Items.Refresh(memoItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the patient from the database and refreshes the header bindings. The city label
        /// is hidden when the city is blank.
        /// </summary>
        void UpdatePatient()
        {
            Patient = Factory.DatabaseManager.Find<Patient>(PatientId);
            Name = Patient.GetFullName();
            Age = Patient.GetAge();
            City = Patient.Ville;
            IsCityVisible = !string.IsNullOrWhiteSpace(City);
            ImgPath = Patient.GetAvatar(true);
        }

        CancellationTokenSource PullToken;
        private bool needToSyncTimeline;

        /// <summary>
        /// Cancels a pull still in flight, then starts a background push when the timeline changed
        /// or the patient has routines waiting to be sent. The push runs without being awaited;
        /// failures are only logged.
        /// </summary>
        public override void OnDestroyed()
        {
            base.OnDestroyed();
            StopPlayingMemos();

            if (PullToken != null)
            {
                if (PullToken.Token.CanBeCanceled)
                {
                    PullToken.Cancel();
                }
            }

            bool has_sequences_to_send = Factory.DatabaseManager.LoadObjectsToPush<Sequence>().Count(s => s.PatientId == PatientId) > 0;
            if (NeedToSyncTimeline || has_sequences_to_send)
            {
                Task.Run(() =>
                {
                    SynchronizerManager syncManager = SynchronizerManager.New();
                    syncManager.TimelinePush(PatientId, pushResult =>
                    {
                        if (!string.IsNullOrEmpty(pushResult.Message))
                        {
                            Factory.LogManager.AddError(pushResult.Message, patientId: PatientId);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Runs when the screen is shown again. Events created after the newest displayed event are
        /// loaded and added, the list is scrolled to the top, and the screen title and routine
        /// message set by earlier actions are applied now.
        /// </summary>
        internal override void OnReload()
        {
            base.OnReload();

            UpdatePatient();

            var currentLatestEvent = DateTime.MinValue;
            if (Items.Count > 1)
            {
                // The newest event row sits under its day heading: index 1 normally, or 3 when the
                // pin heading and pinned copy take the first two rows. With one row or none, every
                // event of the patient counts as newer.
                var itemIndex = Items[0].IsPinSection ? 3 : 1;
                currentLatestEvent = Items[itemIndex].DateCreation;
            }

            var evenements = Factory.DatabaseManager.GetEvenements(PatientId, p => p.DateCreation > currentLatestEvent);
            if (evenements.Count > 0)
            {
                Factory.UIHelper.ScrollTopOfList(ListTimeline);
                NeedToSyncTimeline = true;

                LoadAuxiliaryData();
                ManageTimelineItems(evenements, null, null);
                UpdateGraphEnabledFlag();
            }
            
            if (needSetDefaultScreenTitle)
            {
                SetDefaultScreenTitle();
                needSetDefaultScreenTitle = false;
            }
            
            if (sequenceSuccessMessage != null)
            {
                Factory.UIHelper.ShowInfoNotModal(sequenceSuccessMessage, shortDuration: false);
                sequenceSuccessMessage = null;
            }
        }

        private void SetDefaultScreenTitle()
        {
            Factory.UIHelper.SetScreenTitle(timelineTitle);
        }

        private void UpdateGraphEnabledFlag()
        {
            GraphEnabled = Items.Any(i => i is ConstanteTimelineItem);
        }
        
        public override void OnResult(object _vm)
        {
            base.OnResult(_vm);

            if (_vm is DateTimePickerViewModel dateResultVm)
            {
                OnNewDateSelected(dateResultVm.CurrentDateTime);
            }
            else if (_vm is AddNewSequenceViewModel sequenceResultVm)
            {
                // The message is only stored here; OnReload shows it once the timeline is visible
                // again.
                sequenceSuccessMessage = "routineSaved".Translate(sequenceResultVm.TypeName);
                NeedToSyncTimeline = true;
            }
            else if (_vm is AddPhotoViewModel || _vm is NewTreatmentViewModel)
            {
                // The entry opened was edited on a screen above it: it is redrawn, with the other
                // entries of its treatment.
                Evenement edited = Factory.DatabaseManager.Find<Evenement>(SelectedEventId.Value);
                // For an event with no treatment only that event is redrawn. Otherwise every event
                // of the patient with the same treatment id is passed as an update.
                ManageTimelineItems(null, edited.TraitementId == null ? new List<Evenement> { edited } : Factory.DatabaseManager.GetEvenements(PatientId, e => e.TraitementId == edited.TraitementId), null);
                NeedToSyncTimeline = true;
            }
        }

        #endregion

        public string GetSequenceNextButtonText => "next".Translate();
        
        /// <summary>
        /// The sample patient sees only the patient-detail tip. Other patients see the add-element
        /// tip first, when it is unseen and the add button is shown, and then the detail tip.
        /// </summary>
        public void ShowTutos(Func<object> addElementGetter, Func<object> patientDetailGetter)
        {
            if (PatientId == GlobalConsts.PatientSampleId)
            {
                ShowTutoPatientDetail(patientDetailGetter);
            }
            else
            {
                ShowTutoAddElement(addElementGetter, patientDetailGetter);
            }
        }

        private void ShowTutoAddElement(Func<object> addElementGetter, Func<object> patientDetailGetter)
        {
            if (!SettingsHelper.TutoTimelineAdd && Timeline.ShowBtAdd)
            {
                Factory.UIHelper.ShowTuto(addElementGetter(), "Ajouter un élément", "Touchez le bouton pour ajouter des éléments", () =>
                {
                    SettingsHelper.TutoTimelineAdd = true;
                    ShowTutoPatientDetail(patientDetailGetter);
                });
            }
            else
            {
                ShowTutoPatientDetail(patientDetailGetter);
            }
        }

        private void ShowTutoPatientDetail(Func<object> patientDetailGetter)
        {
            if (!SettingsHelper.TutoTimelinePatient)
            {
                Factory.UIHelper.ShowTuto(patientDetailGetter(), "Fiche du patient", "Touchez le bandeau pour consulter la fiche du patient", () =>
                {
                    SettingsHelper.TutoTimelinePatient = true;
                });
            }
        }

        /// <summary>
        /// Clears the selection, swipe lock and sequence flags on the given rows, or on all rows.
        /// It acts only while ModeSequence is still true, which is why SwitchSequenceMode calls it
        /// before clearing the mode.
        /// </summary>
        private void UpdateItemsForSequence(IEnumerable<TimelineItem> _items = null)
        {
            if (ModeSequence)
            {
                _items = _items ?? Items;
                _items.ForEach(i => i.DisableSwipe = i.Selected = i.IsInSequenceMode = false);
            }
        }
        
        #region Sequence

        /// <summary>
        /// Toggles routine selection mode. Entering it needs a non-empty timeline: swipe is locked
        /// on every row, archived treatments cannot be picked, and the selection is emptied.
        /// Leaving it resets the rows, hides the save button and restores the title, both now and
        /// on the next reload.
        /// </summary>
        public void SwitchSequenceMode()
        {
            if (ModeSequence)
            {
                UpdateItemsForSequence(null);
                ModeSequence = false;
                saveSequenceButtonAdded = false;
                needSetDefaultScreenTitle = true;
                SetDefaultScreenTitle();
                ShowSaveSequenceButton = null;
            }
            else
            {
                if (Items.Count() == 0)
                {
                    Factory.UIHelper.ShowError("youCantAddARoutineOnAnEmptyTimeline".Translate());
                    return;
                }

                ModeSequence = true;
                Items.ForEach(i => i.IsInSequenceMode = i.DisableSwipe = true);
                Items.Where(i => i is TraitementTimelineItem traitementItem && traitementItem.IsArchived).ForEach(i =>
                {
                    i.DisabledForSequence = true;
                });
                SelectedSequenceItemIds.Clear();

                UpdateSequenceTitle();
            }
            Items.UpdateAllItemsData();
        }

        /// <summary>
        /// A pinned event is shown twice, as the copy at the top and as its dated row, so both rows
        /// carrying the pin are selected or unselected together.
        /// </summary>
        void SetPinnedItemsSelected(TimelineItem _item, bool _selected)
        {
            if (_item.IsPinned)
            {
                Items.Where(i => i.IsPinned).ForEach(i => i.Selected = _selected);
                Items.UpdateAllItemsData();
            }
            else
            {
                _item.Selected = _selected;
            }
        }

        private void ToggleItem(TimelineItem item)
        {
            // A tap on the copy at the top is redirected to the event's dated row. Single throws
            // unless exactly one other pinned row exists.
            if(item.IsPinned && Items.IndexOf(item) == 1 && Items.First().IsSection)
            {
                item = Items.Where(i => i.IsPinned && i != item).Single();
            }
            
            if (item.Selected)
            {
                SelectedSequenceItemIds.Remove(item.EventId);
                SetPinnedItemsSelected(item, false);
            }
            else
            {
                // At 20 selected ids, a further selection is refused with an error; unselecting is
                // still allowed.
                if (SelectedSequenceItemIds.Count() == SequenceItemsMaxCount)
                {
                    Factory.UIHelper.ShowError("youReachedTheRoutineItemsMaxCount".Translate());
                    return;
                }
                SelectedSequenceItemIds.Add(item.EventId);
                SetPinnedItemsSelected(item, true);
            }

            int selectionCount = SelectedSequenceItemIds.Count();
            // The save button is asked to appear only on the first selection after it was hidden,
            // and to hide when the selection becomes empty. Every other count sets it to null.
            if (selectionCount == 0)
            {
                ShowSaveSequenceButton = saveSequenceButtonAdded = false;
            }
            else if(selectionCount == 1 && !saveSequenceButtonAdded)
            {
                ShowSaveSequenceButton = saveSequenceButtonAdded = true;
            }
            else
            {
                ShowSaveSequenceButton = null;
            }
            
            UpdateSequenceTitle();
        }

        private void UpdateSequenceTitle()
        {
            int selectionCount = SelectedSequenceItemIds.Count();
            // The plural suffix is passed only above one. For example, 3 selected items pass (3,
            // "s") and 1 passes (1, null).
            Factory.UIHelper.SetScreenTitle("selectedItems".Translate(selectionCount, selectionCount > 1 ? "s" : null));
        }

        public void SaveSequence()
        {
            // Leaving the mode does not clear SelectedSequenceItemIds, so the chosen ids are still
            // held when the routine screen opens.
            SwitchSequenceMode();

            Factory.Navigator.StartView(eViewKind.AddNewSequence);
        }
        
        #endregion
    }
}
