/*
 * Tests how people, zones, smartcard contexts and media are named or formatted for display. It
 * covers full names with an upper-cased last name and a capitalised first name, replacement
 * wording, zone initials, avatar file names chosen by sex, invoicing numbers with their key, and
 * media formats read from extensions. The two static Hp instances are shared read-only fixtures,
 * and every test builds its other objects inline, so the tests share no mutable state.
 */
using System;
using System.Linq;
using Selvolia.Medical;
using Selvolia.Medical.Objects;
using Xunit;

namespace Selvolia.Tests.Objects
{
    /// <summary>Display names, avatars, smartcard invoicing numbers and media formats.</summary>
    public class IdentityTests
    {
        /// <summary>
        /// The mixed casing here checks that names are normalised: "dupont" and "jean-PIERRE" must
        /// come out as DUPONT Jean-Pierre on an Hp, with each hyphenated part capitalised.
        /// </summary>
        static readonly Hp Dupont = new Hp { Id = Guid.NewGuid(), LastName = "dupont", FirstName = "jean-PIERRE" };
        static readonly Hp Curie = new Hp { Id = Guid.NewGuid(), LastName = "CURIE", FirstName = "marie" };

        [Fact]
        public void People_places_cards_and_media_are_named_for_display()
        {
            Assert.Equal("DUPONT Jean-Pierre", new Patient { LastName = "DUPONT", FirstName = "jean-pierre" }.FullName);
            Assert.Equal("DUPONT Jean-Pierre", Dupont.GetFullName());
            Assert.Equal("Martin Paul", new Prescriber { LastName = "MARTIN", FirstName = "paul" }.FullName);
            // A practitioner replacing another is written with the physical name first, then
            // "rpl." and the holder; the two Ids differ, which selects this wording. Prescriber
            // and HpExecute put the last name in title case, unlike Patient and Hp.
            Assert.Equal("Jean-Pierre Dupont rpl. Marie Curie", new HpExecute { PhysicalHpId = Dupont.Id, PhysicalHp = Dupont, HolderHpId = Curie.Id, HolderHp = Curie }.FullName);
            // The double space in the name must not yield an empty word, so the expected initials
            // stay at two letters.
            Assert.Equal("SD", new Zone { Name = "Saint  Denis" }.GetInitialsOrDefault());
            Assert.Matches("^man[1-5]\\.png$", new Patient { LastName = "DUPONT", FirstName = "Jean", Gender = eGender.Male }.GetAvatarName());
            // The invoicing number is the nine-digit number followed by its key digit: 123456789
            // with key 7 gives 1234567897.
            Assert.Equal("1234567897", new HpSmartcardContext { InvoicingNumber = "123456789", InvoicingNumberKey = 7 }.GetInvoicingNumber());
            Assert.Equal(eDocFormat.Jpeg, new Media { Extension = "JPG" }.Format);
        }

        [Fact]
        public void An_empty_first_name_leaves_no_stray_space_and_an_initial_is_dotted()
        {
            Assert.Equal("DUPONT", new Patient { LastName = "DUPONT" }.FullName);
            Assert.Equal("Curie M.", Curie.GetLastNameAndInitial());
        }

        [Fact]
        public void A_practitioner_acting_for_himself_shows_one_name_and_an_unloaded_holder_none()
        {
            Assert.Equal("Marie Curie", new HpExecute { PhysicalHpId = Curie.Id, PhysicalHp = Curie, HolderHpId = Curie.Id }.FullName);
            // When the Ids differ and HolderHp is not loaded, the test expects null rather than a
            // partial name; an HpExecute with nothing set also gives null.
            Assert.Null(new HpExecute { PhysicalHpId = Dupont.Id, PhysicalHp = Dupont, HolderHpId = Curie.Id }.FullName);
            Assert.Null(new HpExecute().FullName);
        }

        [Fact]
        public void Zone_initials_are_stored_ones_or_the_first_letters_of_the_name()
        {
            // Passing true asks for initials derived from the name even when Initials is stored,
            // so SD is returned instead of SD1; the default call returns the stored value.
            Assert.Equal("SD", new Zone { Name = "Saint Denis", Initials = "SD1" }.GetInitialsOrDefault(true));
            Assert.Equal("SD1", new Zone { Name = "Saint Denis", Initials = "SD1" }.GetInitialsOrDefault());
            // A one-word name gives its first two letters upper-cased, so nice becomes NI; a zone
            // with no name gives the empty string, not null.
            Assert.Equal("NI", new Zone { Name = "nice" }.GetInitialsOrDefault());
            Assert.Equal("", new Zone().GetInitialsOrDefault());
        }

        [Fact]
        public void Avatars_stay_in_the_image_set_of_the_sex_read_from_gender_or_social_security_number()
        {
            string[] names = { "DUPONT", "o'neil", "Ζαχαρίας", "", "LEGRAND-DESCHAMPS" };
            // Each name must map into man1 to man5 for a male and woman1 to woman3 for a female,
            // so no name can pick a file outside the image set. The names include an apostrophe,
            // Greek letters, an empty string and a hyphen.
            Assert.All(names, n => Assert.Matches("^man[1-5]\\.png$", Patient.GetAvatarName(true, n, n + "jean")));
            Assert.All(names, n => Assert.Matches("^woman[1-3]\\.png$", Patient.GetAvatarName(false, n, "marie")));

            var patient = new Patient { LastName = "DUPONT", FirstName = "Marie", SocialSecurityNumber = "2850575123456" };
            Assert.StartsWith("woman", patient.GetAvatarName());
            // The copy constructor must keep whatever the avatar depends on, so the copy gets the
            // same file name. Setting Gender afterwards overrides the sex taken from the social
            // security number.
            Assert.Equal(patient.GetAvatarName(), new Patient(patient).GetAvatarName());
            patient.Gender = eGender.Male;
            Assert.StartsWith("man", patient.GetAvatarName());
        }

        [Fact]
        public void The_media_format_follows_the_extension_with_or_without_dot()
        {
            // The extension is matched without regard to case, with or without a leading dot; an
            // unmapped extension and a null one both give Unknown.
            Assert.Equal(new[] { eDocFormat.Pdf, eDocFormat.Unknown, eDocFormat.Unknown },
                new[] { new Media { Extension = ".pdf" }, new Media { Extension = "docx" }, new Media { Extension = null } }.Select(m => m.Format));
        }
    }
}
