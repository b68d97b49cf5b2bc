/*
 * Holds one fixed-asset record, stored in the SQLite table "Asset", with its purchase,
 * depreciation, sale and accounting-link fields plus id, timestamp and user-stamp fields. The copy
 * constructor and InitWith copy another instance's values; InitWith also reports whether anything
 * changed and ignores differences in the millisecond part of dates. IsSame uses the same
 * comparisons to answer equality. Merge resolves a three-way conflict field by field between a
 * historical, an updated and an edited instance. CalculateDepreciations builds a year-by-year
 * schedule through straight-line or degressive helpers that prorate the first year, round to cents
 * and cap each amount at what remains.
 */
using Selvolia.Data.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Maps the class to the table named "Asset"; the properties marked SQLite.Ignore further down
    /// are kept out of that table.
    /// </summary>
    [SQLite.Table("Asset")]
    public class Asset : AlbusAirMobileObject<Asset>
    {
        #region methods

        /// <summary>
        /// Default constructor, also chained by the copy constructor, so every instance starts with
        /// a non-null Name, a fixed default purchase date and its own empty depreciation set.
        /// </summary>
        public Asset()
        {
            this.Name = "";
            // Replaces DateTime's zero default with this fixed date, which is the starting point
            // the depreciation methods would use for an asset whose purchase date is never
            // assigned.
            this.PurchaseDate = new DateTime(1899, 12, 31);
            // A HashSet, so the same AssetDepreciation object cannot be held twice; InitWith may
            // later replace this set with another instance's collection.
            this.AssetDepreciations = new HashSet<AssetDepreciation>();
        }

        /// <summary>
        /// Copies every stored column of _rhs into a fresh instance; navigation references are not
        /// copied and AssetDepreciations stays the empty set from the chained constructor.
        /// </summary>
        public Asset(Asset _rhs)
            : this()
        {
            this.AssetId = _rhs.AssetId;

            // True when exactly one side is null. Because this() has just run, AssetTs is still
            // null here, so the branch fires whenever _rhs has a timestamp. The array reference is
            // assigned, so both instances share one byte array.
            if (((this.AssetTs != null || _rhs.AssetTs != null) && this.AssetTs == null) || (this.AssetTs != null && _rhs.AssetTs == null))
            {
                this.AssetTs = _rhs.AssetTs;
            }
            else if (_rhs.AssetTs != null && this.AssetTs != null && !this.AssetTs.SequenceEqual(_rhs.AssetTs))
            {
                this.AssetTs = _rhs.AssetTs;
            }

            this.AssetUs = _rhs.AssetUs;
            this.AssetDt = _rhs.AssetDt;
            this.AccountancyId = _rhs.AccountancyId;
            this.Name = _rhs.Name;
            this.PurchaseDate = _rhs.PurchaseDate;
            this.PurchaseAmount = _rhs.PurchaseAmount;
            this.DepreciationMode = _rhs.DepreciationMode;
            this.DepreciationDuration = _rhs.DepreciationDuration;
            this.DepreciationRate = _rhs.DepreciationRate;
            this.DepreciationBaseAmount = _rhs.DepreciationBaseAmount;
            this.DepreciationAccountId = _rhs.DepreciationAccountId;
            this.Sold = _rhs.Sold;
            this.SoldToPrivatePatrimony = _rhs.SoldToPrivatePatrimony;
            this.SaleDate = _rhs.SaleDate;
            this.SaleAmount = _rhs.SaleAmount;
            this.SaleAccountancyWritingId = _rhs.SaleAccountancyWritingId;
            this.OutputAccountancyWritingId = _rhs.OutputAccountancyWritingId;
            this.ShortTermGainAmount = _rhs.ShortTermGainAmount;
            this.LongTermGainAmount = _rhs.LongTermGainAmount;
            this.ShortTermLossAmount = _rhs.ShortTermLossAmount;
            this.LongTermLossAmount = _rhs.LongTermLossAmount;
            this.DeductibleExpenseAccountId = _rhs.DeductibleExpenseAccountId;
            this.IsVehicle = _rhs.IsVehicle;
            this.NotDeductibleExpenseAccountId = _rhs.NotDeductibleExpenseAccountId;
        }

        /// <summary>
        /// Copies _rhs into this instance one field at a time and returns true if any compared
        /// field differed, with base.InitWith running first and its result seeding the flag.
        /// _includeMedicalProperties gates the id and stamp fields, _includeTimeStampChanges
        /// decides whether a differing timestamp array counts as a change, and
        /// _includeNavigationProperties also copies the referenced objects.
        /// </summary>
        protected override bool InitWith(Asset _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool _isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.AssetId != _rhs.AssetId)
                {
                    this.AssetId = _rhs.AssetId;
                    _isChanged = true;
                }

                // Same one-side-null or differing-contents test as the copy constructor; the array
                // is still copied when _includeTimeStampChanges is false, only the returned flag
                // ignores it.
                if (((this.AssetTs != null || _rhs.AssetTs != null) && this.AssetTs == null) || (this.AssetTs != null && _rhs.AssetTs == null))
                {
                    this.AssetTs = _rhs.AssetTs;
                    // |= keeps any earlier true; with _includeTimeStampChanges false a timestamp
                    // difference alone leaves the result false.
                    _isChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.AssetTs != null && this.AssetTs != null && !this.AssetTs.SequenceEqual(_rhs.AssetTs))
                {
                    this.AssetTs = _rhs.AssetTs;
                    _isChanged |= _includeTimeStampChanges;
                }

                // An empty Guid in _rhs never overwrites the current user stamp, so a source
                // without one keeps this instance's value and reports no change.
                if (this.AssetUs != _rhs.AssetUs && _rhs.AssetUs != Guid.Empty)
                {
                    this.AssetUs = _rhs.AssetUs;
                    _isChanged = true;
                }

                // Subtracting each value's Millisecond removes the millisecond component before
                // comparing, so values differing only there, such as 12:00:00.250 and
                // 12:00:00.900, count as equal and are not copied.
                if (this.AssetDt.AddMilliseconds(-this.AssetDt.Millisecond) != _rhs.AssetDt.AddMilliseconds(-_rhs.AssetDt.Millisecond))
                {
                    this.AssetDt = _rhs.AssetDt;
                    _isChanged = true;
                }
            }

            // The fields from here on are compared and copied on every call, whatever the flags;
            // each differing one sets the result to true.
            if (this.AccountancyId != _rhs.AccountancyId)
            {
                this.AccountancyId = _rhs.AccountancyId;
                _isChanged = true;
            }

            // String != compares contents, so an equal name held in a different string object is
            // not a change.
            if (this.Name != _rhs.Name)
            {
                this.Name = _rhs.Name;
                _isChanged = true;
            }

            // Purchase date uses the same millisecond-insensitive comparison as the stamp date.
            if (this.PurchaseDate.AddMilliseconds(-this.PurchaseDate.Millisecond) != _rhs.PurchaseDate.AddMilliseconds(-_rhs.PurchaseDate.Millisecond))
            {
                this.PurchaseDate = _rhs.PurchaseDate;
                _isChanged = true;
            }

            if (this.PurchaseAmount != _rhs.PurchaseAmount)
            {
                this.PurchaseAmount = _rhs.PurchaseAmount;
                _isChanged = true;
            }

            if (this.DepreciationMode != _rhs.DepreciationMode)
            {
                this.DepreciationMode = _rhs.DepreciationMode;
                _isChanged = true;
            }

            if (this.DepreciationDuration != _rhs.DepreciationDuration)
            {
                this.DepreciationDuration = _rhs.DepreciationDuration;
                _isChanged = true;
            }

            if (this.DepreciationRate != _rhs.DepreciationRate)
            {
                this.DepreciationRate = _rhs.DepreciationRate;
                _isChanged = true;
            }

            if (this.DepreciationBaseAmount != _rhs.DepreciationBaseAmount)
            {
                this.DepreciationBaseAmount = _rhs.DepreciationBaseAmount;
                _isChanged = true;
            }

            if (this.DepreciationAccountId != _rhs.DepreciationAccountId)
            {
                this.DepreciationAccountId = _rhs.DepreciationAccountId;
                _isChanged = true;
            }

            if (this.Sold != _rhs.Sold)
            {
                this.Sold = _rhs.Sold;
                _isChanged = true;
            }

            if (this.SoldToPrivatePatrimony != _rhs.SoldToPrivatePatrimony)
            {
                this.SoldToPrivatePatrimony = _rhs.SoldToPrivatePatrimony;
                _isChanged = true;
            }

            // Nullable dates: a change is reported when exactly one side is null or, both being
            // set, when they differ beyond the millisecond component; two nulls count as equal.
            if ((this.SaleDate == null && _rhs.SaleDate != null) || (this.SaleDate != null && _rhs.SaleDate == null)
                || (this.SaleDate != null && _rhs.SaleDate != null && this.SaleDate.Value.AddMilliseconds(-this.SaleDate.Value.Millisecond) != _rhs.SaleDate.Value.AddMilliseconds(-_rhs.SaleDate.Value.Millisecond)))
            {
                this.SaleDate = _rhs.SaleDate;
                _isChanged = true;
            }

            if (this.SaleAmount != _rhs.SaleAmount)
            {
                this.SaleAmount = _rhs.SaleAmount;
                _isChanged = true;
            }

            if (this.SaleAccountancyWritingId != _rhs.SaleAccountancyWritingId)
            {
                this.SaleAccountancyWritingId = _rhs.SaleAccountancyWritingId;
                _isChanged = true;
            }

            if (this.OutputAccountancyWritingId != _rhs.OutputAccountancyWritingId)
            {
                this.OutputAccountancyWritingId = _rhs.OutputAccountancyWritingId;
                _isChanged = true;
            }

            if (this.ShortTermGainAmount != _rhs.ShortTermGainAmount)
            {
                this.ShortTermGainAmount = _rhs.ShortTermGainAmount;
                _isChanged = true;
            }

            if (this.LongTermGainAmount != _rhs.LongTermGainAmount)
            {
                this.LongTermGainAmount = _rhs.LongTermGainAmount;
                _isChanged = true;
            }

            if (this.ShortTermLossAmount != _rhs.ShortTermLossAmount)
            {
                this.ShortTermLossAmount = _rhs.ShortTermLossAmount;
                _isChanged = true;
            }

            if (this.LongTermLossAmount != _rhs.LongTermLossAmount)
            {
                this.LongTermLossAmount = _rhs.LongTermLossAmount;
                _isChanged = true;
            }

            if (this.DeductibleExpenseAccountId != _rhs.DeductibleExpenseAccountId)
            {
                this.DeductibleExpenseAccountId = _rhs.DeductibleExpenseAccountId;
                _isChanged = true;
            }

            if (this.IsVehicle != _rhs.IsVehicle)
            {
                this.IsVehicle = _rhs.IsVehicle;
                _isChanged = true;
            }

            if (this.NotDeductibleExpenseAccountId != _rhs.NotDeductibleExpenseAccountId)
            {
                this.NotDeductibleExpenseAccountId = _rhs.NotDeductibleExpenseAccountId;
                _isChanged = true;
            }

            // When navigation properties are requested the result is true even if every reference
            // is already the same. The references are assigned, not cloned, so afterwards both
            // instances hold the same collection and related objects.
            if (_includeNavigationProperties)
            {
                _isChanged = true;

                // Replaces the set created by the constructor; later additions through either
                // instance are visible to both.
                this.AssetDepreciations = _rhs.AssetDepreciations;
                this.DepreciationAccount = _rhs.DepreciationAccount;
                this.Accountancy = _rhs.Accountancy;
                this.OutputAccountancyWriting = _rhs.OutputAccountancyWriting;
                this.SaleAccountancyWriting = _rhs.SaleAccountancyWriting;
                this.DeductibleExpenseAccount = _rhs.DeductibleExpenseAccount;
                this.NotDeductibleExpenseAccount = _rhs.NotDeductibleExpenseAccount;
            }

            return _isChanged;
        }

        /// <summary>
        /// Three-way merge: for each business field, if the edited value differs from the
        /// historical one and the updated value still equals the historical one, the edited value
        /// is kept; in every other case, including when both sides changed, the updated value wins.
        /// Example: historical Name "A", edited "B", updated "A" gives "B"; with updated "C" it
        /// gives "C". The id, stamp and navigation members are not set by this override.
        /// </summary>
        protected override void Merge(Asset _historycalEntity, Asset _updatedEntity, Asset _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // AccountancyId is a Guid?, so the lifted comparisons treat two nulls as equal and a
            // null against a value as different.
            if (_historycalEntity.AccountancyId != _editedEntity.AccountancyId)
            {
                if (_historycalEntity.AccountancyId == _updatedEntity.AccountancyId)
                    this.AccountancyId = _editedEntity.AccountancyId;
                else
                    this.AccountancyId = _updatedEntity.AccountancyId;
            }
            else
                this.AccountancyId = _updatedEntity.AccountancyId;

            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name)
                    this.Name = _editedEntity.Name;
                else
                    this.Name = _updatedEntity.Name;
            }
            else
                this.Name = _updatedEntity.Name;

            // Dates are compared exactly here, milliseconds included, unlike the trimmed
            // comparisons in InitWith and IsSame.
            if (_historycalEntity.PurchaseDate != _editedEntity.PurchaseDate)
            {
                if (_historycalEntity.PurchaseDate == _updatedEntity.PurchaseDate)
                    this.PurchaseDate = _editedEntity.PurchaseDate;
                else
                    this.PurchaseDate = _updatedEntity.PurchaseDate;
            }
            else
                this.PurchaseDate = _updatedEntity.PurchaseDate;

            if (_historycalEntity.PurchaseAmount != _editedEntity.PurchaseAmount)
            {
                if (_historycalEntity.PurchaseAmount == _updatedEntity.PurchaseAmount)
                    this.PurchaseAmount = _editedEntity.PurchaseAmount;
                else
                    this.PurchaseAmount = _updatedEntity.PurchaseAmount;
            }
            else
                this.PurchaseAmount = _updatedEntity.PurchaseAmount;

            if (_historycalEntity.DepreciationMode != _editedEntity.DepreciationMode)
            {
                if (_historycalEntity.DepreciationMode == _updatedEntity.DepreciationMode)
                    this.DepreciationMode = _editedEntity.DepreciationMode;
                else
                    this.DepreciationMode = _updatedEntity.DepreciationMode;
            }
            else
                this.DepreciationMode = _updatedEntity.DepreciationMode;

            if (_historycalEntity.DepreciationDuration != _editedEntity.DepreciationDuration)
            {
                if (_historycalEntity.DepreciationDuration == _updatedEntity.DepreciationDuration)
                    this.DepreciationDuration = _editedEntity.DepreciationDuration;
                else
                    this.DepreciationDuration = _updatedEntity.DepreciationDuration;
            }
            else
                this.DepreciationDuration = _updatedEntity.DepreciationDuration;

            if (_historycalEntity.DepreciationRate != _editedEntity.DepreciationRate)
            {
                if (_historycalEntity.DepreciationRate == _updatedEntity.DepreciationRate)
                    this.DepreciationRate = _editedEntity.DepreciationRate;
                else
                    this.DepreciationRate = _updatedEntity.DepreciationRate;
            }
            else
                this.DepreciationRate = _updatedEntity.DepreciationRate;

            if (_historycalEntity.DepreciationBaseAmount != _editedEntity.DepreciationBaseAmount)
            {
                if (_historycalEntity.DepreciationBaseAmount == _updatedEntity.DepreciationBaseAmount)
                    this.DepreciationBaseAmount = _editedEntity.DepreciationBaseAmount;
                else
                    this.DepreciationBaseAmount = _updatedEntity.DepreciationBaseAmount;
            }
            else
                this.DepreciationBaseAmount = _updatedEntity.DepreciationBaseAmount;

            if (_historycalEntity.DepreciationAccountId != _editedEntity.DepreciationAccountId)
            {
                if (_historycalEntity.DepreciationAccountId == _updatedEntity.DepreciationAccountId)
                    this.DepreciationAccountId = _editedEntity.DepreciationAccountId;
                else
                    this.DepreciationAccountId = _updatedEntity.DepreciationAccountId;
            }
            else
                this.DepreciationAccountId = _updatedEntity.DepreciationAccountId;

            if (_historycalEntity.Sold != _editedEntity.Sold)
            {
                if (_historycalEntity.Sold == _updatedEntity.Sold)
                    this.Sold = _editedEntity.Sold;
                else
                    this.Sold = _updatedEntity.Sold;
            }
            else
                this.Sold = _updatedEntity.Sold;

            if (_historycalEntity.SoldToPrivatePatrimony != _editedEntity.SoldToPrivatePatrimony)
            {
                if (_historycalEntity.SoldToPrivatePatrimony == _updatedEntity.SoldToPrivatePatrimony)
                    this.SoldToPrivatePatrimony = _editedEntity.SoldToPrivatePatrimony;
                else
                    this.SoldToPrivatePatrimony = _updatedEntity.SoldToPrivatePatrimony;
            }
            else
                this.SoldToPrivatePatrimony = _updatedEntity.SoldToPrivatePatrimony;

            // Lifted DateTime? comparison: a sale date cleared on only one side counts as a change
            // like any other value.
            if (_historycalEntity.SaleDate != _editedEntity.SaleDate)
            {
                if (_historycalEntity.SaleDate == _updatedEntity.SaleDate)
                    this.SaleDate = _editedEntity.SaleDate;
                else
                    this.SaleDate = _updatedEntity.SaleDate;
            }
            else
                this.SaleDate = _updatedEntity.SaleDate;

            if (_historycalEntity.SaleAmount != _editedEntity.SaleAmount)
            {
                if (_historycalEntity.SaleAmount == _updatedEntity.SaleAmount)
                    this.SaleAmount = _editedEntity.SaleAmount;
                else
                    this.SaleAmount = _updatedEntity.SaleAmount;
            }
            else
                this.SaleAmount = _updatedEntity.SaleAmount;

            if (_historycalEntity.SaleAccountancyWritingId != _editedEntity.SaleAccountancyWritingId)
            {
                if (_historycalEntity.SaleAccountancyWritingId == _updatedEntity.SaleAccountancyWritingId)
                    this.SaleAccountancyWritingId = _editedEntity.SaleAccountancyWritingId;
                else
                    this.SaleAccountancyWritingId = _updatedEntity.SaleAccountancyWritingId;
            }
            else
                this.SaleAccountancyWritingId = _updatedEntity.SaleAccountancyWritingId;

            if (_historycalEntity.OutputAccountancyWritingId != _editedEntity.OutputAccountancyWritingId)
            {
                if (_historycalEntity.OutputAccountancyWritingId == _updatedEntity.OutputAccountancyWritingId)
                    this.OutputAccountancyWritingId = _editedEntity.OutputAccountancyWritingId;
                else
                    this.OutputAccountancyWritingId = _updatedEntity.OutputAccountancyWritingId;
            }
            else
                this.OutputAccountancyWritingId = _updatedEntity.OutputAccountancyWritingId;

            if (_historycalEntity.ShortTermGainAmount != _editedEntity.ShortTermGainAmount)
            {
                if (_historycalEntity.ShortTermGainAmount == _updatedEntity.ShortTermGainAmount)
                    this.ShortTermGainAmount = _editedEntity.ShortTermGainAmount;
                else
                    this.ShortTermGainAmount = _updatedEntity.ShortTermGainAmount;
            }
            else
                this.ShortTermGainAmount = _updatedEntity.ShortTermGainAmount;

            if (_historycalEntity.LongTermGainAmount != _editedEntity.LongTermGainAmount)
            {
                if (_historycalEntity.LongTermGainAmount == _updatedEntity.LongTermGainAmount)
                    this.LongTermGainAmount = _editedEntity.LongTermGainAmount;
                else
                    this.LongTermGainAmount = _updatedEntity.LongTermGainAmount;
            }
            else
                this.LongTermGainAmount = _updatedEntity.LongTermGainAmount;

            if (_historycalEntity.ShortTermLossAmount != _editedEntity.ShortTermLossAmount)
            {
                if (_historycalEntity.ShortTermLossAmount == _updatedEntity.ShortTermLossAmount)
                    this.ShortTermLossAmount = _editedEntity.ShortTermLossAmount;
                else
                    this.ShortTermLossAmount = _updatedEntity.ShortTermLossAmount;
            }
            else
                this.ShortTermLossAmount = _updatedEntity.ShortTermLossAmount;

            if (_historycalEntity.LongTermLossAmount != _editedEntity.LongTermLossAmount)
            {
                if (_historycalEntity.LongTermLossAmount == _updatedEntity.LongTermLossAmount)
                    this.LongTermLossAmount = _editedEntity.LongTermLossAmount;
                else
                    this.LongTermLossAmount = _updatedEntity.LongTermLossAmount;
            }
            else
                this.LongTermLossAmount = _updatedEntity.LongTermLossAmount;

            if (_historycalEntity.DeductibleExpenseAccountId != _editedEntity.DeductibleExpenseAccountId)
            {
                if (_historycalEntity.DeductibleExpenseAccountId == _updatedEntity.DeductibleExpenseAccountId)
                    this.DeductibleExpenseAccountId = _editedEntity.DeductibleExpenseAccountId;
                else
                    this.DeductibleExpenseAccountId = _updatedEntity.DeductibleExpenseAccountId;
            }
            else
                this.DeductibleExpenseAccountId = _updatedEntity.DeductibleExpenseAccountId;

            if (_historycalEntity.IsVehicle != _editedEntity.IsVehicle)
            {
                if (_historycalEntity.IsVehicle == _updatedEntity.IsVehicle)
                    this.IsVehicle = _editedEntity.IsVehicle;
                else
                    this.IsVehicle = _updatedEntity.IsVehicle;
            }
            else
                this.IsVehicle = _updatedEntity.IsVehicle;

            if (_historycalEntity.NotDeductibleExpenseAccountId != _editedEntity.NotDeductibleExpenseAccountId)
            {
                if (_historycalEntity.NotDeductibleExpenseAccountId == _updatedEntity.NotDeductibleExpenseAccountId)
                    this.NotDeductibleExpenseAccountId = _editedEntity.NotDeductibleExpenseAccountId;
                else
                    this.NotDeductibleExpenseAccountId = _updatedEntity.NotDeductibleExpenseAccountId;
            }
            else
                this.NotDeductibleExpenseAccountId = _updatedEntity.NotDeductibleExpenseAccountId;
        }

        /// <summary>
        /// Returns false at the first differing field, after the base comparison; with
        /// _includeMedicalProperties the id and stamp fields are checked too. Dates use the same
        /// millisecond-trimmed comparison as InitWith.
        /// </summary>
        public override bool IsSame(Asset _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;

            if (_includeMedicalProperties)
            {
                // Unlike InitWith, an empty user stamp on _rhs is not skipped: any difference in
                // AssetUs makes the instances unequal. The timestamp arrays count as equal when
                // both are null or hold the same bytes.
                if (this.AssetId != _rhs.AssetId)
                    return false;
                else if (((this.AssetTs != null || _rhs.AssetTs != null) && this.AssetTs == null) || (this.AssetTs != null && _rhs.AssetTs == null))
                    return false;
                else if (_rhs.AssetTs != null && this.AssetTs != null && !this.AssetTs.SequenceEqual(_rhs.AssetTs))
                    return false;
                else if (this.AssetUs != _rhs.AssetUs)
                    return false;
                else if (this.AssetDt.AddMilliseconds(-this.AssetDt.Millisecond) != _rhs.AssetDt.AddMilliseconds(-_rhs.AssetDt.Millisecond))
                    return false;
            }

            // Business fields are always compared; their order only decides which check returns
            // first.
            if (this.AccountancyId != _rhs.AccountancyId)
                return false;
            else if (this.Name != _rhs.Name)
                return false;
            else if (this.PurchaseDate.AddMilliseconds(-this.PurchaseDate.Millisecond) != _rhs.PurchaseDate.AddMilliseconds(-_rhs.PurchaseDate.Millisecond))
                return false;
            else if (this.PurchaseAmount != _rhs.PurchaseAmount)
                return false;
            else if (this.DepreciationMode != _rhs.DepreciationMode)
                return false;
            else if (this.DepreciationDuration != _rhs.DepreciationDuration)
                return false;
            else if (this.DepreciationRate != _rhs.DepreciationRate)
                return false;
            else if (this.DepreciationBaseAmount != _rhs.DepreciationBaseAmount)
                return false;
            else if (this.DepreciationAccountId != _rhs.DepreciationAccountId)
                return false;
            else if (this.Sold != _rhs.Sold)
                return false;
            else if (this.SoldToPrivatePatrimony != _rhs.SoldToPrivatePatrimony)
                return false;
            else if ((this.SaleDate == null && _rhs.SaleDate != null) || (this.SaleDate != null && _rhs.SaleDate == null) || (this.SaleDate != null && _rhs.SaleDate != null && this.SaleDate.Value.AddMilliseconds(-this.SaleDate.Value.Millisecond) != _rhs.SaleDate.Value.AddMilliseconds(-_rhs.SaleDate.Value.Millisecond)))
                return false;
            else if (this.SaleAmount != _rhs.SaleAmount)
                return false;
            else if (this.SaleAccountancyWritingId != _rhs.SaleAccountancyWritingId)
                return false;
            else if (this.OutputAccountancyWritingId != _rhs.OutputAccountancyWritingId)
                return false;
            else if (this.ShortTermGainAmount != _rhs.ShortTermGainAmount)
                return false;
            else if (this.LongTermGainAmount != _rhs.LongTermGainAmount)
                return false;
            else if (this.ShortTermLossAmount != _rhs.ShortTermLossAmount)
                return false;
            else if (this.LongTermLossAmount != _rhs.LongTermLossAmount)
                return false;
            else if (this.DeductibleExpenseAccountId != _rhs.DeductibleExpenseAccountId)
                return false;
            else if (this.IsVehicle != _rhs.IsVehicle)
                return false;
            else if (this.NotDeductibleExpenseAccountId != _rhs.NotDeductibleExpenseAccountId)
                return false;

            // Reached only when every compared field matched; navigation references and the
            // depreciation collection are not compared by this override.
            return true;
        }

        #endregion

        #region properties

        /// <summary>
        /// Primary key value; the Id property reads and writes this same field.
        /// </summary>
        public Guid AssetId { get; set; }

        /// <summary>
        /// Timestamp bytes, also exposed as TimeStampDatas; compared by contents with
        /// SequenceEqual, never by reference.
        /// </summary>
        public byte[] AssetTs { get; set; }

        /// <summary>
        /// User stamp, also exposed as UserStamp; InitWith ignores an empty Guid coming from the
        /// source.
        /// </summary>
        public Guid AssetUs { get; set; }

        /// <summary>
        /// Stamp date, also exposed as TimeStamp; compared with its millisecond component removed.
        /// </summary>
        public DateTime AssetDt { get; set; }

        public Guid? AccountancyId { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty name as an empty string rather than
        /// null, matching the constructor's default.
        /// </summary>
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Name { get; set; }

        /// <summary>
        /// Starting point of every depreciation calculation: the first schedule year is its year,
        /// and the first-year prorata and the depreciation end date are derived from it.
        /// </summary>
        public DateTime PurchaseDate { get; set; }

        public decimal PurchaseAmount { get; set; }

        /// <summary>
        /// Chooses the calculation path; NoDepreciation yields an empty schedule, and any value
        /// other than Straightline or Degressive reaching the calculation switches throws
        /// InvalidEnumException.
        /// </summary>
        public eAssetDepreciationMode DepreciationMode { get; set; }

        /// <summary>
        /// Duration in years, read with .Value by both depreciation paths, so it must be set before
        /// calculating; a null makes .Value throw InvalidOperationException.
        /// </summary>
        public byte? DepreciationDuration { get; set; }

        /// <summary>
        /// Percentage, divided by 100 in the degressive path; 40 means 40 % of the remaining amount
        /// per year. Only that path reads it.
        /// </summary>
        public decimal? DepreciationRate { get; set; }

        /// <summary>
        /// Read with .Value in CalculateDepreciations whenever the mode is not NoDepreciation;
        /// PurchaseAmount minus this value is the amount of the second, private schedule.
        /// </summary>
        public decimal? DepreciationBaseAmount { get; set; }

        public Guid? DepreciationAccountId { get; set; }

        public bool Sold { get; set; }

        public bool? SoldToPrivatePatrimony { get; set; }

        /// <summary>
        /// Must be set before CalculateSaleProrataRate, which reads .Value.
        /// </summary>
        public DateTime? SaleDate { get; set; }

        public decimal? SaleAmount { get; set; }

        public Guid? SaleAccountancyWritingId { get; set; }

        public Guid? OutputAccountancyWritingId { get; set; }

        public decimal? ShortTermGainAmount { get; set; }

        public decimal? LongTermGainAmount { get; set; }

        public decimal? ShortTermLossAmount { get; set; }

        public decimal? LongTermLossAmount { get; set; }

        public Guid? DeductibleExpenseAccountId { get; set; }

        public bool IsVehicle { get; set; }

        public Guid? NotDeductibleExpenseAccountId { get; set; }

        /// <summary>
        /// Not a table column; the private setter means only this class, in the constructor and
        /// InitWith, replaces the collection.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<AssetDepreciation> AssetDepreciations { get; private set; }

        /// <summary>
        /// Each related object below is left out of the table and paired with its id property
        /// through NavigationProperties.
        /// </summary>
        [SQLite.Ignore]
        public Account DepreciationAccount { get; set; }

        [SQLite.Ignore]
        public Accountancy Accountancy { get; set; }

        [SQLite.Ignore]
        public AccountancyWriting OutputAccountancyWriting { get; set; }

        [SQLite.Ignore]
        public AccountancyWriting SaleAccountancyWriting { get; set; }

        [SQLite.Ignore]
        public Account DeductibleExpenseAccount { get; set; }

        [SQLite.Ignore]
        public Account NotDeductibleExpenseAccount { get; set; }

        /// <summary>
        /// Exposes the depreciation set as the only child collection of this entity, as a
        /// one-element array built on each read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new ICollection<AssetDepreciation>[]
                {
                    this.AssetDepreciations,
                };
            }
        }

        /// <summary>
        /// One entry per related object: a setter that casts the generic entity to the property
        /// type, a getter, and a setter for the matching id. A new array and new delegates are
        /// built on each read, and passing an entity of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => DepreciationAccount = (Account)e, () => DepreciationAccount, id => DepreciationAccountId = id),
                    new NavigationProperty(e => Accountancy = (Accountancy)e, () => Accountancy, id => AccountancyId = id),
                    new NavigationProperty(e => OutputAccountancyWriting = (AccountancyWriting)e, () => OutputAccountancyWriting, id => OutputAccountancyWritingId = id),
                    new NavigationProperty(e => SaleAccountancyWriting = (AccountancyWriting)e, () => SaleAccountancyWriting, id => SaleAccountancyWritingId = id),
                    new NavigationProperty(e => DeductibleExpenseAccount = (Account)e, () => DeductibleExpenseAccount, id => DeductibleExpenseAccountId = id),
                    new NavigationProperty(e => NotDeductibleExpenseAccount = (Account)e, () => NotDeductibleExpenseAccount, id => NotDeductibleExpenseAccountId = id),
                };
            }
        }

        #endregion

        #region IEntity<Guid> members

        /// <summary>
        /// Maps the generic identifier onto AssetId; no separate column is stored.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get
            {
                return this.AssetId;
            }
            set
            {
                this.AssetId = value;
            }
        }

        #endregion

        #region IMedicalEntity members

        /// <summary>
        /// TimeStamp, TimeStampDatas and UserStamp below are aliases of AssetDt, AssetTs and
        /// AssetUs, so writing either name changes the same stored value.
        /// </summary>
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return this.AssetDt;
            }
            set
            {
                this.AssetDt = value;
            }
        }

        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return this.AssetTs;
            }
            set
            {
                this.AssetTs = value;
            }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get
            {
                return this.AssetUs;
            }
            set
            {
                this.AssetUs = value;
            }
        }

        /// <summary>
        /// Both this flag and MedicalType below are constants of the type and do not depend on
        /// instance data.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.Asset;
            }
        }

        #endregion

        #region Amortization

        /// <summary>
        /// Rounds to cents with MidpointRounding.AwayFromZero, so 2.345 becomes 2.35 and -2.345
        /// becomes -2.35, where the default banker's rounding would give 2.34. Each computed
        /// per-year amount is rounded through this before being capped at the remainder.
        /// </summary>
        public decimal RoundAmount(decimal _amount)
        {
            return Math.Round(_amount, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Fraction of the purchase year that counts in year zero. Straight-line uses days, from
        /// the purchase day to the year's end with the purchase day included, over 365 or 366.
        /// Degressive uses whole months with the purchase month counted in full: a purchase in
        /// month 10 gives (12 - 10 + 1) / 12 = 0.25. A purchase on the first day, or in the first
        /// month, gives 1.
        /// </summary>
        private decimal CalculatePurchaseProrataRate()
        {
            switch (this.DepreciationMode)
            {
                case eAssetDepreciationMode.Straightline:
                    DateTime yearStart = new DateTime(this.PurchaseDate.Year, 1, 1);
                    // Last day of the purchase year; the next two lines add a day back to measure
                    // up to the following year's first day, so yearDays is 365 or 366.
                    DateTime yearEnd = yearStart.AddMonths(12).AddDays(-1);
                    int yearDays = (yearEnd.AddDays(1) - yearStart).Days;
                    // Counts the purchase day itself, so buying on the last day of the year gives
                    // 1. TimeSpan.Days truncates, so a non-midnight time on PurchaseDate lowers
                    // the count by one.
                    int acquisitionDays = (yearEnd.AddDays(1) - this.PurchaseDate).Days;
                    return (decimal)acquisitionDays / (decimal)yearDays;
                case eAssetDepreciationMode.Degressive:
                    return (decimal)(12 - this.PurchaseDate.Month + 1) / 12m;
                default:
                    throw new InvalidEnumException<eAssetDepreciationMode>(this.DepreciationMode);
            }
        }

        /// <summary>
        /// Last day of depreciation. Straight-line: the day before the purchase date's anniversary
        /// after DepreciationDuration years, so 5 years from the 15th of a month ends on the 14th
        /// five years later. Degressive: the last day of the year Duration - 1 years after the
        /// purchase year, so a purchase in year Y over 5 years ends on 31 December of Y + 4.
        /// NoDepreciation reaches the default and throws.
        /// </summary>
        private DateTime CalculateDepreciationEndDate()
        {
            switch (this.DepreciationMode)
            {
                case eAssetDepreciationMode.Straightline:
                    DateTime endDate = this.PurchaseDate;
                    endDate = endDate.AddMonths(12 * this.DepreciationDuration.Value);
                    return endDate.AddDays(-1);
                case eAssetDepreciationMode.Degressive:
                    DateTime endDate1 = this.PurchaseDate;
                    endDate1 = new DateTime(endDate1.Year + this.DepreciationDuration.Value, 1, 1);
                    return endDate1.AddDays(-1);
                default:
                    throw new InvalidEnumException<eAssetDepreciationMode>(this.DepreciationMode);
            }

        }

        /// <summary>
        /// Fraction of the sale year's depreciation that applies up to the sale. The window starts
        /// at MaxOrDefault of the purchase date and the sale year's first day and ends at
        /// MinOrDefault of the sale year's last day and CalculateDepreciationEndDate; the sale
        /// point is MinOrDefault of the sale date and that end. SaleDate must be set, since .Value
        /// is read.
        /// </summary>
        public decimal CalculateSaleProrataRate()
        {
            // A sale before the purchase throws with a French message naming the asset and both
            // dates; a sale on the purchase day itself passes.
            if (this.SaleDate.Value < this.PurchaseDate)
                throw new InvalidOperationException("La date de cession (" + this.SaleDate.Value.ToString("dd/MM/yyyy") + ") de l'immobilisation " + this.Name + " ne peut pas être antérieure à la date d'acquisition (" + this.PurchaseDate.ToString("dd/MM/yyyy") + ")");

            DateTime yearStart = new[] { this.PurchaseDate, new DateTime(this.SaleDate.Value.Year, 1, 1) }.MaxOrDefault();
            DateTime yearEnd = new[] { new DateTime(this.SaleDate.Value.Year, 12, 31), CalculateDepreciationEndDate() }.MinOrDefault();
            // Keeps the window end from falling before the purchase date, as happens for a
            // zero-year straight-line duration whose end date is the day before purchase.
            if (yearEnd < this.PurchaseDate)
                yearEnd = this.PurchaseDate;
            DateTime endDate = new[] { this.SaleDate.Value, yearEnd }.MinOrDefault();
            if (endDate < this.PurchaseDate)
                endDate = this.PurchaseDate;

            int days;
            int exitDays;

            switch (this.DepreciationMode)
            {
                case eAssetDepreciationMode.Straightline:
                    // Straight-line counts days: days includes both window ends, exitDays excludes
                    // the sale day. For a 365-day window starting on the year's first day and a
                    // sale on its 100th day, exitDays is 99 and the rate 99/365.
                    days = (yearEnd.AddDays(1) - yearStart).Days;
                    exitDays = (endDate - yearStart).Days;
                    break;
                case eAssetDepreciationMode.Degressive:
                    // Degressive counts months: the window's months inclusive against the months
                    // before the sale month. A January-to-December window with a sale in April
                    // gives 3 / 12 = 0.25; the sale month itself is not counted.
                    days = yearEnd.Month - yearStart.Month + 1;
                    exitDays = endDate.Month - yearStart.Month;
                    break;
                default:
                    throw new InvalidEnumException<eAssetDepreciationMode>(this.DepreciationMode);
            }

            // Both counts are ints, cast so the division is decimal; integer division would turn
            // 99 / 365 into 0.
            return (decimal)exitDays / (decimal)days;
        }

        /// <summary>
        /// Applies the purchase-year prorata only at index 0 and only when it is below 1, then
        /// rounds to cents; other years are just rounded. A first-year 1000 with a prorata of 0.25
        /// gives 250.00.
        /// </summary>
        private decimal CalculateRoundProratizedDepreciationAmount(decimal _depreciationAmount, int _depreciationYearIndex)
        {
            decimal depreciationAmount = _depreciationAmount;
            if (_depreciationYearIndex == 0)
            {
                var prorataRate = CalculatePurchaseProrataRate();
                if (prorataRate < decimal.One)
                    depreciationAmount *= prorataRate;
            }

            return RoundAmount(depreciationAmount);
        }

        /// <summary>
        /// Both schedules depend on this cap: the year whose computed amount exceeds the remainder
        /// takes exactly the remainder, bringing it to zero.
        /// </summary>
        private decimal GetLimitedDepreciationAmount(decimal _restAmount, decimal _depreciationAmount)
        {
            if (_depreciationAmount > _restAmount)
                return _restAmount; //Si le montant de l'amortissement est supérieur aux montants restant on le limite au montant restant
            return _depreciationAmount; //Le montant de l'amortissement est bon
        }

        /// <summary>
        /// Straight-line amount for the year at _depreciationYearIndex: _purchaseAmount split
        /// evenly over the duration, with year zero absorbing any positive cent difference left by
        /// rounding. Example: 1000 over 3 years gives 333.333…, rounded 333.33 × 3 = 999.99, so
        /// year zero gets 0.01 more before its prorata and rounding. A negative difference, as 2000
        /// over 3 gives, is not subtracted. A zero duration makes the decimal division throw
        /// DivideByZeroException.
        /// </summary>
        private decimal CalculateStraightlineDepreciationAmount(decimal _restAmount, decimal _purchaseAmount, int _depreciationYearIndex)
        {
            decimal depreciationAmount = _purchaseAmount / (decimal)this.DepreciationDuration.Value;
            if (_depreciationYearIndex == 0)
            {
                decimal totalRealDepreciation = _purchaseAmount - RoundAmount(depreciationAmount) * this.DepreciationDuration.Value;
                if (totalRealDepreciation > decimal.Zero)
                    depreciationAmount += totalRealDepreciation;
            }

            // Prorata and rounding come after the cent adjustment, then the result is capped at
            // _restAmount, so later years stay at the full annual amount and the last year takes
            // whatever remains.
            depreciationAmount = CalculateRoundProratizedDepreciationAmount(depreciationAmount, _depreciationYearIndex);
            depreciationAmount = GetLimitedDepreciationAmount(_restAmount, depreciationAmount);

            return depreciationAmount;
        }

        /// <summary>
        /// Degressive amount for one year: the larger of the declining-rate amount, _restAmount ×
        /// DepreciationRate / 100, and the even spread over the years left, _restAmount /
        /// (DepreciationDuration - index). Both candidates are prorated in year zero and rounded
        /// before the comparison, then the winner is capped at _restAmount.
        /// </summary>
        private decimal CalculateDegressiveDepreciationAmount(decimal _restAmount, int _depreciationIndex)
        {
            // Local helper sharing _restAmount and _depreciationIndex, so both candidates are
            // computed and rounded the same way.
            decimal CalculateDepreciationAmount(decimal depreciationRate)
            {
                decimal amount = _restAmount * depreciationRate;
                amount = CalculateRoundProratizedDepreciationAmount(amount, _depreciationIndex);
                return amount;
            }

            decimal basicDepreciationAmount = CalculateDepreciationAmount(this.DepreciationRate.Value / 100m);
            // 1m makes the division decimal; the divisor counts the years left including this one.
            // With 1000, rate 40, 5 years and no prorata, year 0 gives 400 against 200, while year
            // 3 with 216 left gives 86.40 against 108, so the even spread takes over there.
            decimal residualDepreciationAmount = CalculateDepreciationAmount(1m / (this.DepreciationDuration.Value - _depreciationIndex));
            decimal depreciationAmount;
            if (basicDepreciationAmount < residualDepreciationAmount)
                depreciationAmount = residualDepreciationAmount;
            else
                depreciationAmount = basicDepreciationAmount;

            depreciationAmount = GetLimitedDepreciationAmount(_restAmount, depreciationAmount);

            return depreciationAmount;
        }

        /// <summary>
        /// Builds the full schedule from scratch: one AssetDepreciation per year, starting in the
        /// purchase year, until the remaining amount reaches zero. Each call returns a new list
        /// with new ids and leaves AssetDepreciations untouched. NoDepreciation, or a
        /// PurchaseAmount of zero or less, yields an empty list. Each year gets two amounts, one on
        /// PurchaseAmount and one on PurchaseAmount minus DepreciationBaseAmount, each against its
        /// own remainder.
        /// </summary>
        public List<AssetDepreciation> CalculateDepreciations()
        {
            List<AssetDepreciation> depreciations = new List<AssetDepreciation>();
            if (this.DepreciationMode == eAssetDepreciationMode.NoDepreciation)
                return depreciations;

            decimal remainAmount = this.PurchaseAmount;
            // Requires DepreciationBaseAmount for any depreciating mode, since .Value on null
            // throws InvalidOperationException. This second remainder only feeds
            // PrivateDepreciationAmount; the loop condition never reads it.
            decimal privatRemainAmount = this.PurchaseAmount - this.DepreciationBaseAmount.Value;

            decimal totalDepreciation = 0;

            decimal depreciationAmount, privateDepreciationAmount;
            int depreciationIndex = 0;
            // Only the main remainder controls the loop, and the final year is capped to the exact
            // remainder. Straight-line trace: 1000 over 3 years with a first-year prorata of 0.25
            // gives 83.34, 333.33, 333.33 and 250.00, four rows, because a prorated first year
            // pushes the final share into an extra year.
            while (remainAmount > 0)
            {
                switch (this.DepreciationMode)
                {
                    case eAssetDepreciationMode.Straightline:
                        depreciationAmount = this.CalculateStraightlineDepreciationAmount(remainAmount, this.PurchaseAmount, depreciationIndex);
                        privateDepreciationAmount = this.CalculateStraightlineDepreciationAmount(privatRemainAmount, this.PurchaseAmount - this.DepreciationBaseAmount.Value, depreciationIndex);
                        break;
                    case eAssetDepreciationMode.Degressive:
                        depreciationAmount = this.CalculateDegressiveDepreciationAmount(remainAmount, depreciationIndex);
                        privateDepreciationAmount = this.CalculateDegressiveDepreciationAmount(privatRemainAmount, depreciationIndex);
                        break;
                    default:
                        throw new InvalidEnumException<eAssetDepreciationMode>(this.DepreciationMode);
                }

                // Running total of the main amounts, stored on each row after adding this year's
                // share.
                totalDepreciation += depreciationAmount;

                // CarryingAmount is the remainder before this year's depreciation, so the first
                // row carries the full PurchaseAmount; DepreciationYear is the purchase year plus
                // the index, cast to short.
                AssetDepreciation depreciation = new AssetDepreciation
                {
                    Id = Guid.NewGuid(),
                    AssetId = this.Id,
                    CarryingAmount = remainAmount,
                    DepreciationAmount = depreciationAmount,
                    DepreciationYear = (short)(this.PurchaseDate.Year + depreciationIndex),
                    PrivateDepreciationAmount = privateDepreciationAmount,
                    TotalDepreciationAmount = totalDepreciation
                };
                depreciations.Add(depreciation);

                // Both remainders are reduced only after the row is recorded, which keeps
                // CarryingAmount as the opening value for its year.
                remainAmount -= depreciationAmount;
                privatRemainAmount -= privateDepreciationAmount;
                depreciationIndex++;
            }

            return depreciations;
        }

        #endregion
    }
}
