using System;
using System.IO;
using Android.App;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoins.App.Droid;
using Xunit;

namespace Selvolia.Tests.App
{
    /// <summary>Home's settings: the network-version offer and the error logs.</summary>
    [Collection(AppCollection.Name)]
    public class SettingsTests : AppTests
    {
        public SettingsTests(ServerProcess _server) : base(_server)
        {
        }

        [Fact]
        public void The_offer_starts_a_purchase_the_store_answers_unpaid()
        {
            using var device = new DeviceProcess(server.Url);
            Steps.SignUp(device, Steps.NewLogin());
            Assert.Contains("== NetworkVersionActivity", device.Send("dialog Découvrir"));
            Assert.Contains("== NetworkVersionActivity", device.Send("tap btTryNetworkVersion"));
            Assert.Contains("flHomeInfos", device.Send("back"));
            device.Send("tap btSettings");
            Assert.Contains("== NetworkVersionActivity", device.Send("dialog Version réseau"));

            // The offer pops once: the next log-in shows the routines news, the one after nothing; the panel stays.
            device.Send("back");
            device.Send("back");
            string next = device.Send("tap btConnection");
            Assert.Contains(" / Nouveau : les routines.", next);
            device.Send("dialog OK");
            device.Send("back");
            string third = device.Send("tap btConnection");
            Assert.DoesNotContain("DIALOG", third);
            Assert.Contains("flHomeInfos", third);
        }

        /// <summary>
        /// Nothing a user of the shell can give (option, setting, command) makes the store take payment, so the paid
        /// answer is tested in this process: the app runs on the Android host here, with the store made paid.
        /// </summary>
        [Fact]
        public void A_paid_purchase_gives_the_network_version()
        {
            using var phone = new Phone(server.Url, true, null, false);
            Factory.Singleton.Navigator.StartView(eViewKind.NetworkVersion);
            ((NetworkVersionActivity)AndroidHost.Current).btTryNetworkVersion.PerformClick();
            AndroidHost.WaitIdle(TimeSpan.FromSeconds(10));
            Assert.True(SettingsHelper.HasNetworkVersion);
        }

        [Fact]
        public void Errors_met_are_listed_seen_and_deleted()
        {
            string data = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Twice the server can't be reached: two errors kept.
                using (var down = new DeviceProcess("http://127.0.0.1:1", data))
                {
                    down.Send("dialog J'accepte");
                    down.Send("tap btConnection");
                    down.Send("dialog OK");
                    Assert.Contains("Le serveur est injoignable.", down.Send("tap btConnection"));
                }
                using var device = new DeviceProcess(server.Url, data);
                // A refusal is the server's answer, not an error: not kept.
                Assert.Contains("Identifiant ou mot de passe incorrect.", Steps.LogIn(device, Steps.NewLogin()));
                device.Send("dialog OK");
                device.Send("tap btSubscription");
                device.Send("row rvDataSource 0");
                device.Send("dialog Plus tard");
                device.Send("tap btSettings");
                Assert.Contains("rvErrorLogs  RecyclerView  [2 rows]", device.Send("dialog Journal des erreurs"));

                string log = device.Send("rowtap rvErrorLogs 0 flErrorLog");
                Assert.Contains("== DisplayLogActivity", log);
                Assert.Contains("tvwLogStackTrace  AppCompatTextView  \"System.Net.Http.HttpRequestException", log);
                device.Send("back");

                device.Send("rowtap rvErrorLogs 0 flErrorLogDelete");
                Assert.Contains("[2 rows]", device.Send("dialog Annuler"));
                device.Send("rowtap rvErrorLogs 0 flErrorLogDelete");
                Assert.Contains("[1 rows]", device.Send("dialog Supprimer"));
                device.Send("tap btDeleteAll");
                Assert.Contains("Aucune erreur enregistrée", device.Send("dialog Supprimer"));
            }
            finally
            {
                Directory.Delete(data, true);
            }
        }
    }
}
