/*
 * Lets the user tick practices for the patient form. The form's initiator seeds the selected ids
 * and starts Load, which reads every practice sorted by name off the UI thread and adds a row for
 * each, ticked when its id is selected. A tap runs Toggle, which flips the row and keeps the id
 * list in step. Validate only closes the view, and SelectedCabinetIds exposes the ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Picks the patient's practices among the user's; Validate hands them back to the form.
    /// </summary>
    public class SelectCabinetViewModel : ViewModel
    {
        private List<Guid> selected = new List<Guid>();
        private bool loading;

        public SelectCabinetViewModel()
        {
            Cabinets = Factory.Binder.BuildReactiveList(new List<CabinetListItem>(), Toggle);
            AddInitiator<PatientFormViewModel>(vm =>
            {
                // Copied with ToList, so toggles here change only this screen's list and not the
                // form's.
                selected = vm.CabinetIds.ToList();
                Load();
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "Cabinets";
            }
        }

        [ListBinding(UIComponentName = "rvCabinets")]
        public AppReactiveList<CabinetListItem> Cabinets { get; }

        [OWPropertyBinding(UIComponentName = "pbLoading", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool Loading
        {
            get
            {
                return loading;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref loading, value);
            }
        }

        public IReadOnlyList<Guid> SelectedCabinetIds
        {
            get
            {
                return selected;
            }
        }

        public void Validate()
        {
            Factory.Navigator.CloseView(this);
        }

        private void Toggle(CabinetListItem _item)
        {
            _item.Selected = !_item.Selected;
            // Removing before the possible add keeps each id in the list at most once, whatever
            // state it was in.
            selected.Remove(_item.CabinetId);
            if (_item.Selected)
            {
                selected.Add(_item.CabinetId);
            }
            Cabinets.Refresh(_item);
        }

        private async void Load()
        {
            Loading = true;
            // Loading shows the progress bar while the query runs on a worker thread; after the
            // await, the rows are added.
            List<Cabinet> cabinets = await Task.Run(() => Factory.DatabaseManager.Table<Cabinet>().OrderBy(c => c.Nom).ToList());
            // A selected id with no practice in the table gets no row, but it stays in selected
            // and is still returned.
            Cabinets.AddRange(cabinets.Select(c => new CabinetListItem(c.CabinetId, c.Nom, selected.Contains(c.CabinetId))));
            Loading = false;
        }
    }

    /// <summary>
    /// A row of the practices list: a practice of the user's, ticked when the patient is in it.
    /// </summary>
    public class CabinetListItem
    {
        public CabinetListItem(Guid _cabinetId, string _name, bool _selected)
        {
            CabinetId = _cabinetId;
            Name = _name;
            Selected = _selected;
        }

        public Guid CabinetId { get; }
        public string Name { get; }
        public bool Selected { get; set; }
    }
}
