/*
 * Drives the patients list, the patient form and practice selection through the device shell,
 * starting from home's Patients button. Each test opens its own device against the shared server.
 * CreatePatient adds a patient by name from the list and returns the list screen. Seed writes a
 * row straight into the device database so the app finds it on its next load. Row indexes in the
 * assertions depend on the list order: the sample patient "EXEMPLE Patient" sorts among the
 * created ones, and on the recent tab day headers take rows too.
 */
using System;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>The patients list, the patient form and the practices, from home's Patients button.</summary>
    [Collection(AppCollection.Name)]
    public class PatientsTests : AppTests
    {
        public PatientsTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>
        /// Precondition: the device is on the patients list. The form is saved with only a last
        /// name, which leads to the new patient's timeline. Going back returns the list screen that
        /// callers check.
        /// </summary>
        private static string CreatePatient(DeviceProcess _device, string _lastname)
        {
            Assert.Contains("== PatientFormActivity: Nouveau patient", _device.Send("tap btPatientForm"));
            _device.Send("type edtLastname " + _lastname);
            Assert.Contains("== TimelineActivity", Answer(_device, _device.Send("menu Sauvegarder patient")));
            return Answer(_device, _device.Send("back"));
        }

        /// <summary>
        /// The connection is disposed right after the single insert, so the app reads the row once
        /// it next loads the data.
        /// </summary>
        private static void Seed(DeviceProcess _device, object _row)
        {
            using var db = Db(_device);
            db.Insert(_row);
        }

        [Fact]
        public void Tutorials_show_once_and_the_list_opens_on_all_patients_when_none_was_seen_lately()
        {
            using var device = new DeviceProcess(server.Url);
            SignUp(device, NewLogin());
            device.Send("dialog Plus tard");
            // The four tutorials are chained: each OK dismisses one dialog and shows the next.
            Assert.Contains("DIALOG Nouveau patient", device.Send("tap btPatients"));
            Assert.Contains("DIALOG Rechercher", device.Send("dialog OK"));
            Assert.Contains("DIALOG Récents", device.Send("dialog OK"));
            Assert.Contains("DIALOG Tous", device.Send("dialog OK"));
            string all = device.Send("dialog OK");
            // With no patient seen lately, the list opens on page 1, the all-patients tab, where
            // the sample patient is row 0.
            Assert.Contains("patientsPager  ViewPager  [page=1]", all);
            Assert.Contains("rvPatients[0]: \"EXEMPLE Patient\"", all);
            Assert.Contains("Aucun patient vu ces 7 derniers jours.", device.Send("row patientsTabs 0"));

            device.Send("back");
            // The tutorials are shown only once, so a second visit opens the list without any
            // dialog.
            Assert.DoesNotContain("DIALOG", device.Send("tap btPatients"));
        }

        [Fact]
        public void A_carer_gets_only_the_tabs_tutorial()
        {
            using var device = new DeviceProcess(server.Url);
            device.Send("dialog J'accepte");
            device.Send("type edtLogin login-" + Guid.NewGuid().ToString("N"));
            device.Send("type edtPassword secret");
            device.Send("tap btSubscription");
            // The sign-up here picks row 2 of rvDataSource. With it, the first dialog on Patients
            // is the tabs tutorial, Rechercher, and the Nouveau patient tutorial is skipped.
            device.Send("row rvDataSource 2");
            device.Send("dialog Plus tard");
            Assert.Contains("DIALOG Rechercher", device.Send("tap btPatients"));
        }

        [Fact]
        public void The_recent_tab_lists_the_patients_seen_these_days_under_their_day_and_a_new_patient_shows_on_all()
        {
            using var device = new DeviceProcess(server.Url);
            SignUp(device, NewLogin());
            device.Send("dialog Plus tard");
            // 09:05 today, so the sample patient shows under Aujourd'hui with that time. The
            // second event, ten days earlier, is outside the seven-day window.
            DateTime seen = DateTime.Today.AddHours(9).AddMinutes(5);
            Seed(device, new Evenement { EvenementId = Guid.NewGuid(), PatientId = GlobalConsts.PatientSampleId, DateCreation = seen });
            Seed(device, new Evenement { EvenementId = Guid.NewGuid(), PatientId = GlobalConsts.PatientSampleId, DateCreation = seen.AddDays(-10) });

            string screen = device.Send("tap btPatients");
            // A patient seen lately makes the list open on page 0, the recent tab, with the day
            // header as row 0 and the patient as row 1.
            Assert.Contains("patientsPager  ViewPager  [page=0]", screen);
            Assert.Contains("rvPatients[0]: \"Aujourd'hui\"", screen);
            Assert.Contains("rvPatients[1]: \"EXEMPLE Patient\"  \"09h05\"", screen);

            // A patient just created is shown on the all-patients tab.
            Answer(device, screen);
            string all = CreatePatient(device, "Zola");
            Assert.Contains("patientsPager  ViewPager  [page=1]", all);
            // The last name typed as Zola is shown upper-cased.
            Assert.Contains("\"ZOLA\"", all);
        }

        [Fact]
        public void A_patient_is_created_found_by_name_and_opened()
        {
            using var device = new DeviceProcess(server.Url);
            OpenPatients(device);
            Assert.Contains("== PatientFormActivity: Nouveau patient", device.Send("tap btPatientForm"));
            device.Send("type edtLastname dupont");
            device.Send("type edtFirstname jean-marc");
            device.Send("type edtBirthdate 12/05/1950");
            // The date picker opens filled with the birth date typed in the field. The date picked
            // in it, 20/06/1952, replaces that date on Valider.
            Assert.Contains("edtDate  AppEditText  \"12/05/1950\"", device.Send("tap ivBirthdate"));
            device.Send("type edtDate 20/06/1952");
            Assert.Contains("edtBirthdate  AppEditText  \"20/06/1952\"", device.Send("menu Valider"));
            // The ten typed digits are shown in pairs separated by spaces.
            Assert.Contains("edtCellPhone  SpacedEditText  \"06 12 34 56 78\"", device.Send("type edtCellPhone 0612345678"));
            // The names were typed in lower case. The saved name shows the last name upper-cased
            // and each hyphen-separated part of the first name capitalised.
            Assert.Contains("tvwName  AppCompatTextView  \"DUPONT Jean-Marc\"", Answer(device, device.Send("menu Sauvegarder patient")));
            Assert.Contains("rvPatients[0]: \"DUPONT Jean-Marc\"", Answer(device, device.Send("back")));

            device.Send("menu Rechercher");
            // "jéan" still finds Jean-Marc, so the search ignores the accent, and it returns
            // exactly one row.
            string found = device.Send("search jéan");
            Assert.Contains("[1 rows]", found);
            Assert.Contains("Aucun patient ne correspond à « zz ».", device.Send("search zz"));
            device.Send("search dupont");
            // After searching "dupont", row 0 is the one match, and tapping it opens that
            // patient's timeline.
            Assert.Contains("== TimelineActivity", device.Send("rowtap rvPatients 0 flPatient"));
        }

        [Fact]
        public void A_patient_is_edited_then_deleted_once_confirmed()
        {
            using var device = new DeviceProcess(server.Url);
            OpenPatients(device);
            CreatePatient(device, "Martin");

            // MARTIN sorts after EXEMPLE, so the new patient is row 1. The form shows the last
            // name as it was typed.
            string form = device.Send("rowtap rvPatients 1 patientEditButton");
            Assert.Contains("== PatientFormActivity: Modifier le patient", form);
            Assert.Contains("edtLastname  AppCompatEditText  \"Martin\"", form);
            device.Send("type edtFirstname paul");
            Assert.Contains("rvPatients[1]: \"MARTIN Paul\"", Answer(device, device.Send("menu Sauvegarder patient")));

            // Delete asks for confirmation first. Annuler keeps the patient and Supprimer removes
            // it.
            Assert.Contains("Voulez-vous vraiment supprimer ce patient ?", device.Send("rowtap rvPatients 1 patientDeleteButton"));
            Assert.Contains("MARTIN Paul", device.Send("dialog Annuler"));
            device.Send("rowtap rvPatients 1 patientDeleteButton");
            Assert.DoesNotContain("MARTIN", device.Send("dialog Supprimer"));
        }

        [Fact]
        public void The_sample_patient_can_be_neither_edited_nor_deleted()
        {
            using var device = new DeviceProcess(server.Url);
            OpenPatients(device);
            // The sample patient is row 0. Edit and delete each answer with the same refusal
            // dialog instead of acting.
            Assert.Contains("Cette action n'est pas disponible pour le patient exemple.", device.Send("rowtap rvPatients 0 patientEditButton"));
            device.Send("dialog OK");
            Assert.Contains("Cette action n'est pas disponible pour le patient exemple.", device.Send("rowtap rvPatients 0 patientDeleteButton"));
        }

        [Fact]
        public void The_form_wants_a_name_and_a_past_birth_date_and_asks_before_leaving_changes()
        {
            using var device = new DeviceProcess(server.Url);
            OpenPatients(device);
            device.Send("tap btPatientForm");
            // Saving with an empty last name is refused with a dialog.
            Assert.Contains("Saisissez le nom du patient.", device.Send("menu Sauvegarder patient"));
            device.Send("dialog OK");
            device.Send("type edtLastname Durand");
            // A year-2999 birth date is refused, so only past dates pass.
            device.Send("type edtBirthdate 12/05/2999");
            Assert.Contains("La date de naissance doit être une date passée", device.Send("menu Sauvegarder patient"));
            device.Send("dialog OK");

            // With unsaved changes, back asks first. Annuler stays on the form and Quitter leaves
            // without saving DURAND.
            Assert.Contains("Voulez-vous quitter sans enregistrer ce patient ?", device.Send("back"));
            Assert.Contains("== PatientFormActivity", device.Send("dialog Annuler"));
            device.Send("back");
            Assert.DoesNotContain("DURAND", device.Send("dialog Quitter"));
            // An untouched form is left without any question.
            device.Send("tap btPatientForm");
            Assert.Contains("== PatientsListActivity", device.Send("back"));
        }

        [Fact]
        public void Locate_me_fills_the_address_found_at_the_device_position()
        {
            using var device = new DeviceProcess(server.Url);
            OpenPatients(device);
            device.Send("tap btPatientForm");
            // Before any location command the position is unknown.
            Assert.Contains("Votre position est inconnue", device.Send("tap btLocateMe"));
            device.Send("dialog OK");
            // A position given without an address finds none.
            device.Send("location 45.76 4.83");
            Assert.Contains("Aucune adresse n'a été trouvée à votre position.", device.Send("tap btLocateMe"));
            device.Send("dialog OK");
            // Street, postcode and city follow the coordinates separated by "; " and each fills
            // its own field.
            device.Send("location 45.76 4.83 12 rue de la République; 69002; Lyon");
            string form = device.Send("tap btLocateMe");
            Assert.Contains("edtStreet  AppCompatEditText  \"12 rue de la République\"", form);
            Assert.Contains("edtZipCode  AppCompatEditText  \"69002\"", form);
            Assert.Contains("edtCity  AppCompatEditText  \"Lyon\"", form);
        }

        [Fact]
        public void Practices_the_server_gives_the_account_are_picked_for_a_patient_and_kept_with_it()
        {
            string login = NewLogin();
            // The first device only creates the account. It has no practice yet, so the form shows
            // no practice container. The device is disposed before practices are added.
            using (var first = new DeviceProcess(server.Url))
            {
                OpenPatients(first, login);
                Assert.DoesNotContain("llCabinetsContainer", first.Send("tap btPatientForm"));
            }
            // Rows are inserted into the server's data file for this login. A fresh device that
            // logs in then receives both practices.
            server.GivePractice(login, "Cabinet des Lilas");
            server.GivePractice(login, "Cabinet Bellecour");

            using var device = new DeviceProcess(server.Url);
            LogIn(device, login);
            device.Send("dialog Plus tard");
            Answer(device, device.Send("tap btPatients"));
            device.Send("tap btPatientForm");
            device.Send("type edtLastname Petit");
            // Row 0 is Cabinet Bellecour and row 1 Cabinet des Lilas.
            Assert.Contains("rvCabinets[1]: \"Cabinet des Lilas\"", device.Send("tap ivSelectionCabinet"));
            // Each tap toggles a row: Bellecour on, Lilas on, then Bellecour off, which leaves
            // only Cabinet des Lilas.
            device.Send("rowtap rvCabinets 0 flSharePatient");
            device.Send("rowtap rvCabinets 1 flSharePatient");
            device.Send("rowtap rvCabinets 0 flSharePatient");
            Assert.Contains("edtCabinets  AppEditText  \"Cabinet des Lilas\"", device.Send("menu OK"));
            Answer(device, device.Send("menu Sauvegarder patient"));
            Answer(device, device.Send("back"));
            // PETIT sorts after EXEMPLE, so row 1 reopens the new patient, whose form still holds
            // the practice chosen.
            Assert.Contains("edtCabinets  AppEditText  \"Cabinet des Lilas\"", device.Send("rowtap rvPatients 1 patientEditButton"));
        }
    }
}
