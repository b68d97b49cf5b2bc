using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The kinds of entry of one sort (vital signs, care acts) to pick for the patient's timeline;
    /// the add button makes a new kind, a row's delete button removes one.
    /// </summary>
    public abstract class SelectTypeViewModel<TType> : ViewModel, IDeletableViewModel
    {
        private readonly List<TType> types = new List<TType>();

        protected SelectTypeViewModel()
        {
            AddInitiator<AddElementViewModel>(vm => PatientId = vm.PatientId);
            Items = Factory.Binder.BuildReactiveList(new List<AddElementItem>(), item => OnTypeSelected(types[Items.IndexOf(item)]));
            LoadTypes();
        }

        public Guid PatientId { get; private set; }

        protected AppReactiveList<AddElementItem> Items { get; }

        [CommandBinding(UIComponentName = "btAddElement")]
        public ICommand AddTypeCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(AddTypeView));
            }
        }

        protected abstract eViewKind AddTypeView { get; }

        /// <summary>
        /// What a deletion removes, in the question ("ce type de soin").
        /// </summary>
        protected abstract string DeletedWhat { get; }

        protected abstract IEnumerable<TType> GetTypes();

        protected abstract AddElementItem ToItem(TType _type);

        protected abstract void OnTypeSelected(TType _type);

        protected abstract void DeleteType(TType _type);

        public void OnDeleteItem(AddElementItem _item)
        {
            TType type = types[Items.IndexOf(_item)];
            Factory.UIHelper.ShowConfirmDeleteDialog(DeletedWhat, () =>
            {
                DeleteType(type);
                LoadTypes();
            }, null, null);
        }

        /// <summary>
        /// Back from making a new kind: it is in the list.
        /// </summary>
        internal override void OnReload()
        {
            LoadTypes();
        }

        private void LoadTypes()
        {
            types.Clear();
            types.AddRange(GetTypes());
            Items.Clear();
            Items.AddRange(types.Select(ToItem));
        }
    }
}
