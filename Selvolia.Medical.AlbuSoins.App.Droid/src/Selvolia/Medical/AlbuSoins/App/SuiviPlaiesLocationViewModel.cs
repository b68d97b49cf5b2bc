/*
 * Holds the wound's place for the follow-up: whether the body figure shows its front or its back,
 * a location text and a free detail, all three filled from the follow-up's wound at start. Each
 * zone command, built by Zone, writes into Location the zone's front name or, when the back is
 * shown, its back name, so the same tap on the head gives "Tête" or "Nuque". Switching the view
 * re-raises both side labels, which swap Droite and Gauche. The location text field also edits
 * Location directly, and DeleteCommand empties it.
 */
using System.Windows.Input;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The wound's place: a zone tapped on the body figure, seen from the front or the back, or
    /// typed, with a free detail.
    /// </summary>
    public class SuiviPlaiesLocationViewModel : ViewModel
    {
        /// <summary>
        /// Starts true, so the figure shows the front until the initiator sets the wound's stored
        /// view.
        /// </summary>
        private bool manIsFront = true;
        private string location, detail;

        public SuiviPlaiesLocationViewModel()
        {
            AddInitiator<AddSuiviPlaiesViewModel>(vm =>
            {
                ManIsFront = vm.Plaie.LocalisationDeFace;
                Location = vm.Plaie.Localisation;
                Detail = vm.Plaie.LocalisationDetail;
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "Localisation";
            }
        }

        /// <summary>
        /// The figure shows the front of the body (else its back).
        /// </summary>
        public bool ManIsFront
        {
            get
            {
                return manIsFront;
            }
            set
            {
                // The side labels are re-raised even when the value does not change, since they
                // derive from it.
                this.RaiseAndSetIfChanged(ref manIsFront, value);
                this.RaisePropertyChanged(nameof(LeftSideText));
                this.RaisePropertyChanged(nameof(RightSideText));
            }
        }

        /// <summary>
        /// The patient's side on the left of the figure: the right one when the figure faces us.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "vLocationLeft")]
        public string LeftSideText
        {
            get
            {
                return ManIsFront ? "Droite" : "Gauche";
            }
        }

        [OWPropertyBinding(UIComponentName = "vLocationRight")]
        public string RightSideText
        {
            get
            {
                // The mirror of LeftSideText: with the back shown, the figure's right is the
                // patient's "Droite".
                return ManIsFront ? "Gauche" : "Droite";
            }
        }

        [TWPropertyBinding(UIComponentName = "etLocation")]
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref location, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etDetail")]
        public string Detail
        {
            get
            {
                return detail;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref detail, value);
            }
        }

        [CommandBinding(UIComponentName = "vLocationFront")]
        public ICommand FrontCommand
        {
            get
            {
                return BuildCommand(() => ManIsFront = true);
            }
        }

        [CommandBinding(UIComponentName = "vLocationBack")]
        public ICommand BackCommand
        {
            get
            {
                return BuildCommand(() => ManIsFront = false);
            }
        }

        [CommandBinding(UIComponentName = "ivDelete")]
        public ICommand DeleteCommand
        {
            get
            {
                // Clears only the location text; the detail and the chosen view stay.
                return BuildCommand(() => Location = null);
            }
        }

        /// <summary>
        /// Each getter calls Zone, so every read builds a new command. Head: "Tête" from the front,
        /// "Nuque" from the back.
        /// </summary>
        [CommandBinding(UIComponentName = "vManHead")] public ICommand HeadCommand
        {
            get
            {
                return Zone("Tête", "Nuque");
            }
        }
        /// <summary>
        /// Only one name is given, so the shoulder reads "Épaule droite" in both views.
        /// </summary>
        [CommandBinding(UIComponentName = "vManEpauleDroite")] public ICommand EpauleDroiteCommand
        {
            get
            {
                return Zone("Épaule droite");
            }
        }
        [CommandBinding(UIComponentName = "vManEpauleGauche")] public ICommand EpauleGaucheCommand
        {
            get
            {
                return Zone("Épaule gauche");
            }
        }
        [CommandBinding(UIComponentName = "vManBrasDroit")] public ICommand BrasDroitCommand
        {
            get
            {
                return Zone("Bras droit");
            }
        }
        [CommandBinding(UIComponentName = "vManBrasGauche")] public ICommand BrasGaucheCommand
        {
            get
            {
                return Zone("Bras gauche");
            }
        }
        [CommandBinding(UIComponentName = "vManAvantBrasDroit")] public ICommand AvantBrasDroitCommand
        {
            get
            {
                return Zone("Avant-bras droit");
            }
        }
        [CommandBinding(UIComponentName = "vManAvantBrasGauche")] public ICommand AvantBrasGaucheCommand
        {
            get
            {
                return Zone("Avant-bras gauche");
            }
        }
        [CommandBinding(UIComponentName = "vManMainDroite")] public ICommand MainDroiteCommand
        {
            get
            {
                return Zone("Main droite");
            }
        }
        [CommandBinding(UIComponentName = "vManMainGauche")] public ICommand MainGaucheCommand
        {
            get
            {
                return Zone("Main gauche");
            }
        }
        /// <summary>
        /// Same zone, two names: "Thorax" from the front, "Dos" from the back.
        /// </summary>
        [CommandBinding(UIComponentName = "vManTorse")] public ICommand TorseCommand
        {
            get
            {
                return Zone("Thorax", "Dos");
            }
        }
        [CommandBinding(UIComponentName = "vManAbdomen")] public ICommand AbdomenCommand
        {
            get
            {
                return Zone("Abdomen", "Lombes");
            }
        }
        /// <summary>
        /// "Bassin" from the front, "Sacrum" from the back.
        /// </summary>
        [CommandBinding(UIComponentName = "vManHanche")] public ICommand HancheCommand
        {
            get
            {
                return Zone("Bassin", "Sacrum");
            }
        }
        [CommandBinding(UIComponentName = "vManCuisseDroite")] public ICommand CuisseDroiteCommand
        {
            get
            {
                return Zone("Cuisse droite");
            }
        }
        [CommandBinding(UIComponentName = "vManCuisseGauche")] public ICommand CuisseGaucheCommand
        {
            get
            {
                return Zone("Cuisse gauche");
            }
        }
        /// <summary>
        /// Lower leg: "Jambe droite" from the front, "Mollet droit" from the back.
        /// </summary>
        [CommandBinding(UIComponentName = "vManJambeDroite")] public ICommand JambeDroiteCommand
        {
            get
            {
                return Zone("Jambe droite", "Mollet droit");
            }
        }
        [CommandBinding(UIComponentName = "vManJambeGauche")] public ICommand JambeGaucheCommand
        {
            get
            {
                return Zone("Jambe gauche", "Mollet gauche");
            }
        }
        /// <summary>
        /// "Pied droit" from the front, "Talon droit" from the back.
        /// </summary>
        [CommandBinding(UIComponentName = "vManPiedDroit")] public ICommand PiedDroitCommand
        {
            get
            {
                return Zone("Pied droit", "Talon droit");
            }
        }
        [CommandBinding(UIComponentName = "vManPiedGauche")] public ICommand PiedGaucheCommand
        {
            get
            {
                return Zone("Pied gauche", "Talon gauche");
            }
        }

        /// <summary>
        /// Tapping the zone names it as the figure shows it (_back for its back, when it differs).
        /// </summary>
        private ICommand Zone(string _front, string _back = null)
        {
            // The conditional binds loosest, so this reads ManIsFront ? _front : (_back ??
            // _front); for example, with the back shown, Zone("Tête", "Nuque") gives "Nuque" and
            // Zone("Bras droit") gives "Bras droit".
            return BuildCommand(() => Location = ManIsFront ? _front : _back ?? _front);
        }

        /// <summary>
        /// Hands the place back to the follow-up.
        /// </summary>
        public void Save()
        {
            Factory.Navigator.CloseView(this);
        }
    }
}
