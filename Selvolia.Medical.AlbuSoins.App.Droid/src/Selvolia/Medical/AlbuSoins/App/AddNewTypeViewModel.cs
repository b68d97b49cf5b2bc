using ReactiveUI;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Names a new kind of entry of the user's own; saved, it closes and the list shows it.
    /// </summary>
    public abstract class AddNewTypeViewModel : ViewModel
    {
        private string typeName;

        [TWPropertyBinding(UIComponentName = "edtConstanteName")]
        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref typeName, value);
            }
        }

        /// <summary>
        /// The icons a new kind may take.
        /// </summary>
        protected abstract string[] Icons { get; }

        protected abstract void Insert(string _name, string _icon);

        /// <summary>
        /// Saves the kind named, with the icon at that index of Icons.
        /// </summary>
        public void SaveNewType(int _iconIndex)
        {
            if (string.IsNullOrWhiteSpace(TypeName))
            {
                ASUiHelper.ShowErrorDialog("Saisissez un nom.");
                return;
            }
            Insert(TypeName.Trim(), Icons[_iconIndex]);
            Factory.Navigator.CloseView(this);
        }
    }
}
