/*
 * Lets the user choose which timeline entries of one patient's period go into the export report.
 * When the screen is opened from the period screen, the initiator reads the patient and the period
 * bounds, loads the events created in that range and turns them into timeline items bound to the
 * list, with every tap routed to OnClickItem. A tap flips one entry, redraws its row and rebuilds
 * the screen title from SelectedItems. Export reads the same SelectedItems before it opens the
 * report screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The export's choice of entries; named here by ExportTimelineSelectionAdapter, which holds the
    /// timeline's ImageTag. The period's entries come all selected; a tap takes one out or back.
    /// </summary>
    public partial class ExportTimelineSelectionViewModel : ViewModel
    {
        public ExportTimelineSelectionViewModel()
        {
            AddInitiator<ExportTimelineDateViewModel>(vm =>
            {
                PatientId = vm.Patient.PatientId;
                // Both bounds are inclusive in the filter below, so an event created exactly at
                // PeriodEnd is kept.
                DateTime start = vm.PeriodStart, end = vm.PeriodEnd;
                var events = Factory.DatabaseManager.GetEvenements(PatientId, e => e.DateCreation >= start && e.DateCreation <= end);
                // Constants, authors and treatments are passed as dictionaries keyed by their id,
                // so each event's references can be looked up. ToDictionary throws if two rows
                // share an id.
                Items = Factory.Binder.BuildReactiveList(TimelineHelper.ConvertEvents(events,
                    Factory.DatabaseManager.GetConstantes().ToDictionary(c => c.ConstanteId),
                    Factory.DatabaseManager.Table<Auteur>().ToDictionary(a => a.AuteurId),
                    Factory.DatabaseManager.Table<Traitement>().ToDictionary(t => t.TraitementId),
                    null, true, false, false), OnClickItem);
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return SelectionTitle();
            }
        }

        public Guid PatientId { get; private set; }

        [ListBinding(UIComponentName = "rvTimeline")]
        public AppReactiveList<TimelineItem> Items { get; private set; }

        /// <summary>
        /// The entries to export, the latest first.
        /// </summary>
        public List<TimelineItem> SelectedItems
        {
            get
            {
                // Section rows never count, whatever their Selected flag, and the order is that of
                // Items.
                return Items.Where(i => !i.IsSection && i.Selected).ToList();
            }
        }

        private string SelectionTitle()
        {
            int count = SelectedItems.Count;
            // Only counts above one add the suffix: 3 passes "s", while 1 and 0 pass null.
            return "selectedItems".Translate(count, count > 1 ? "s" : null);
        }

        private void OnClickItem(TimelineItem _item)
        {
            // Section rows are headers and cannot be toggled.
            if (_item.IsSection)
            {
                return;
            }
            _item.Selected = !_item.Selected;
            // Only the changed row is refreshed. The title is rebuilt afterwards because the
            // selected count has just changed.
            Items.Refresh(_item);
            Factory.UIHelper.SetScreenTitle(SelectionTitle());
        }

        /// <summary>
        /// Makes the report of the selected entries.
        /// </summary>
        public void Export()
        {
            // If every entry was tapped off, a message is shown and the report screen is not
            // opened.
            if (SelectedItems.Count == 0)
            {
                ASUiHelper.ShowInfoDialog("Sélectionnez au moins un élément à exporter.");
                return;
            }
            Factory.Navigator.StartView(eViewKind.Report);
        }
    }
}
