/*
 * A SQLite-mapped record of one asset's depreciation for a given year, holding its amounts, fiscal
 * year, accountancy writing link and depreciation type. It builds on the base entity's copy,
 * compare and three-way merge steps: each override calls the base version first and then handles
 * this type's own columns. The identity and stamp columns (Id, Ts, Us, Dt) are only touched when
 * the medical-properties flag is set. The business columns are always processed. The Id,
 * TimeStamp, TimeStampDatas and UserStamp overrides alias those columns so generic base code can
 * reach them. Related objects are kept out of the table and are wired through
 * NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Maps the class to the "AssetDepreciation" table; every public property without [Ignore]
	/// becomes a column.
	/// </summary>
	[Table("AssetDepreciation")]
    public class AssetDepreciation : AlbusAirMobileObject<AssetDepreciation>
    {
        #region Constructor(s)

        public AssetDepreciation()
            : base()
        {
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="_rhs">the other instance from where to copy data</param>
        public AssetDepreciation(AssetDepreciation _rhs)
            : this()
        {
            // Copies every column property but none of the navigation objects (Asset,
            // DepreciationAccountancyWriting, FiscalYear), so those stay at whatever the default
            // constructor left.
            AssetDepreciationId = _rhs.AssetDepreciationId;
            // The Ts array is assigned only when exactly one side is null or the contents differ;
            // otherwise the current array is kept. Assignment shares the same byte[] reference
            // with _rhs rather than copying it.
            if ((AssetDepreciationTs == null && _rhs.AssetDepreciationTs != null) || (AssetDepreciationTs != null && _rhs.AssetDepreciationTs == null))
            {
                AssetDepreciationTs = _rhs.AssetDepreciationTs;
            }
            else if ((_rhs.AssetDepreciationTs != null) && (AssetDepreciationTs != null) && (!AssetDepreciationTs.SequenceEqual(_rhs.AssetDepreciationTs)))
            {
                AssetDepreciationTs = _rhs.AssetDepreciationTs;
            }
            // Unlike InitWith, the user stamp is copied even when it is Guid.Empty.
            AssetDepreciationUs = _rhs.AssetDepreciationUs;
            AssetDepreciationDt = _rhs.AssetDepreciationDt;
            AssetId = _rhs.AssetId;
            DepreciationYear = _rhs.DepreciationYear;
            CarryingAmount = _rhs.CarryingAmount;
            DepreciationAmount = _rhs.DepreciationAmount;
            PrivateDepreciationAmount = _rhs.PrivateDepreciationAmount;
            TotalDepreciationAmount = _rhs.TotalDepreciationAmount;
            DepreciationAccountancyWritingId = _rhs.DepreciationAccountancyWritingId;
            FiscalYearId = _rhs.FiscalYearId;
            AssetDepreciationType = _rhs.AssetDepreciationType;
        }

        #endregion
        /// <summary>
        /// Initialize a new instance with all the data of the parameter.
        /// </summary>
        /// <param name="_rhs">The other instance.</param>
        /// <param name="_includeNavigationProperties">Indicates that navigation properties shall also be initialized or not.</param>
        /// <param name="_includeTimeStampChanges">This indicates that time-stamp changes shall be considered as change or not.</param>
        /// <returns>A boolean indicating this instance was changed or not.</returns>
        protected override bool InitWith(AssetDepreciation _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds the flag, so a change found by the base class is reported even
            // if no field below differs.
            bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges); ;
            // Identity and stamp columns are only overwritten when requested, so callers can
            // refresh business values without touching Id, Ts, Us or Dt.
            if(_includeMedicalProperties)
            {
                if (AssetDepreciationId != _rhs.AssetDepreciationId)
                {
                    AssetDepreciationId = _rhs.AssetDepreciationId;
                    changed = true;
                }
                // The array is replaced whenever it differs, but that difference only counts
                // toward the returned flag when _includeTimeStampChanges is true.
                if ((AssetDepreciationTs == null && _rhs.AssetDepreciationTs != null) || (AssetDepreciationTs != null && _rhs.AssetDepreciationTs == null))
                {
                    AssetDepreciationTs = _rhs.AssetDepreciationTs;
                    changed |= _includeTimeStampChanges;
                }
                else if ((_rhs.AssetDepreciationTs != null) && (AssetDepreciationTs != null) && (!AssetDepreciationTs.SequenceEqual(_rhs.AssetDepreciationTs)))
                {
                    AssetDepreciationTs = _rhs.AssetDepreciationTs;
                    changed |= _includeTimeStampChanges;
                }
                // An empty Guid in _rhs never overwrites the stamp: this = X, _rhs = Guid.Empty
                // keeps X and leaves the flag as it was.
                if (AssetDepreciationUs != _rhs.AssetDepreciationUs && _rhs.AssetDepreciationUs != Guid.Empty)
                {
                    AssetDepreciationUs = _rhs.AssetDepreciationUs;
                    changed = true;
                }
                // Dates are compared with the millisecond component removed. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00, so there is no change and Dt
                // keeps its own value. Ticks below one millisecond are not removed, so two values
                // that differ only by a fraction of a millisecond still count as different.
                if (AssetDepreciationDt.AddMilliseconds(-AssetDepreciationDt.Millisecond) != _rhs.AssetDepreciationDt.AddMilliseconds(-_rhs.AssetDepreciationDt.Millisecond))
                {
                    AssetDepreciationDt = _rhs.AssetDepreciationDt;
                    changed = true;
                }
            }
            // The business columns below are compared regardless of any flag; each difference
            // assigns the value from _rhs and marks the instance changed.
            if (AssetId != _rhs.AssetId)
            {
                AssetId = _rhs.AssetId;
                changed = true;
            }
            if (DepreciationYear != _rhs.DepreciationYear)
            {
                DepreciationYear = _rhs.DepreciationYear;
                changed = true;
            }
            if (CarryingAmount != _rhs.CarryingAmount)
            {
                CarryingAmount = _rhs.CarryingAmount;
                changed = true;
            }
            if (DepreciationAmount != _rhs.DepreciationAmount)
            {
                DepreciationAmount = _rhs.DepreciationAmount;
                changed = true;
            }
            if (PrivateDepreciationAmount != _rhs.PrivateDepreciationAmount)
            {
                PrivateDepreciationAmount = _rhs.PrivateDepreciationAmount;
                changed = true;
            }
            if (TotalDepreciationAmount != _rhs.TotalDepreciationAmount)
            {
                TotalDepreciationAmount = _rhs.TotalDepreciationAmount;
                changed = true;
            }
            // Nullable Guid comparison treats null and null as equal, and null against a value as
            // different.
            if (DepreciationAccountancyWritingId != _rhs.DepreciationAccountancyWritingId)
            {
                DepreciationAccountancyWritingId = _rhs.DepreciationAccountancyWritingId;
                changed = true;
            }
            if (FiscalYearId != _rhs.FiscalYearId)
            {
                FiscalYearId = _rhs.FiscalYearId;
                changed = true;
            }
            if (AssetDepreciationType != _rhs.AssetDepreciationType)
            {
                AssetDepreciationType = _rhs.AssetDepreciationType;
                changed = true;
            }
            // When navigation properties are included, the method reports a change even if the
            // references are already identical. The objects are assigned by reference, not copied.
            if (_includeNavigationProperties)
            {
                changed = true;
                Asset = _rhs.Asset;
                DepreciationAccountancyWriting = _rhs.DepreciationAccountancyWriting;
                FiscalYear = _rhs.FiscalYear;
            }
            return (changed);
        }

        /// <summary>
        /// Three-way merge per business column, where _historycalEntity is the common starting
        /// point, _editedEntity the local edit and _updatedEntity the incoming version. The edited
        /// value survives only if it changed and the updated side did not; otherwise the updated
        /// value wins. With historical 100: edited 80 and updated 100 gives 80; edited 80 and
        /// updated 90 gives 90; edited 100 and updated 90 gives 90. Identity and stamp columns and
        /// navigation objects are left to base.Merge.
        /// </summary>
        protected override void Merge(AssetDepreciation _historycalEntity, AssetDepreciation _updatedEntity, AssetDepreciation _editedEntity)
        {
            // Base merging runs first, so the field assignments below take precedence for these
            // columns.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // If the local side did not change the value, the updated value is taken
            // unconditionally.
            if (_historycalEntity.AssetId != _editedEntity.AssetId)
            {
                if (_historycalEntity.AssetId == _updatedEntity.AssetId)
                    AssetId = _editedEntity.AssetId;
                else
                    AssetId = _updatedEntity.AssetId;
            }
            else
            {
                AssetId = _updatedEntity.AssetId;
            }

            if (_historycalEntity.DepreciationYear != _editedEntity.DepreciationYear)
            {
                if (_historycalEntity.DepreciationYear == _updatedEntity.DepreciationYear)
                    DepreciationYear = _editedEntity.DepreciationYear;
                else
                    DepreciationYear = _updatedEntity.DepreciationYear;
            }
            else
            {
                DepreciationYear = _updatedEntity.DepreciationYear;
            }

            if (_historycalEntity.CarryingAmount != _editedEntity.CarryingAmount)
            {
                if (_historycalEntity.CarryingAmount == _updatedEntity.CarryingAmount)
                    CarryingAmount = _editedEntity.CarryingAmount;
                else
                    CarryingAmount = _updatedEntity.CarryingAmount;
            }
            else
            {
                CarryingAmount = _updatedEntity.CarryingAmount;
            }

            if (_historycalEntity.DepreciationAmount != _editedEntity.DepreciationAmount)
            {
                if (_historycalEntity.DepreciationAmount == _updatedEntity.DepreciationAmount)
                    DepreciationAmount = _editedEntity.DepreciationAmount;
                else
                    DepreciationAmount = _updatedEntity.DepreciationAmount;
            }
            else
            {
                DepreciationAmount = _updatedEntity.DepreciationAmount;
            }

            if (_historycalEntity.PrivateDepreciationAmount != _editedEntity.PrivateDepreciationAmount)
            {
                if (_historycalEntity.PrivateDepreciationAmount == _updatedEntity.PrivateDepreciationAmount)
                    PrivateDepreciationAmount = _editedEntity.PrivateDepreciationAmount;
                else
                    PrivateDepreciationAmount = _updatedEntity.PrivateDepreciationAmount;
            }
            else
            {
                PrivateDepreciationAmount = _updatedEntity.PrivateDepreciationAmount;
            }

            if (_historycalEntity.TotalDepreciationAmount != _editedEntity.TotalDepreciationAmount)
            {
                if (_historycalEntity.TotalDepreciationAmount == _updatedEntity.TotalDepreciationAmount)
                    TotalDepreciationAmount = _editedEntity.TotalDepreciationAmount;
                else
                    TotalDepreciationAmount = _updatedEntity.TotalDepreciationAmount;
            }
            else
            {
                TotalDepreciationAmount = _updatedEntity.TotalDepreciationAmount;
            }

            if (_historycalEntity.DepreciationAccountancyWritingId != _editedEntity.DepreciationAccountancyWritingId)
            {
                if (_historycalEntity.DepreciationAccountancyWritingId == _updatedEntity.DepreciationAccountancyWritingId)
                    DepreciationAccountancyWritingId = _editedEntity.DepreciationAccountancyWritingId;
                else
                    DepreciationAccountancyWritingId = _updatedEntity.DepreciationAccountancyWritingId;
            }
            else
            {
                DepreciationAccountancyWritingId = _updatedEntity.DepreciationAccountancyWritingId;
            }

            if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId)
            {
                if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId)
                    FiscalYearId = _editedEntity.FiscalYearId;
                else
                    FiscalYearId = _updatedEntity.FiscalYearId;
            }
            else
            {
                FiscalYearId = _updatedEntity.FiscalYearId;
            }

            // The enum follows the same rule as the numeric and Guid columns, so on a real
            // conflict the incoming type replaces a local edit.
            if (_historycalEntity.AssetDepreciationType != _editedEntity.AssetDepreciationType)
            {
                if (_historycalEntity.AssetDepreciationType == _updatedEntity.AssetDepreciationType)
                    AssetDepreciationType = _editedEntity.AssetDepreciationType;
                else
                    AssetDepreciationType = _updatedEntity.AssetDepreciationType;
            }
            else
            {
                AssetDepreciationType = _updatedEntity.AssetDepreciationType;
            }

        }

        /// <summary>
        /// Mirrors InitWith's field set and its millisecond-stripped date test, with stricter stamp
        /// rules. A Ts difference always makes the instances unequal, whatever the timestamp
        /// setting. An empty user stamp is compared like any other value. Navigation objects are
        /// not compared.
        /// </summary>
        public override bool IsSame(AssetDepreciation _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if(_includeMedicalProperties)
            {
                if (AssetDepreciationId != _rhs.AssetDepreciationId)
                    return false;
                // Because && binds tighter than ||, this reads as (this null and other not) or
                // (this not null and other null).
                if ((AssetDepreciationTs == null) && (_rhs.AssetDepreciationTs != null) || (AssetDepreciationTs != null) && (_rhs.AssetDepreciationTs == null))
                {
                    return false;
                }
                else if ((_rhs.AssetDepreciationTs != null) && (AssetDepreciationTs != null) && (!AssetDepreciationTs.SequenceEqual(_rhs.AssetDepreciationTs)))
                {
                    return false;
                }
                if (AssetDepreciationUs != _rhs.AssetDepreciationUs)
                    return false;
                if (AssetDepreciationDt.AddMilliseconds(-AssetDepreciationDt.Millisecond) != _rhs.AssetDepreciationDt.AddMilliseconds(-_rhs.AssetDepreciationDt.Millisecond))
                    return false;
            }
            if (AssetId != _rhs.AssetId)
                return false;
            if (DepreciationYear != _rhs.DepreciationYear)
                return false;
            if (CarryingAmount != _rhs.CarryingAmount)
                return false;
            if (DepreciationAmount != _rhs.DepreciationAmount)
                return false;
            if (PrivateDepreciationAmount != _rhs.PrivateDepreciationAmount)
                return false;
            if (TotalDepreciationAmount != _rhs.TotalDepreciationAmount)
                return false;
            if (DepreciationAccountancyWritingId != _rhs.DepreciationAccountancyWritingId)
                return false;
            if (FiscalYearId != _rhs.FiscalYearId)
                return false;
            if (AssetDepreciationType != _rhs.AssetDepreciationType)
                return false;
            return true;
        }

		#region Properties
		/// <summary>
		/// Primary identity column, also reached through the Id override below.
		/// </summary>
		public System.Guid AssetDepreciationId { get; set; }
		/// <summary>
		/// Row-version bytes, compared by content with SequenceEqual, never by reference.
		/// </summary>
		public byte[] AssetDepreciationTs { get; set; }
		public System.Guid AssetDepreciationUs { get; set; }
		/// <summary>
		/// Stamp date, also exposed as TimeStamp. Its milliseconds are ignored by InitWith and
		/// IsSame.
		/// </summary>
		public System.DateTime AssetDepreciationDt { get; set; }
		public System.Guid AssetId { get; set; }
		public short DepreciationYear { get; set; }
		public decimal CarryingAmount { get; set; }
		public decimal DepreciationAmount { get; set; }
		public decimal PrivateDepreciationAmount { get; set; }
		public decimal TotalDepreciationAmount { get; set; }
		/// <summary>
		/// Null means the record has no linked accountancy writing; the same holds for FiscalYearId
		/// with no fiscal year.
		/// </summary>
		public System.Guid? DepreciationAccountancyWritingId { get; set; }
		public System.Guid? FiscalYearId { get; set; }
		public eDepreciationType AssetDepreciationType { get; set; }
		#endregion

		#region Navigation Properties
		/// <summary>
		/// Excluded from the table; these objects are filled only through InitWith with navigation
		/// enabled or through the setters in NavigationProperties.
		/// </summary>
		[Ignore]
		public Asset Asset { get; set; }
		[Ignore]
		public AccountancyWriting DepreciationAccountancyWriting { get; set; }
		[Ignore]
		public FiscalYear FiscalYear { get; set; }
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
		    get 
		    { 
				// The entity has no child collections, so an empty sequence is returned.
				return new IEnumerable<IStructuredEntity>[0];
		    }
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
		    get 
		    { 
				// Each entry pairs an object setter, a getter and a foreign-key setter. The
				// setters cast to the concrete type, so passing another entity type throws
				// InvalidCastException. A new array is built on every read, and its lambdas write
				// into this instance.
				return new NavigationProperty[] 
				{
					new NavigationProperty((e) => this.Asset = (Asset)e, () => this.Asset, (id) => AssetId = id),
					new NavigationProperty((e) => this.DepreciationAccountancyWriting = (AccountancyWriting)e, () => this.DepreciationAccountancyWriting, (id) => DepreciationAccountancyWritingId = id),
					new NavigationProperty((e) => this.FiscalYear = (FiscalYear)e, () => this.FiscalYear, (id) => FiscalYearId = id),
				};
		    }
		}
		#endregion
        #region Local Properties

        /// <summary>
        /// [Ignore] keeps the alias from being mapped as a second column; reads and writes go
        /// straight to AssetDepreciationId.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return (AssetDepreciationId);
            }
            set
            {
                AssetDepreciationId = value;
            }
        }

        /// <summary>
        /// Alias for AssetDepreciationDt, kept out of the table for the same reason.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return (AssetDepreciationDt);
            }
            set
            {
                AssetDepreciationDt = value;
            }
        }

        /// <summary>
        /// Returns and stores the same array reference as AssetDepreciationTs, so changes through
        /// either property are visible in both.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return (AssetDepreciationTs);
            }
            set
            {
                AssetDepreciationTs = value;
            }
        }

        /// <summary>
        /// Alias for AssetDepreciationUs; InitWith never overwrites it with Guid.Empty, but this
        /// setter does.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return (AssetDepreciationUs);
            }
            set
            {
                AssetDepreciationUs = value;
            }
        }

        /// <summary>
        /// Indicates if the entity contains health data. 
        /// Does not take into account health data linked to navigation properties
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            // A constant false: no column of this record is treated as health data.
            get
            {
                return (false);
            }
        }
         
        /// <summary>
        /// Constant tag identifying the entity kind for code that works on the base type.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return (eMedicalType.AssetDepreciation);
            }
        }
        #endregion
    }
}
