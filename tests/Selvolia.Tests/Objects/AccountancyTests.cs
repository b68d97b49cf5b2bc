/*
 * Checks asset depreciation schedules, sale prorata rates and the enum helpers that group
 * accounting writing types into main types and report types. NewAsset builds an asset of 1000 over
 * three years with a rate of 40 and a depreciation base equal to its price. Tests vary only its
 * mode, purchase date, amount or duration, and Amounts reduces a schedule to its yearly amounts.
 */
using System;
using System.Linq;
using Selvolia.Medical;
using Selvolia.Medical.Objects;
using Xunit;

namespace Selvolia.Tests.Objects
{
    /// <summary>Asset depreciation schedules, sale prorata and the writing and report type helpers.</summary>
    public class AccountancyTests
    {
        static Asset NewAsset(eAssetDepreciationMode _mode, DateTime _purchase, decimal _amount = 1000m, byte _years = 3)
        {
            return new Asset { Id = Guid.NewGuid(), Name = "Voiture", DepreciationMode = _mode, PurchaseDate = _purchase, PurchaseAmount = _amount, DepreciationDuration = _years, DepreciationBaseAmount = _amount, DepreciationRate = 40m };
        }

        static decimal[] Amounts(Asset _asset)
        {
            return _asset.CalculateDepreciations().Select(d => d.DepreciationAmount).ToArray();
        }

        [Fact]
        public void An_asset_is_depreciated_and_sold_and_writings_are_typed()
        {
            Asset asset = NewAsset(eAssetDepreciationMode.Straightline, new DateTime(2023, 1, 1));
            var schedule = asset.CalculateDepreciations();
            // 1000 over three years is 333.33 a year with one cent left over; the first year takes
            // that cent, so the total reaches exactly 1000.
            Assert.Equal(new[] { 333.34m, 333.33m, 333.33m }, schedule.Select(d => d.DepreciationAmount));
            Assert.Equal(new short[] { 2023, 2024, 2025 }, schedule.Select(d => d.DepreciationYear));
            Assert.Equal(1000m, schedule.Last().TotalDepreciationAmount);

            asset.SaleDate = new DateTime(2024, 7, 1);
            // This prorata counts days: January 1 to July 1, 2024 is 182 days of the leap year's
            // 366.
            Assert.Equal(182m / 366m, asset.CalculateSaleProrataRate());

            Assert.Equal("de <strong>recette</strong>", eAccountancyWritingTypeHelper.GetMainTypeText(eAccountancyWritingType.Inflow, true, true));
            // The Expense report's writing types are the same list as the Expense main type's.
            Assert.Equal(eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.Expense), eAccountancyReportType.Expense.GetAccountancyWritingTypeForReport());
        }

        [Fact]
        public void A_mid_year_purchase_prorates_the_first_year_and_declining_balance_then_takes_the_larger_share()
        {
            // A purchase on April 1 gives a short first year of 251.15, and a fourth year of 82.19
            // takes what is left, so the four amounts add up to 1000.
            Assert.Equal(new[] { 251.15m, 333.33m, 333.33m, 82.19m }, Amounts(NewAsset(eAssetDepreciationMode.Straightline, new DateTime(2023, 4, 1))));
            // The expected figures match 40% of the remaining balance with a nine-month first
            // year. 1000 × 0.4 × 9/12 = 300, then 700 × 0.4 = 280 and 420 × 0.4 = 168. For the
            // last two years, 252 split evenly gives 126, which exceeds 252 × 0.4, so the even
            // share is used.
            Assert.Equal(new[] { 300m, 280m, 168m, 126m, 126m }, Amounts(NewAsset(eAssetDepreciationMode.Degressive, new DateTime(2023, 4, 1), 1000m, 5)));
        }

        [Fact]
        public void The_private_track_depreciates_the_part_above_the_base_and_no_mode_gives_no_schedule()
        {
            Asset car = NewAsset(eAssetDepreciationMode.Straightline, new DateTime(2023, 1, 1), 30000m);
            car.DepreciationBaseAmount = 18000m;
            // With a price of 30000 and a base of 18000, the 12000 above the base spread over
            // three years gives 4000 a year on the private track.
            Assert.Equal(new[] { 4000m, 4000m, 4000m }, car.CalculateDepreciations().Select(d => d.PrivateDepreciationAmount));
            Assert.Empty(NewAsset(eAssetDepreciationMode.NoDepreciation, new DateTime(2023, 1, 1)).CalculateDepreciations());
        }

        [Fact]
        public void The_declining_balance_sale_prorata_counts_whole_months_and_a_sale_before_purchase_is_refused()
        {
            Asset asset = NewAsset(eAssetDepreciationMode.Degressive, new DateTime(2023, 4, 1), 1000m, 5);
            asset.SaleDate = new DateTime(2025, 7, 1);
            // Whole months are counted: a sale on July 1, 2025 covers January to June, 6 of 12
            // months. In the purchase year, a sale on September 1 after an April 1 purchase gives
            // 5 of the 9 months held.
            Assert.Equal(0.5m, asset.CalculateSaleProrataRate());
            asset.SaleDate = new DateTime(2023, 9, 1);
            Assert.Equal(5m / 9m, asset.CalculateSaleProrataRate());

            asset.SaleDate = new DateTime(2023, 3, 1);
            Exception error = Assert.Throws<InvalidOperationException>(() => asset.CalculateSaleProrataRate());
            // A sale dated before the purchase throws, and the message carries the sale date as
            // day/month/year.
            Assert.Contains("01/03/2023", error.Message);
        }

        [Fact]
        public void Every_writing_type_has_one_main_type_and_its_list_agrees()
        {
            foreach (eAccountancyWritingType type in Enum.GetValues(typeof(eAccountancyWritingType)))
            {
                eAccountancyWritingMainType mainType = eAccountancyWritingTypeHelper.GetMainType(type);
                // Every type except Undefined must appear in its main type's list.
                Assert.True(type == eAccountancyWritingType.Undefined || eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(mainType).Contains(type), type.ToString());
                // The treasury diary lists exactly the writing types whose main type is not
                // VariousOperation.
                Assert.Equal(mainType != eAccountancyWritingMainType.VariousOperation, eAccountancyReportType.TreasuryDiary.GetAccountancyWritingTypeForReport().Contains(type));
            }
            Assert.Equal("d'opération diverse", eAccountancyWritingTypeHelper.GetMainTypeText(eAccountancyWritingType.OpeningBalanceSheet, true, false));
        }

        [Fact]
        public void Reports_without_writing_types_or_account_filters_are_refused()
        {
            Assert.Throws<InvalidEnumException<eAccountancyReportType>>(() => eAccountancyReportType.Ledger.GetAccountancyWritingTypeForReport());
            // xUnit's Throws<Exception> requires exactly Exception, not a subclass. Ledger has no
            // writing-type list, yet gives null rather than throwing for the account filter.
            Assert.Throws<Exception>(() => eAccountancyReportType.VariousOperationDiary.CanFilterByAccountOnBreakdown());
            Assert.Null(eAccountancyReportType.Ledger.CanFilterByAccountOnBreakdown());
        }
    }
}
