/*
 * Tests Amc.GetAmcs, which picks the complementary insurer entries that match a patient's
 * AmcSupport, along with its helpers: wildcard matching of stored codes, composite keys, criteria
 * read from Vitale card data and the AMO routing code. Fully managed supports are matched by AMC
 * code, then narrowed by convention type and secondary end point. Multiple-managed supports are
 * matched against single-management entries by mutnum and a nine-character AMO code, which GetAmcs
 * obtains through the lambda passed as its third argument. The static fixtures are shared between
 * tests and are only read.
 */
using System;
using System.Linq;
using Selvolia.Medical;
using Selvolia.Medical.Objects;
using Xunit;

namespace Selvolia.Tests.Objects
{
    /// <summary>Finding a patient's complementary insurer (AMC) and the AMO routing code.</summary>
    public class InsurerTests
    {
        /// <summary>
        /// Mutnum and end point default to empty strings rather than null, so the fixtures look
        /// like entries with those fields left blank.
        /// </summary>
        static Amc NewAmc(string _conventionType, string _amcCode, string _mutnum = "", string _secondaryEndPoint = "")
        {
            return new Amc { Id = Guid.NewGuid(), ConventionType = _conventionType, AmcCode = _amcCode, MutNum = _mutnum, SecondaryEndPoint = _secondaryEndPoint };
        }

        static Amo NewAmo(string _regime, string _caisse, string _centre)
        {
            return new Amo { RegimeCode = _regime, CaisseCode = _caisse, CentreCode = _centre };
        }

        /// <summary>
        /// Builds a multiple-managed support, the case that is routed by mutnum and AMO code
        /// instead of by AMC code.
        /// </summary>
        static AmcSupport Multiple(string _mutnum, string _amcCode = "")
        {
            return new AmcSupport { ManagementType = eAmcManagementType.MultipleManaged, Mutnum = _mutnum, AmcCode = _amcCode };
        }

        // Single-management ("RO") entries, routed by AMO code 01 751 0001 ("017510001").
        static readonly Amc Exact = NewAmc("RO", "", "75500017", "01???????");
        /// <summary>
        /// A question mark stands for any one character. Wildcard matches mutnums starting with 755
        /// and one exact AMO code, while Exact does the reverse. Generic matches anything.
        /// OtherRegime's end point starts with 02, so it cannot match the Paris code.
        /// </summary>
        static readonly Amc Wildcard = NewAmc("RO", "", "755?????", "017510001");
        static readonly Amc Generic = NewAmc("RO", "", "????????", "?????????");
        static readonly Amc OtherRegime = NewAmc("RO", "", "11111119", "02???????");
        static readonly Amc[] SingleManagement = { Exact, Wildcard, Generic, OtherRegime };
        /// <summary>
        /// Regime 01, caisse 751 and centre 0001 join into the AMO code 017510001 used for routing.
        /// </summary>
        static readonly Amo Paris = NewAmo("01", "751", "0001");

        static string[] Criteria(AmcSupport _support)
        {
            // The null-conditional operator makes a support whose card data has no readable layout
            // yield null instead of an empty array; each criterion is shown as type/end point.
            return _support.GetVitaleEdiConventionAccessCriterions()?.Select(c => c.ConventionType + "/" + c.SecondaryEndPoint).ToArray();
        }

        [Fact]
        public void The_complementary_insurer_is_found_from_the_patient_support()
        {
            Amc full = NewAmc("", "12345678");
            // The AMC code is padded with spaces to show that it is trimmed. The test expects only
            // the entry with an empty convention type, not the RO entry sharing its code nor the
            // entry with another code.
            var support = new AmcSupport { ManagementType = eAmcManagementType.NopFullmanaged, AmcCode = " 12345678 ", VitaleEdi = "1CD123" };
            Assert.Same(full, Amc.GetAmcs(new[] { NewAmc("RO", "12345678"), full, NewAmc("", "87654321") }, support, null).Single());

            // The card data 1CD123 reads as layout 1, convention type CD and end point 123.
            Assert.Equal(new[] { "CD/123" }, Criteria(support));
            Assert.True(new AmcCorrespondence { Mutnum = "755?????", AmoCode = "01751????" }.IsLikeMutnumAndAmoCode("75500017", "017510001"));
            Assert.True(new AmcGrouping { AmcCode = "12??" }.IsLikeAmcCode("1234"));
            // Each part is padded to a fixed width and upper-cased: mutnum 1234 becomes 00001234,
            // AMO code abc becomes 000000ABC and AMC code 7 becomes 0000000007, which gives 27
            // characters in all.
            Assert.Equal("00001234000000ABC0000000007", new AmcCorrespondence { Mutnum = "1234", AmoCode = "abc", AmcCode = "7" }.GetCompositeKey());
        }

        [Fact]
        public void Fully_managed_ties_are_narrowed_by_convention_type_then_end_point()
        {
            Amc ab = NewAmc("AB", "777"), cd1 = NewAmc("CD", "777", "", "111"), cd2 = NewAmc("CD", "777", "", "222");
            Amc[] amcs = { ab, cd1, cd2 };
            // The convention type " cd " is trimmed and compared without regard to case, which
            // keeps the two CD entries; end point 222 then leaves only cd2.
            var support = new AmcSupport { ManagementType = eAmcManagementType.NopFullmanaged, AmcCode = "777", ConventionType = " cd ", SecondaryEndPoint = "222" };
            Assert.Same(cd2, Amc.GetAmcs(amcs, support, null).Single());

            support.ConventionType = "";
            // With no convention type the narrowing stops, and all three entries sharing the code
            // come back.
            Assert.Equal(3, Amc.GetAmcs(amcs, support, null).Length);

            support.SecondaryEndPoint = "";
            // Once the support's own type and end point are empty and it is a Vitale card, the
            // criteria from VitaleEdi take their place, and CD/111 selects cd1. A ConventionType
            // set on the support then wins over the card data and selects ab.
            support.RightsSupportType = eRightsSupportType.VitaleCard;
            support.VitaleEdi = "1CD111";
            Assert.Same(cd1, Amc.GetAmcs(amcs, support, null).Single());
            support.ConventionType = "AB";
            Assert.Same(ab, Amc.GetAmcs(amcs, support, null).Single());
        }

        [Fact]
        public void Nothing_is_found_without_a_code_an_AMO_or_a_handled_management_type()
        {
            // Each line removes one requirement: an AMC code on a fully managed support, a handled
            // management type, an AMO provider, a non-blank centre, or a mutnum or substitute for
            // it. Each case gives an empty array, not null.
            Assert.Empty(Amc.GetAmcs(new[] { NewAmc("", "") }, new AmcSupport { ManagementType = eAmcManagementType.NopFullmanaged }, null));
            Assert.Empty(Amc.GetAmcs(SingleManagement, new AmcSupport { ManagementType = eAmcManagementType.Unknown, AmcCode = "777" }, null));
            Assert.Empty(Amc.GetAmcs(SingleManagement, Multiple("75500017"), null));
            Assert.Empty(Amc.GetAmcs(SingleManagement, Multiple("75500017"), () => NewAmo("01", "751", " ")));
            Assert.Empty(Amc.GetAmcs(SingleManagement, Multiple(""), () => Paris));
        }

        [Fact]
        public void A_seven_digit_mutnum_gets_its_check_digit_and_an_exact_entry_beats_a_wildcard_one()
        {
            // The seven-digit mutnum 7550001 is expected to be completed with a check digit to
            // 75500017. Exact matches that outright and is preferred over Wildcard, even though
            // Wildcard matches too.
            Assert.Same(Exact, Amc.GetAmcs(SingleManagement, Multiple("7550001"), () => Paris).Single());
        }

        [Fact]
        public void An_unknown_mutnum_falls_back_to_the_pure_generic_entry_without_touching_the_support()
        {
            AmcSupport support = Multiple("12345674");
            // 12345674 matches neither of the 755 entries nor OtherRegime, so only the
            // all-wildcard Generic entry is left. The support's mutnum must stay unchanged, so any
            // completion has to work on a separate value.
            Assert.Same(Generic, Amc.GetAmcs(SingleManagement, support, () => Paris).Single());
            Assert.Equal("12345674", support.Mutnum);
        }

        [Fact]
        public void Without_a_mutnum_the_CMU_type_or_the_AMC_code_stands_in()
        {
            AmcSupport cmu = Multiple("");
            // With no mutnum, the test expects the general-regime CMU type, or the ten-character
            // AMC code 0075500017, to lead to the Exact entry.
            cmu.CmuOrAmeType = eCmuOrAmeType.CMUAMERegimeGeneral;
            Assert.Same(Exact, Amc.GetAmcs(SingleManagement, cmu, () => Paris).Single());
            Assert.Same(Exact, Amc.GetAmcs(SingleManagement, Multiple("", "0075500017"), () => Paris).Single());
        }

        [Fact]
        public void The_AMO_routing_code_is_built_as_AmoSupport_builds_it()
        {
            Amo mutual = NewAmo("02", "125", "0001");
            // Regime 02 with caisse 125 gives 021210001, so the caisse part differs from the raw
            // code for that regime, while regime 01 keeps 125. Without an Amo the code is empty.
            Assert.Equal("021210001", new AmoSupport { Amo = mutual }.GetSecondaryEndPoint());
            Assert.Equal("011250001", new AmoSupport { Amo = NewAmo("01", "125", "0001") }.GetSecondaryEndPoint());
            Assert.Equal("", new AmoSupport().GetSecondaryEndPoint());

            Amc routed = NewAmc("RO", "", "75500017", "021210001");
            // The routed entry is chosen because its end point equals the built code 021210001;
            // the entry carrying the raw caisse 125 is not returned.
            Assert.Same(routed, Amc.GetAmcs(new[] { NewAmc("RO", "", "75500017", "021250001"), routed }, Multiple("75500017"), () => mutual).Single());
        }

        [Fact]
        public void Vitale_card_data_gives_criteria_by_its_layout()
        {
            // Layout 2 holds a convention type followed by three-character end points, four of
            // them here, and the spaces after AB do not end up in the type. Layout 3 gives null,
            // and layout 1 with nothing after the type gives an empty end point.
            Assert.Equal(new[] { "AB/111", "AB/222", "AB/333", "AB/444" }, Criteria(new AmcSupport { VitaleEdi = "2AB  111222333444" }));
            Assert.Null(Criteria(new AmcSupport { VitaleEdi = "3CD123" }));
            Assert.Equal(new[] { "C/" }, Criteria(new AmcSupport { VitaleEdi = "1C" }));
        }

        [Fact]
        public void Stored_wildcards_match_formatted_codes_and_both_correspondence_parts_must_match()
        {
            var wildcard = new AmcCorrespondence { Mutnum = "755?????", AmoCode = "01751????" };
            // The mutnum and the AMO code must both match: a wrong regime alone, or a wrong mutnum
            // prefix alone, is enough to fail.
            Assert.False(wildcard.IsLikeMutnumAndAmoCode("75500017", "027510001"));
            Assert.False(wildcard.IsLikeMutnumAndAmoCode("12300017", "017510001"));

            var exact = new AmcCorrespondence { Mutnum = "75500017", AmoCode = "017510001" };
            Assert.True(exact.IsLikeMutnumAndAmoCode(" 75500017 ", "017510001 "));
            // Wildcards work only in the stored value, so a question mark in the input does not
            // match a stored digit. Spaces on either side are ignored, and AMC codes compare
            // without regard to case.
            Assert.False(exact.IsLikeMutnumAndAmoCode("755?????", "017510001"));
            Assert.True(new AmcCorrespondence { Mutnum = "75500017 ", AmoCode = "017510001" }.IsLikeMutnumAndAmoCode("75500017", "017510001"));
            Assert.True(new AmcGrouping { AmcCode = "ab??" }.IsLikeAmcCode(" AB12 "));
            Assert.False(new AmcGrouping { AmcCode = "ab??" }.IsLikeAmcCode("CD12"));
        }

        [Fact]
        public void Convention_and_grouping_keys_put_each_part_at_a_fixed_offset()
        {
            var grouping = new AmcGrouping { CategoryCode = eCategoryCode.HealthProfessional, SpecialityCode = eSpecialityCode.GeneralMedicine, SignatoryCode = "42", ConventionType = "a", SecondaryEndPoint = "123", AmcCode = "7" };
            // The first three characters come from the category and speciality codes. The
            // signatory is zero-padded to ten characters, the convention type is upper-cased and
            // space-padded to two, the end point is space-padded to nine and the AMC code is
            // zero-padded to ten; a convention then appends its upper-cased agreement type and
            // leaves nine spaces where no end point exists.
            Assert.Equal("1010000000042A 123      0000000007", grouping.GetCompositeKey());
            var convention = new AmcConvention { CategoryCode = eCategoryCode.HealthCentre, SpecialityCode = eSpecialityCode.Nurse, SignatoryCode = "123", ConventionType = "r", AmcCode = "7", AgreementType = "x" };
            Assert.Equal("2240000000123R          0000000007X", convention.GetCompositeKey());
        }
    }
}
