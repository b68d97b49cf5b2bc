/*
 * Lets the user type a vital sign's value for a patient and saves it as a Constante entry of the
 * timeline. It is started either from the vital-sign picker, which hands over the patient and the
 * sign, or as a step of a routine being dispensed, which also hands over the step button text and
 * the routine entry's value to prefill. Init loads an earlier entry of the same sign to show as
 * the previous value. SaveValue parses the one or two fields, joins the numbers with "/" and
 * inserts a new entry before closing.
 */
using System;
using System.Globalization;
using System.Linq;
using I18NPortable;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Enters a vital sign's value (a blood pressure's two) for the patient, its previous value
    /// shown; saved in the timeline at the time of saving.
    /// </summary>
    public class AddConstanteViewModel : ViewModel
    {
        /// <summary>
        /// The "/" and ":" in the date pattern are culture separators, so fixing the culture keeps
        /// them as written whatever the device's culture is.
        /// </summary>
        private static readonly CultureInfo French = CultureInfo.GetCultureInfo("fr-FR");

        private Constante constante;
        private Guid patientId;
        private string value, value1, value2, stepButtonText;

        public AddConstanteViewModel()
        {
            AddInitiator<SelectConstanteTypeViewModel>(vm => Init(vm.PatientId, vm.SelectedConstante));
            AddInitiator<AddNewSequenceViewModel>(vm =>
            {
                // Only the step's first entry is read; a routine puts every non-treatment entry in
                // a step of its own, so a Constante step holds one entry.
                Evenement step = vm.CurrentStep[0];
                // First throws when the routine's sign is no longer among GetConstantes.
                Init(vm.PatientId, Factory.DatabaseManager.GetConstantes().First(c => c.ConstanteId == step.ConstanteId));
                ModeSequence = true;
                stepButtonText = vm.StepButtonText;
                // A blood pressure is stored as "systolic/diastolic": "12/8" gives Value1 "12" and
                // Value2 "8"; a single value "37.5" gives one part and Value2 null; a null Valeur
                // gives "".
                string[] values = (step.Valeur ?? "").Split('/');
                // The first part fills both the single field and the systolic one, so whichever
                // field is visible is prefilled.
                Value = Value1 = values[0];
                Value2 = values.Length > 1 ? values[1] : null;
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return constante?.Nom;
            }
        }

        /// <summary>
        /// A step of a routine; only routines hand it over.
        /// </summary>
        public bool ModeSequence { get; set; }

        public bool IsTensionArterielle
        {
            get
            {
                // False while no sign is set, so the single field is shown by default.
                return constante?.ConstanteId == DatabaseManager.TensionArterielleId;
            }
        }

        [OWPropertyBinding(UIComponentName = "edtSingleValue", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowSingleValue
        {
            get
            {
                return !IsTensionArterielle;
            }
        }

        [OWPropertyBinding(UIComponentName = "edtMultipleValues1", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(UIComponentName = "edtMultipleValues2", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowMultipleValues
        {
            get
            {
                return IsTensionArterielle;
            }
        }

        [TWPropertyBinding(UIComponentName = "edtSingleValue")]
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this.value, value);
            }
        }

        /// <summary>
        /// The systolic pressure.
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtMultipleValues1")]
        public string Value1
        {
            get
            {
                return value1;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref value1, value);
            }
        }

        /// <summary>
        /// The diastolic pressure.
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtMultipleValues2")]
        public string Value2
        {
            get
            {
                return value2;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref value2, value);
            }
        }

        [ImageBinding(UIComponentName = "ivwIcon", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay)]
        public string IconPath
        {
            get
            {
                return constante?.Icone;
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwPreviousValueTitle", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(UIComponentName = "tvwPreviousValue", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(UIComponentName = "tvwPreviousValueDate", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool HasPreviousValue
        {
            get
            {
                return PreviousValue != null;
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwPreviousValueTitle")]
        public string PreviousValueTitle
        {
            get
            {
                return "Dernière valeur";
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwPreviousValue")]
        public string PreviousValue { get; private set; }

        [OWPropertyBinding(UIComponentName = "tvwPreviousValueDate")]
        public string PreviousValueDate { get; private set; }

        private void Init(Guid _patientId, Constante _constante)
        {
            patientId = _patientId;
            constante = _constante;
            Guid? id = constante.ConstanteId;
            // Only the first entry GetEvenements returns for this patient and sign is used; with
            // none, the previous-value views stay hidden.
            Evenement previous = Factory.DatabaseManager.GetEvenements(patientId, e => e.Type == eEvenementType.Constante && e.ConstanteId == id).FirstOrDefault();
            if (previous != null)
            {
                // Trim drops the trailing space when the sign has no unit: Valeur "37.5" with a
                // null Unite gives "37.5".
                PreviousValue = $"{previous.Valeur} {constante.Unite}".Trim();
                PreviousValueDate = previous.DateCreation.ToString("'le' dd/MM/yyyy 'à' HH:mm", French);
            }
        }

        public string GetRightBarButtonText()
        {
            return stepButtonText;
        }

        /// <summary>
        /// Saves the value(s) typed, each a number, then closes; else says what is missing.
        /// </summary>
        public void SaveValue()
        {
            string[] typed = IsTensionArterielle ? new[] { Value1, Value2 } : new[] { Value };
            // Fields that are not numbers are dropped, so fewer numbers than fields means one is
            // empty or invalid: Value1 "12" and Value2 "abc" give one number for two fields.
            float[] numbers = typed.Select(ParseValue).Where(n => n != null).Select(n => n.Value).ToArray();
            if (numbers.Length < typed.Length)
            {
                ASUiHelper.ShowErrorDialog(IsTensionArterielle ? "Saisissez les pressions systolique et diastolique." : "Saisissez une valeur numérique.");
                return;
            }
            // Always a new entry; each number goes through GetFormattedValue and they are joined
            // with "/", the form the routine prefill splits again.
            Factory.DatabaseManager.Insert(new Evenement(patientId, eEvenementType.Constante)
            {
                ConstanteId = constante.ConstanteId,
                Valeur = string.Join("/", numbers.Select(ConstanteChartViewModel.GetFormattedValue))
            });
            Factory.Navigator.CloseView(this);
        }

        /// <summary>
        /// A number typed with a comma or a point; null when it is not one.
        /// </summary>
        internal static float? ParseValue(string _text)
        {
            // A comma becomes a point and the text is read with the invariant culture, so "37,5"
            // and "37.5" both give 37.5; "1,234" gives 1.234, not a thousand. Null or empty text
            // fails TryParse and gives null.
            return float.TryParse(_text?.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : (float?)null;
        }
    }
}
