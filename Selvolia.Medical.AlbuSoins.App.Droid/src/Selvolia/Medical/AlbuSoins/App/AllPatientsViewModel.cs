/*
 * Builds the all-patients list: each patient becomes a row, sorted by full name, with a hint to
 * create one when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Every patient, by name.
    /// </summary>
    public class AllPatientsViewModel : PatientsFragmentViewModel
    {
        protected override string EmptyListText
        {
            get
            {
                return "Aucun patient. Touchez le bouton + pour en créer un.";
            }
        }

        protected override List<PatientListItem> LoadItems(List<Patient> _patients)
        {
            // The true argument ignores case, so "martin" and "Martin" compare equal, and fr-FR
            // rules place accented letters beside their plain ones.
            return _patients.OrderBy(p => p.GetFullName(), StringComparer.Create(CultureInfo.GetCultureInfo("fr-FR"), true)).Select(p => new PatientListItem(p)).ToList();
        }
    }
}
