/*
 * This read-only recap starts with an empty Items list, which is filled once when the screen is
 * opened from the routine-building screen.
 */
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The entries of the routine being named, as the timeline shows them.
    /// </summary>
    public class SequenceRecapViewModel : ViewModel
    {
        public SequenceRecapViewModel()
        {
            // No tap handler is given for the rows.
            Items = Factory.Binder.BuildReactiveList(new TimelineItem[0], null);
            AddInitiator<AddNewSequenceViewModel>(vm =>
            {
                DatabaseManager db = Factory.DatabaseManager;
                // The routine's entries are ordered newest first, then converted with dictionaries
                // keyed by id for constants, authors and treatments.
                Items.AddRange(TimelineHelper.ConvertEvents(vm.Evenements.OrderByDescending(e => e.DateCreation), db.GetConstantes().ToDictionary(c => c.ConstanteId),
                    db.Table<Auteur>().ToDictionary(a => a.AuteurId), db.Table<Traitement>().ToDictionary(t => t.TraitementId), null, false, false, false));
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "Récapitulatif";
            }
        }

        [ListBinding(UIComponentName = "rvTimeline")]
        public AppReactiveList<TimelineItem> Items { get; }
    }
}
