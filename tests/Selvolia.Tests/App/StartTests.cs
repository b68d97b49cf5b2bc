/*
 * Drives the device shell through the first screens of the app against the shared server: the
 * disclaimer, log-in with wrong and right passwords, sign-up and a second sign-up with the same
 * login, the forgotten password, albudoc links, and the nearby-patient card on home under faked
 * device locations. Each test makes a fresh login with NewLogin, so tests sharing one server never
 * meet each other's accounts. A link sent while logged out is only acted on once LogIn gets past
 * the log-in screen.
 */
using System;
using Selvolia.Medical.AlbuSoins.App;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>From the launcher to home: the disclaimer, log-in, sign-up and an albudoc link.</summary>
    [Collection(AppCollection.Name)]
    public class StartTests : AppTests
    {
        /// <summary>
        /// xUnit supplies the class fixture's server, and the base class keeps it as server.
        /// </summary>
        public StartTests(ServerProcess _server) : base(_server)
        {
        }

        [Fact]
        public void Log_in_is_refused_with_a_wrong_password_then_reaches_home()
        {
            string login = NewLogin();
            // The account is created and this device disposed, so the second device below must
            // show the disclaimer on its first screen.
            using (var first = new DeviceProcess(server.Url))
                Assert.Contains("== HomeActivity", SignUp(first, login));

            using var device = new DeviceProcess(server.Url);
            Assert.Contains("DIALOG Avertissement", device.Screen);
            device.Send("dialog J'accepte");
            device.Send("type edtLogin " + login);
            // An empty password is answered as a wrong one.
            Assert.Contains("Identifiant ou mot de passe incorrect.", device.Send("tap btConnection"));
            device.Send("dialog OK");
            // A wrong password gets the same message as an empty one, and the log-in screen stays.
            device.Send("type edtPassword faux");
            string refused = device.Send("tap btConnection");
            Assert.Contains("Identifiant ou mot de passe incorrect.", refused);
            Assert.Contains("== LoginActivityBase", refused);

            device.Send("dialog OK");
            // SignUp set the password secret, so this log-in reaches home.
            device.Send("type edtPassword secret");
            Assert.Contains("== HomeActivity", device.Send("tap btConnection"));
        }

        [Fact]
        public void Sign_up_creates_the_account_and_a_second_sign_up_with_it_is_refused()
        {
            string login = NewLogin();
            using (var device = new DeviceProcess(server.Url))
                Assert.Contains("== HomeActivity", SignUp(device, login));

            // The same login on another device is refused by the server, and home is never
            // reached.
            using var other = new DeviceProcess(server.Url);
            string refused = SignUp(other, login);
            Assert.Contains("Cet identifiant est déjà utilisé.", refused);
            Assert.DoesNotContain("== HomeActivity", refused);
        }

        [Fact]
        public void Forgotten_password_asks_the_server()
        {
            using var device = new DeviceProcess(server.Url);
            device.Send("dialog J'accepte");
            // A random login that no account uses.
            device.Send("type edtLogin inconnu-" + Guid.NewGuid().ToString("N"));
            Assert.Contains("Aucun compte ne correspond à cet identifiant.", device.Send("tap btFogottenPassword"));
        }

        [Fact]
        public void An_albudoc_link_is_kept_for_home_and_opens_the_patient()
        {
            string login = NewLogin();
            // The sample patient, which every device holds.
            Guid patientId = GlobalConsts.PatientSampleId;
            using var device = new DeviceProcess(server.Url);
            SignUp(device, login);
            // Decline the offer, then go back to the log-in screen so that the link arrives while
            // logged out.
            device.Send("dialog Plus tard");
            device.Send("back");

            string screen = device.Send("link albudoc:/patient/" + patientId);
            Assert.Contains("== LoginActivity:", screen);
            // LogIn ends on the linked patient's timeline instead of home.
            string timeline = LogIn(device, login);
            Assert.Contains("== TimelineActivity", timeline);
            Assert.Contains("tvwName  AppCompatTextView  \"EXEMPLE Patient\"", timeline);
        }

        /// <summary>Home offers the located patient closest to the device (within 200 m) and opens its timeline.</summary>
        [Fact]
        public void Home_shows_the_patient_near_the_device()
        {
            using var device = new DeviceProcess(server.Url);
            SignUp(device, NewLogin());
            Assert.DoesNotContain("flHomePatient", device.Send("dialog Plus tard"));
            // The location command fakes the device position, with the address that btLocateMe
            // later uses for the patient.
            device.Send("location 45.76 4.83 12 rue de la République; 69002; Lyon");
            Answer(device, device.Send("tap btPatients"));
            device.Send("tap btPatientForm");
            device.Send("type edtLastname Durand");
            // btLocateMe stores the faked position on Durand, so Durand becomes a located patient.
            device.Send("tap btLocateMe");
            Answer(device, device.Send("menu Sauvegarder patient"));
            Answer(device, device.Send("back"));
            // 0.001° north is about 111 m, and 0.001° east at this latitude is about 78 m, so the
            // device is about 135 m from Durand, inside 200 m.
            device.Send("location 45.761 4.831");
            string home = device.Send("back");
            Assert.Contains("ivPatientAvatar  ImageView  [image=ic_patient]\ntvPatientName  AppCompatTextView  \"DURAND\"", home);
            Assert.Contains("tvwName  AppCompatTextView  \"DURAND\"", device.Send("tap flHomePatient"));

            // 0.005° north is about 556 m away, beyond 200 m, so the card disappears.
            device.Send("location 45.765 4.83");
            Assert.DoesNotContain("flHomePatient", device.Send("back"));
        }

        [Fact]
        public void A_link_without_a_patient_cannot_be_opened()
        {
            using var device = new DeviceProcess(server.Url);
            string login = NewLogin();
            SignUp(device, login);
            device.Send("dialog Plus tard");
            device.Send("back");
            // An albudoc link that names no patient.
            device.Send("link albudoc:/autre");
            Assert.Contains("Ce lien ne peut pas être ouvert.", LogIn(device, login));

            // Nor a link to a patient this device doesn't hold: home stays.
            device.Send("back");
            // A random id that no patient on this device has.
            device.Send("link albudoc:/patient/" + Guid.NewGuid());
            string home = LogIn(device, login);
            Assert.Contains("Ce lien ne peut pas être ouvert.", home);
            Assert.Contains("== HomeActivity", home);
            Assert.DoesNotContain("DIALOG", home);
        }
    }
}
