/*
 * Lists the patient's treatments so they can be ticked and dispensed. Load reads them from the
 * local database and rebuilds Items while keeping the ids already ticked, and every change of
 * ticks goes through OnSelectionChanged so the dispense button and the select-all text follow it.
 * The screen is opened either from a routine, which sets ModeSequence, the button text and the
 * ticks of its current step, or from the add-element screen, which only gives the patient.
 * Dispensing writes timeline entries and closes the screen. Deleting archives, removes or marks a
 * treatment, and Refresh pulls from the server and then reloads.
 */
using System;
using System.Linq;
using System.Windows.Input;
using I18NPortable;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoins.App.Common.Synchro;
using Selvolia.Medical.AlbuSoins.App.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The patient's treatments: select some (a tap) and give them, each one an entry of the
    /// timeline; see, delete or add one; refresh from the server with the network version.
    /// </summary>
    public class SelectTreatmentViewModel : ViewModel
    {
        /// <summary>
        /// True while Refresh runs; it drives the pull-to-refresh spinner.
        /// </summary>
        private bool containerRefreshing;
        /// <summary>
        /// The routine's label for the right bar button, used only when ModeSequence is set.
        /// </summary>
        private string stepButtonText;

        public SelectTreatmentViewModel()
        {
            // A tap flips the row's tick, redraws that row, then re-raises the properties that
            // depend on the ticks.
            Items = Factory.Binder.BuildReactiveList<TreatmentItem>(null, item =>
            {
                item.Selected = !item.Selected;
                Items.Refresh(item);
                OnSelectionChanged();
            });
            // Opened from a routine: Load runs first, then every row is set, so the ticks kept by
            // Load are replaced by those of the routine's current step.
            AddInitiator<AddNewSequenceViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                ModeSequence = true;
                stepButtonText = vm.StepButtonText;
                Load();
                foreach (TreatmentItem item in Items)
                {
                    // Ticked when some entry of the current step names this treatment.
                    item.Selected = vm.CurrentStep.Any(e => e.TraitementId == item.Traitement.TraitementId);
                }
                Items.UpdateAllItemsData();
                OnSelectionChanged();
            });
            // Opened to add an element: the list comes with no ticks to carry over.
            AddInitiator<AddElementViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                Load();
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "Traitements";
            }
        }

        public Guid PatientId { get; private set; }

        /// <summary>
        /// A routine's step (handed over by the routine); false otherwise.
        /// </summary>
        public bool ModeSequence { get; private set; }

        /// <summary>
        /// The treatment opened on its screen.
        /// </summary>
        public Guid SeenTraitementId { get; private set; }

        [ListBinding(UIComponentName = "rvTreatments")]
        public AppReactiveList<TreatmentItem> Items { get; }

        [OWPropertyBinding(UIComponentName = "vEmptyPlaceHolder", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowEmptyPlaceHolder
        {
            get
            {
                // Not raised by itself; Load and the delete confirmation raise it after the count
                // changes.
                return Items.Count == 0;
            }
        }

        public bool ShowProvideBt
        {
            get
            {
                return Items.Any(i => i.Selected);
            }
        }

        public string CheckAllText
        {
            get
            {
                // The Count check matters because All on an empty list is true, which would
                // otherwise show "Tout désélectionner" with nothing to untick.
                return Items.Count > 0 && Items.All(i => i.Selected) ? "Tout désélectionner" : "Tout sélectionner";
            }
        }

        [CommandBinding(UIComponentName = "fab")]
        public ICommand NewTreatmentCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.NewTreatment));
            }
        }

        /// <summary>
        /// Pulling to refresh is the network version's.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "swipeContainer", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        public bool ContainerEnabled
        {
            get
            {
                return SettingsHelper.HasNetworkVersion;
            }
        }

        [CommandBinding(UIComponentName = "swipeContainer", Type = eEventType.Refreshed)]
        public ICommand RefreshCommand
        {
            get
            {
                return BuildCommand(Refresh);
            }
        }

        public bool ContainerRefreshing
        {
            get
            {
                return containerRefreshing;
            }
            set
            {
                // Raises only when the value differs, so setting false twice notifies once.
                this.RaiseAndSetIfChanged(ref containerRefreshing, value);
            }
        }

        public string GetRightBarButtonText()
        {
            // In a routine the routine's own step label replaces "Dispenser".
            return ModeSequence ? stepButtonText : "Dispenser";
        }

        /// <summary>
        /// The patient's treatments in force, by name; the ones selected stay so.
        /// </summary>
        private void Load()
        {
            // The ticked ids are saved before Clear so the ticks survive the rebuild; a treatment
            // no longer returned by the query simply loses its tick.
            var selected = Items.Where(i => i.Selected).Select(i => i.Traitement.TraitementId).ToList();
            // Only this patient's treatments that are neither archived nor marked deleted, sorted
            // by Nom.
            var traitements = Factory.DatabaseManager.Table<Traitement>()
                .Where(t => t.PatientId == PatientId && !t.Archive && t.SyncStatus != eSyncStatus.Deleted).OrderBy(t => t.Nom).ToList();
            Items.Clear();
            Items.AddRange(traitements.Select(t => new TreatmentItem(t) { Selected = selected.Contains(t.TraitementId) }));
            this.RaisePropertyChanged(nameof(ShowEmptyPlaceHolder));
            OnSelectionChanged();
        }

        /// <summary>
        /// Back from a treatment's screens, which may have changed or added one.
        /// </summary>
        internal override void OnReload()
        {
            Load();
        }

        private void OnSelectionChanged()
        {
            this.RaisePropertyChanged(nameof(ShowProvideBt));
            this.RaisePropertyChanged(nameof(CheckAllText));
        }

        public void CheckAllClick()
        {
            // If any row is unticked, all get ticked; if all are ticked, all get unticked. On an
            // empty list, All is true, so select is false and nothing changes.
            bool select = !Items.All(i => i.Selected);
            foreach (TreatmentItem item in Items)
            {
                item.Selected = select;
            }
            Items.UpdateAllItemsData();
            OnSelectionChanged();
        }

        /// <summary>
        /// Each treatment selected is given now, by the user: an entry of the patient's timeline.
        /// </summary>
        public void OnProvideBtClicked()
        {
            // One timestamp for the whole batch, so every entry made by this tap has the same
            // DateCreation.
            DateTime now = DateTime.Now;
            // One Evenement per ticked treatment; with none ticked the inserted list is empty.
            Factory.DatabaseManager.InsertAll(Items.Where(i => i.Selected).Select(i => new Evenement(PatientId, eEvenementType.Traitement)
            {
                DateCreation = now,
                TraitementId = i.Traitement.TraitementId
            }).ToList());
            Factory.Navigator.CloseView(this);
        }

        public void OnSeeItem(TreatmentItem _item)
        {
            // Set before StartView so that the treatment screen can read which treatment to show.
            SeenTraitementId = _item.Traitement.TraitementId;
            Factory.Navigator.StartView(eViewKind.SeeTreatment);
        }

        public void OnDeleteItem(TreatmentItem _item)
        {
            // Nothing is deleted unless the user confirms; the row is then dropped from Items
            // directly, without a reload.
            Factory.UIHelper.ShowConfirmDeleteDialog("ce traitement", () =>
            {
                Delete(_item.Traitement);
                Items.Remove(_item);
                this.RaisePropertyChanged(nameof(ShowEmptyPlaceHolder));
                OnSelectionChanged();
            }, null, null);
        }

        /// <summary>
        /// A treatment already given is archived, kept for its entries; else it goes (at once when
        /// the server never had it).
        /// </summary>
        private void Delete(Traitement _traitement)
        {
            DatabaseManager db = Factory.DatabaseManager;
            // Counts the timeline entries that point to this treatment; with any, the treatment is
            // archived so those entries keep it, and Load's Archive filter hides it.
            if (db.ExecuteScalar<int>("SELECT COUNT(*) FROM Evenement WHERE TraitementId = ?", _traitement.TraitementId) > 0)
            {
                _traitement.Archive = true;
                db.UpdateChanged(_traitement);
            }
            else if (_traitement.SyncStatus == eSyncStatus.None)
            {
                // SyncStatus None means the server never had it, so the row can go at once.
                db.Delete(_traitement);
            }
            else
            {
                // Known to the server: it is marked Deleted so the sync can send the deletion, and
                // Load's filter hides it meanwhile.
                _traitement.SyncStatus = eSyncStatus.Deleted;
                db.Update(_traitement);
            }
        }

        /// <summary>
        /// Pulls the patient's treatments changed on the server, then lists them again.
        /// </summary>
        private async void Refresh()
        {
            ContainerRefreshing = true;
            // A pull-only context for this patient, built from the stored user and device.
            var context = new WithPatientSyncContext { UserId = SettingsHelper.UserId, DeviceId = SettingsHelper.DeviceId, PatientId = PatientId, Pull = true };
            try
            {
                // Synchronizes Traitement rows, picking them by their PatientId property.
                await new PatientEntitySynchronizer<Traitement>(nameof(Traitement.PatientId)).Synchronize(context);
                // Reloads, keeping the rows still ticked.
                Load();
            }
            catch (Exception e)
            {
                Factory.LogManager.AddError(e, PatientId);
                // Logs the error, then offers a snackbar whose retry calls Refresh again.
                ASUiHelper.ShowRefreshSnackBar(Refresh);
            }
            // Reached after success and after the catch alike, so the spinner always stops.
            ContainerRefreshing = false;
        }
    }
}
