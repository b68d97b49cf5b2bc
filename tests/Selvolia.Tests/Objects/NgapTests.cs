/*
 * Tests the text that codes an NGAP act as quantity, allowance code and coefficient, the splitting
 * of semicolon-separated allowance code lists, and the eAllowanceCode checks. Cases that depend on
 * culture run through InCulture, mostly under fr-FR.
 */
using Selvolia.Medical.Objects;
using Xunit;

namespace Selvolia.Tests.Objects
{
    /// <summary>NGAP coding texts and allowance code checks.</summary>
    public class NgapTests
    {
        [Fact]
        public void The_coding_text_is_built_from_quantity_code_and_coefficient()
        {
            Assert.Equal("3 AMI 2,5", InCulture.Run(() => Ngap.ToCotationText(3, "AMI", 2.5m)));
            // The four-argument form prefixes a count of repeated acts, so 2 times "3 AMI 2,5"
            // reads 2 x (3 AMI 2,5). Empty and blank entries in a code list are dropped.
            Assert.Equal("2 x (3 AMI 2,5)", InCulture.Run(() => Ngap.ToCotationText(2, 3, "AMI", 2.5m)));
            Assert.Equal(new[] { "AMI", "AMX" }, Ngap.ToAllowanceCodes("AMI;;AMX; "));
            Assert.True(eAllowanceCode.IsBSXCode("BSB"));
        }

        [Fact]
        public void Single_acts_counts_and_missing_coefficients_add_nothing()
        {
            // A quantity or count of 1 is not written, a null quantity is left out, and a null or
            // zero coefficient adds nothing.
            Assert.Equal("AMI 2,5", Ngap.ToCotationText(1, 1, "AMI", 2.5m));
            Assert.Equal("AMI", Ngap.ToCotationText(null, "AMI", 0m));
            Assert.Equal("2 AMI", Ngap.ToCotationText(2, "AMI", null));
            // The coefficient keeps two decimals and a comma whatever the culture.
            Assert.Equal("AMI 1234,57", InCulture.Run(() => Ngap.ToCotationText(1, "AMI", 1234.567m), ""));
            // No thousands separator is written under either the invariant culture or fr-FR.
            Assert.Equal("AMI 1234,57", InCulture.Run(() => Ngap.ToCotationText(1, "AMI", 1234.567m)));
        }

        [Fact]
        public void An_ngap_is_coded_with_its_first_allowance_code()
        {
            // The first non-blank entry, AMX, is the default allowance code used in the text, and
            // a coefficient of 1 prints as 1. A null list, an entity with no list or a list of
            // blanks gives null.
            var ngap = new Ngap { Quantity = 2, AllowanceCodeList = " ;AMX;AMI", Coefficient = 1m };
            Assert.Equal("2 AMX 1", ngap.ToCotationText());
            Assert.Null(Ngap.ToAllowanceCodes(null));
            Assert.Null(Ngap.GetDefaultAllowanceCode(null));
            Assert.Null(new Ngap().GetDefaultAllowanceCode());
            Assert.Null(Ngap.GetDefaultAllowanceCode(" ; "));
        }

        [Fact]
        public void Allowance_code_checks_are_exact_and_case_sensitive()
        {
            // The checks compare exact strings: lower-case tls is not a remote inspection code,
            // and TLS is not taken for TLL or TLD.
            Assert.True(eAllowanceCode.IsTravelAllowanceForbidden(eAllowanceCode.BSC));
            Assert.False(eAllowanceCode.IsRemoteInspection("tls"));
            Assert.False(eAllowanceCode.IsTllOrTld("TLS"));
        }
    }
}
