/*
 * Runs a series of independent demonstrations against the medical object library, each one
 * building objects in memory, calling library methods and printing one console line. The French
 * culture is set first, so every later line is formatted with it. SyncedTreatment exists only so
 * that the sync part can reach the protected three-way merge. The storage part works in a
 * throwaway SQLite file that is deleted once its connection is closed. The last part merges two
 * TreatmentResult instances to show how items and the update flag combine.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Selvolia.Medical;
using Selvolia.Medical.Objects;
using Selvolia.Medical.Server;
using SQLite;

namespace Selvolia.Medical.Objects.Example
{
    /// <summary>Reaches the protected three-way merge, as sync does.</summary>
    class SyncedTreatment : Treatment
    {
        #region Methods

        /// <summary>
        /// Merge is protected, so only a derived class can call it; the merged values are written
        /// onto this instance rather than returned.
        /// </summary>
        public void MergeOf(Treatment _historical, Treatment _updated, Treatment _edited)
        {
            Merge(_historical, _updated, _edited);
        }

        #endregion
    }

    /// <summary>The server's sync result for treatments.</summary>
    class TreatmentResult : Result<Treatment>
    {
    }

    /// <summary>Runs the library's jobs once each and prints one line per job.</summary>
    static class Program
    {
        #region Methods

        /// <summary>
        /// The culture is set before anything is formatted, because the later lines print decimals
        /// and day names through the current culture.
        /// </summary>
        static void Main()
        {
            // The library's texts are French ("3 AMI 2,5", day names).
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");

            // Sync: copy, compare, three-way merge.
            var historical = new Treatment { Id = Guid.NewGuid(), CareDurationType = eCareDurationType.Weeks, CareDuration = 2, CareComment = "pansement", CareBeginDate = new DateTime(2024, 3, 1), CareEndDate = new DateTime(2024, 3, 14) };
            // Each copy is built from historical through the copy constructor, so all three share
            // its Id and dates until one column is changed below.
            var copy = new Treatment(historical);
            // historical is the common ancestor: updated changes only CareDuration (2 to 3) and
            // edited changes only CareComment ("pansement" to "injection"), so each side differs
            // from the base in one separate column.
            var updated = new Treatment(historical) { CareDuration = 3 };
            var edited = new Treatment(historical) { CareComment = "injection" };
            // merged starts empty and receives its values from MergeOf.
            var merged = new SyncedTreatment();
            merged.MergeOf(historical, updated, edited);
            Console.WriteLine("sync: copy same={0}, edited same={1}, merged duration={2} comment={3}", copy.IsSame(historical, true), edited.IsSame(historical, true), merged.CareDuration, merged.CareComment);

            // Storage with sqlite-net.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // The file name is a fresh Guid in the temp folder, so runs do not collide; the using
            // block closes the connection before the File.Delete below.
            using (var db = new SQLiteConnection(path))
            {
                // Both tables are created from the class mappings before anything is inserted into
                // them.
                db.CreateTable<Treatment>();
                db.CreateTable<FseDreLot>();
                db.Insert(historical);
                db.Insert(new FseDreLot { Id = Guid.NewGuid(), Number = "000123", FseCount = 4 });
                // Single throws unless the table holds exactly one row; the file is new, so only
                // the insert above can be in it.
                Treatment stored = db.Table<Treatment>().Single();
                // GetTableInfo lists the columns sqlite-net created, and Take(4) keeps the line
                // short by printing only the first four names.
                Console.WriteLine("storage: treatment read back same={0}, lot {1}, lot columns: {2}", stored.IsSame(historical, true), db.Table<FseDreLot>().Single().Number,
                    string.Join(",", db.GetTableInfo("FseDreLot").Select(c => c.Name).Take(4)));
            }
            File.Delete(path);

            // Complementary insurer.
            var amo = new Amo { RegimeCode = "01", CaisseCode = "751", CentreCode = "0001" };
            // Two insurers use the convention type "RO" and one uses "CD". The question marks in
            // the codes are passed to the library exactly as written.
            Amc[] amcs =
            {
                new Amc { Name = "Mutuelle Paris", ConventionType = "RO", MutNum = "75500017", SecondaryEndPoint = "01???????" },
                new Amc { Name = "Generique", ConventionType = "RO", MutNum = "????????", SecondaryEndPoint = "?????????" },
                new Amc { Name = "Assureur direct", ConventionType = "CD", AmcCode = "12345678" }
            };
            // One support per management type: the multiple-managed one receives a delegate that
            // supplies amo on demand, while the full one passes null in its place.
            var multiple = new AmcSupport { ManagementType = eAmcManagementType.MultipleManaged, Mutnum = "7550001" };
            var full = new AmcSupport { ManagementType = eAmcManagementType.NopFullmanaged, AmcCode = "12345678", RightsSupportType = eRightsSupportType.VitaleCard, VitaleEdi = "1CD123" };
            // Single also asserts that the Vitale EDI value gives exactly one criterion.
            var criterion = full.GetVitaleEdiConventionAccessCriterions().Single();
            var correspondence = new AmcCorrespondence { Mutnum = "755?????", AmoCode = "01751????", AmcCode = "7" };
            var grouping = new AmcGrouping { CategoryCode = eCategoryCode.HealthProfessional, SpecialityCode = eSpecialityCode.Nurse, SignatoryCode = "42", ConventionType = "cd", AmcCode = "12??" };
            Console.WriteLine("insurer: multiple={0}, full={1}, card criterion={2}/{3}, correspondence like={4} key={5}, grouping like={6} key={7}",
                Amc.GetAmcs(amcs, multiple, () => amo).Single().Name, Amc.GetAmcs(amcs, full, null).Single().Name, criterion.ConventionType, criterion.SecondaryEndPoint,
                correspondence.IsLikeMutnumAndAmoCode("75500017", "017510001"), correspondence.GetCompositeKey(), grouping.IsLikeAmcCode("1234"), grouping.GetCompositeKey());

            // AMO routing code.
            Console.WriteLine("amo: routing code={0}", new AmoSupport { Amo = new Amo { RegimeCode = "02", CaisseCode = "125", CentreCode = "0001" } }.GetSecondaryEndPoint());

            // NGAP coding text.
            Console.WriteLine("ngap: {0} | {1} | codes={2} | BSB is BSx={3}", Ngap.ToCotationText(3, "AMI", 2.5m), Ngap.ToCotationText((short)2, (short)1, "AMI", 4m),
                string.Join(",", Ngap.ToAllowanceCodes("AMI;;AMX; ")), eAllowanceCode.IsBSXCode("BSB"));

            // Treatment schedule.
            var treatment = new Treatment(historical) { Prescription = new Prescription() };
            // The weekdays are added Friday first, so the rhythm description works from an
            // unsorted list.
            foreach (DayOfWeek day in new[] { DayOfWeek.Friday, DayOfWeek.Monday })
                treatment.TreatmentIntervals.Add(new TreatmentInterval { IntervalType = eCareIntervalType.WeekDays, PassingDayOfWeek = day });
            // The rhythm is read before UpdateCareDates(true), so the printed line shows the
            // description from before the dates move and the care dates from after.
            string rhythm = treatment.GetRythmDescription();
            treatment.UpdateCareDates(true);
            Console.WriteLine("treatment: {0} ({1}); renewed {2:dd/MM} to {3:dd/MM}", rhythm, treatment.GetRythmDescription(true), treatment.CareBeginDate, treatment.CareEndDate);

            // Planning.
            var slots = new PlanningSlotParameter { MorningStart = TimeSpan.FromHours(7), AfternoonStart = TimeSpan.FromHours(12), EveningStart = TimeSpan.FromHours(18) };
            // The appointment at 14:30 on 4 March 2024 falls between the 12:00 afternoon start and
            // the 18:00 evening start, and inside the absence from 13:00 to 15:00.
            var rdv = new Rdv { RdvDateTime = new DateTime(2024, 3, 4, 14, 30, 0), CareLocation = eRdvCareLocationType.Home };
            var absence = new Absence { StartDateTime = new DateTime(2024, 3, 4, 13, 0, 0), EndDateTime = new DateTime(2024, 3, 4, 15, 0, 0) };
            Console.WriteLine("planning: {0}, during absence={1}, agenda step={2} min", rdv.DeterminePlanningType(slots), absence.Contains(rdv), eAgendaTimeSlot.FifteenMinutes.ToMinutes());

            // Accountancy.
            var asset = new Asset { Id = Guid.NewGuid(), Name = "Voiture", DepreciationMode = eAssetDepreciationMode.Straightline, PurchaseDate = new DateTime(2023, 4, 1), PurchaseAmount = 1000m, DepreciationDuration = 3, DepreciationBaseAmount = 1000m, SaleDate = new DateTime(2025, 7, 1) };
            // The asset cost 1000 over 3 years, was bought on 1 April 2023 and sold on 1 July
            // 2025, so the depreciation spans part-years at both ends.
            Console.WriteLine("accountancy: {0}; sale prorata={1:0.0000}; writing {2}; treasury diary types={3}",
                string.Join(", ", asset.CalculateDepreciations().Select(d => d.DepreciationYear + ":" + d.DepreciationAmount)), asset.CalculateSaleProrataRate(),
                eAccountancyWritingTypeHelper.GetMainTypeText(eAccountancyWritingType.Outflow, true, false), eAccountancyReportType.TreasuryDiary.GetAccountancyWritingTypeForReport().Length);

            // Names and avatars.
            var dupont = new Hp { Id = Guid.NewGuid(), LastName = "dupont", FirstName = "jean" };
            // The names are given in lower or mixed case, so the printed forms show the library's
            // own capitalisation.
            var curie = new Hp { Id = Guid.NewGuid(), LastName = "curie", FirstName = "marie" };
            var patient = new Patient { LastName = "MARTIN", FirstName = "lucie", SocialSecurityNumber = "2850575123456" };
            Console.WriteLine("names: {0} | {1} | {2} | {3} | zone {4} | avatar {5}", patient.FullName, dupont.GetFullName(), new Prescriber { LastName = "bernard", FirstName = "paul" }.FullName,
                new HpExecute { PhysicalHpId = dupont.Id, PhysicalHp = dupont, HolderHpId = curie.Id, HolderHp = curie }.FullName, new Zone { Name = "Saint Denis" }.GetInitialsOrDefault(), patient.GetAvatarName());

            // Smartcard invoicing number and media format.
            Console.WriteLine("smartcard: invoicing number={0}", new HpSmartcardContext { InvoicingNumber = "123456789", InvoicingNumberKey = 7 }.GetInvoicingNumber());
            Console.WriteLine("media: scan.JPG is {0}", new Media { Extension = "JPG" }.Format);

            // The server's sync result.
            var result = new TreatmentResult();
            // HasUpdate is printed before any item is added, to show its value on an empty result.
            Console.Write("sync result: empty has update={0}", result.HasUpdate);
            var other = new TreatmentResult();
            // other holds the merged treatment and result holds the historical one; AddFrom folds
            // other into result.
            other.Items.Add(merged);
            result.Items.Add(historical);
            result.AddFrom(other);
            // Items.Count and GetItemsCount are printed side by side so that any difference
            // between the two counts shows.
            Console.WriteLine(", after AddFrom items={0} count={1} has update={2}", result.Items.Count, result.GetItemsCount(), result.HasUpdate);
        }

        #endregion
    }
}
