using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SQLite;
using Selvolia.Data.Entity;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [Table("FiscalYear")]
    public class FiscalYear : AlbusAirMobileObject<FiscalYear>
    {
        /// <summary>
        /// The base-class stamp properties map onto the FiscalYear* columns. [Ignore] stops
        /// SQLite-net from storing each value a second time under the base name.
        /// </summary>
        [Ignore]
        public override Guid Id { get { return FiscalYearId; } set { FiscalYearId = value; } }

        [Ignore]
        public override DateTime TimeStamp { get { return FiscalYearDt; } set { FiscalYearDt = value; } }
        
        [Ignore]
        public override byte[] TimeStampDatas { get { return FiscalYearTs; } set { FiscalYearTs = value; } }

        [Ignore]
        public override Guid UserStamp { get { return FiscalYearUs; } set { FiscalYearUs = value; } }

        /// <summary>
        /// This entity carries no health data. The id and stamp fields are still gated by the
        /// "medical properties" flags in InitWith and IsSame.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }

        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.FiscalYear; } }

        /// <summary>
        /// Fiscal Year default constructor
        /// </summary>
        public FiscalYear()
        {
            // Begin and end dates start at the same fixed date rather than DateTime.MinValue, so a
            // new record compares equal on both until real dates are set.
            BeginDate = new DateTime(1899, 12, 31);
            EndDate = new DateTime(1899, 12, 31);

            // Navigation collections are never null after construction, so callers and
            // NavigationCollections can enumerate them without checks.
            FiscalYearAccounts = new HashSet<FiscalYearAccount>();
            AccountancyWritings = new HashSet<AccountancyWriting>();
            FiscalYearRevenueCreationHps = new HashSet<FiscalYearRevenueCreationHp>();
            AccountancyWritingGuides = new HashSet<AccountancyWritingGuide>();
            AssetDepreciations = new HashSet<AssetDepreciation>();
        }
        /// <summary>
        /// Fiscal Year copy constructor
        /// </summary>
        public FiscalYear(FiscalYear _rhs) : this()
        {
            FiscalYearId = _rhs.FiscalYearId;
            // After this() the local stamp is always null, so this branch copies whenever the
            // source has a stamp. The array reference is shared with the source, not cloned.
            if ((FiscalYearTs == null && _rhs.FiscalYearTs != null) || (FiscalYearTs != null && _rhs.FiscalYearTs == null))
            {
                FiscalYearTs = _rhs.FiscalYearTs;
            }
            else if (_rhs.FiscalYearTs != null && FiscalYearTs != null && !FiscalYearTs.SequenceEqual(_rhs.FiscalYearTs))
            { 
                FiscalYearTs = _rhs.FiscalYearTs;
            }
            FiscalYearUs = _rhs.FiscalYearUs;
            FiscalYearDt = _rhs.FiscalYearDt;
            AccountancyId = _rhs.AccountancyId;
            BeginDate = _rhs.BeginDate;
            EndDate = _rhs.EndDate;
            ClosingDate = _rhs.ClosingDate;
            AssetGainTaxExempted = _rhs.AssetGainTaxExempted;
            AgaJoinYear = _rhs.AgaJoinYear;
            EmployeesCount = _rhs.EmployeesCount;
            PartnersCount = _rhs.PartnersCount;
            SalaryReceived = _rhs.SalaryReceived;
            AgaNumber = _rhs.AgaNumber;
        }
        /// <summary>
        /// Initializes the object with the specified right hand side argument.
        /// </summary>
        /// <param name="_rhs">The right hand side.</param>
        /// <param name="_includeNavigationProperties">Whether navigation properties (relationnship withother entities) should be initialize of just the entity own properties</param>
        /// <param name="_includeMedicalProperties">Whether health datas properties should be initialize</param>
        /// <param name="_includeTimeStampChanges">Whether having a diferent timestamp will trigger a change flag</param>
        /// <returns>true if changes have been made, false otherwise</returns>
        protected override bool InitWith(FiscalYear _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result is kept and OR-ed with the field checks below. A change found by the
            // base is never lost.
            bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Id, row version, user stamp and timestamp are only synchronised when medical
            // properties are requested. The business fields below are always synchronised.
            if (_includeMedicalProperties)
            {
                if (FiscalYearId != _rhs.FiscalYearId) { FiscalYearId = _rhs.FiscalYearId; changed = true; }
                // A row-version difference is always copied. It only raises the change flag when
                // _includeTimeStampChanges is true, so a pure version bump can count as "no
                // change".
                if ((FiscalYearTs == null && _rhs.FiscalYearTs != null) || (FiscalYearTs != null && _rhs.FiscalYearTs == null))
                {
                    FiscalYearTs = _rhs.FiscalYearTs;
                    changed |= _includeTimeStampChanges;
                }
                else if (_rhs.FiscalYearTs != null && FiscalYearTs != null && !FiscalYearTs.SequenceEqual(_rhs.FiscalYearTs))
                {
                    FiscalYearTs = _rhs.FiscalYearTs;
                    changed |= _includeTimeStampChanges;
                }
                // An empty user stamp from the other side never overwrites the local one.
                if (FiscalYearUs != _rhs.FiscalYearUs && _rhs.FiscalYearUs != Guid.Empty) { FiscalYearUs = _rhs.FiscalYearUs; changed = true; }
                // The millisecond part is ignored, so values that differ only there do not count
                // as a change. For example, 10:15:30.750 and 10:15:30.120 both reduce to
                // 10:15:30.000. When they do differ, the full source value, milliseconds included,
                // is copied.
                if (FiscalYearDt.AddMilliseconds(-FiscalYearDt.Millisecond) != _rhs.FiscalYearDt.AddMilliseconds(-_rhs.FiscalYearDt.Millisecond)) { FiscalYearDt = _rhs.FiscalYearDt; changed = true; }
            }
            if (AccountancyId != _rhs.AccountancyId) { AccountancyId = _rhs.AccountancyId; changed = true; }
            if (BeginDate.AddMilliseconds(-BeginDate.Millisecond) != _rhs.BeginDate.AddMilliseconds(-_rhs.BeginDate.Millisecond)) { BeginDate = _rhs.BeginDate; changed = true; }
            if (EndDate.AddMilliseconds(-EndDate.Millisecond) != _rhs.EndDate.AddMilliseconds(-_rhs.EndDate.Millisecond)) { EndDate = _rhs.EndDate; changed = true; }
            // Closing date is nullable. Null stays null, and null versus any date counts as a
            // change.
            DateTime? closingDate = ClosingDate == null ? (DateTime?)null : ClosingDate.Value.AddMilliseconds(-ClosingDate.Value.Millisecond);
            DateTime? rhsClosingDate = _rhs.ClosingDate == null ? (DateTime?)null : _rhs.ClosingDate.Value.AddMilliseconds(-_rhs.ClosingDate.Value.Millisecond);
            if (closingDate != rhsClosingDate) { ClosingDate = _rhs.ClosingDate; changed = true; }
            if (AssetGainTaxExempted != _rhs.AssetGainTaxExempted) { AssetGainTaxExempted = _rhs.AssetGainTaxExempted; changed = true; }
            // Casting to int? keeps the lifted comparison, where null equals null and null differs
            // from 0.
            if ((int?)AgaJoinYear != (int?)_rhs.AgaJoinYear) { AgaJoinYear = _rhs.AgaJoinYear; changed = true; }
            if ((int?)EmployeesCount != (int?)_rhs.EmployeesCount) { EmployeesCount = _rhs.EmployeesCount; changed = true; }
            if ((int?)PartnersCount != (int?)_rhs.PartnersCount) { PartnersCount = _rhs.PartnersCount; changed = true; }
            if (SalaryReceived != _rhs.SalaryReceived) { SalaryReceived = _rhs.SalaryReceived; changed = true; }
            if (AgaNumber != _rhs.AgaNumber) { AgaNumber = _rhs.AgaNumber; changed = true; }

            // Navigation values are taken by reference from the source, so both objects then share
            // the same collection instances. This step always reports a change, even if the
            // references were already identical.
            if (_includeNavigationProperties)
            {
                changed = true;
                Accountancy = _rhs.Accountancy;
                FiscalYearAccounts = _rhs.FiscalYearAccounts;
                AccountancyWritings = _rhs.AccountancyWritings;
                FiscalYearRevenueCreationHps = _rhs.FiscalYearRevenueCreationHps;
                AccountancyWritingGuides = _rhs.AccountancyWritingGuides;
                AssetDepreciations = _rhs.AssetDepreciations;
            }
            return changed;
        }
        /// <summary>
        /// Merge this instance with the given updated and edited versions.
        ///
        /// There is a merge conflict when the edited value is different from the historical and the updated.
        /// When both the edited and updated values differ from the historical one, the updated value wins.
        /// If the edited value is same as either historical or updated, updated is favored.
        /// </summary>
        /// <param name="_historycalEntity">The originating entity the edited and updated versions are base on.</param>
        /// <param name="_updatedEntity">The updated entity (could be edited or not)</param>
        /// <param name="_editedEntity">The eventually edited entity</param>
        protected override void Merge(FiscalYear _historycalEntity, FiscalYear _updatedEntity, FiscalYear _editedEntity)
        {
            // Each field below follows the same three-way rule. If the edited value still equals
            // the historical one, the updated value is taken. If only the edited side moved, the
            // edit is kept. If both moved, the updated value is taken. For example, with
            // historical 3, edited 5 and updated 3 the result is 5; with updated 4 instead, the
            // result is 4.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.AccountancyId != _editedEntity.AccountancyId)
            {
                if (_historycalEntity.AccountancyId == _updatedEntity.AccountancyId) AccountancyId = _editedEntity.AccountancyId;
                else AccountancyId = _updatedEntity.AccountancyId; // prefer update
            }//okay i is same as edited value
            else AccountancyId = _updatedEntity.AccountancyId;
            if (_historycalEntity.BeginDate != _editedEntity.BeginDate)
            {
                if (_historycalEntity.BeginDate == _updatedEntity.BeginDate) BeginDate = _editedEntity.BeginDate;
                else BeginDate = _updatedEntity.BeginDate; // prefer update
            }//okay i is same as edited value
            else BeginDate = _updatedEntity.BeginDate;
            if (_historycalEntity.EndDate != _editedEntity.EndDate)
            {
                if (_historycalEntity.EndDate == _updatedEntity.EndDate) EndDate = _editedEntity.EndDate;
                else EndDate = _updatedEntity.EndDate; // prefer update
            }//okay i is same as edited value
            else EndDate = _updatedEntity.EndDate;
            // Nullable DateTime equality here is exact, including milliseconds, unlike the
            // truncated comparison used in InitWith and IsSame.
            if (_historycalEntity.ClosingDate != _editedEntity.ClosingDate)
            {
                if (_historycalEntity.ClosingDate == _updatedEntity.ClosingDate) ClosingDate = _editedEntity.ClosingDate;
                else ClosingDate = _updatedEntity.ClosingDate; // prefer update
            }//okay i is same as edited value
            else ClosingDate = _updatedEntity.ClosingDate;
            if (_historycalEntity.AssetGainTaxExempted != _editedEntity.AssetGainTaxExempted)
            {
                if (_historycalEntity.AssetGainTaxExempted == _updatedEntity.AssetGainTaxExempted) AssetGainTaxExempted = _editedEntity.AssetGainTaxExempted;
                else AssetGainTaxExempted = _updatedEntity.AssetGainTaxExempted; // prefer update
            }//okay i is same as edited value
            else AssetGainTaxExempted = _updatedEntity.AssetGainTaxExempted;
            // The int? casts give null-aware comparisons. A null edited against a non-null
            // historical value counts as an edit.
            if ((int?)_historycalEntity.AgaJoinYear != (int?)_editedEntity.AgaJoinYear)
            {
                if ((int?)_historycalEntity.AgaJoinYear == (int?)_updatedEntity.AgaJoinYear) AgaJoinYear = _editedEntity.AgaJoinYear;
                else AgaJoinYear = _updatedEntity.AgaJoinYear; // prefer update
            }//okay i is same as edited value
            else AgaJoinYear = _updatedEntity.AgaJoinYear;
            if ((int?)_historycalEntity.EmployeesCount != (int?)_editedEntity.EmployeesCount)
            {
                if ((int?)_historycalEntity.EmployeesCount == (int?)_updatedEntity.EmployeesCount) EmployeesCount = _editedEntity.EmployeesCount;
                else EmployeesCount = _updatedEntity.EmployeesCount; // prefer update
            }//okay i is same as edited value
            else EmployeesCount = _updatedEntity.EmployeesCount;
            if ((int?)_historycalEntity.PartnersCount != (int?)_editedEntity.PartnersCount)
            {
                if ((int?)_historycalEntity.PartnersCount == (int?)_updatedEntity.PartnersCount) PartnersCount = _editedEntity.PartnersCount;
                else PartnersCount = _updatedEntity.PartnersCount; // prefer update
            }//okay i is same as edited value
            else PartnersCount = _updatedEntity.PartnersCount;
            if (_historycalEntity.SalaryReceived != _editedEntity.SalaryReceived)
            {
                if (_historycalEntity.SalaryReceived == _updatedEntity.SalaryReceived) SalaryReceived = _editedEntity.SalaryReceived;
                else SalaryReceived = _updatedEntity.SalaryReceived; // prefer update
            }//okay i is same as edited value
            else SalaryReceived = _updatedEntity.SalaryReceived;
            // String comparison is ordinal and case-sensitive. Null and empty string are different
            // values, since empty strings are kept as is.
            if (_historycalEntity.AgaNumber != _editedEntity.AgaNumber)
            {
                if (_historycalEntity.AgaNumber == _updatedEntity.AgaNumber) AgaNumber = _editedEntity.AgaNumber;
                else AgaNumber = _updatedEntity.AgaNumber; // prefer update
            }//okay i is same as edited value
            else AgaNumber = _updatedEntity.AgaNumber;
        }
        /// <summary>
        /// Determines whether there is sufficient differences between two Fiscal Year objects instance.
        /// This should only be called on instances of the same business entities. It is used to avoid database update calls when it is not necessary.
        /// </summary>
        /// <param name="_rhs">The right hand side.</param>
        /// <param name="_includeMedicalProperties">Whether or not health datas properties should be tested</param>
        /// <returns>
        /// true if there are no difference, false otherwise
        /// </returns>
        public override bool IsSame(FiscalYear _rhs, bool _includeMedicalProperties)
        {
            // The base comparison runs first and short-circuits, so fields here are only checked
            // once the base agrees.
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            if (_includeMedicalProperties)
            {
                if (FiscalYearId != _rhs.FiscalYearId) return false;
                if ((FiscalYearTs == null && _rhs.FiscalYearTs != null) || (FiscalYearTs != null && _rhs.FiscalYearTs == null))
                {
                    return false;
                }
                // Two null stamps count as equal. Only differing byte content or a null/non-null
                // mismatch fails.
                if (FiscalYearTs != null && _rhs.FiscalYearTs != null && !FiscalYearTs.SequenceEqual(_rhs.FiscalYearTs)) return false;
                // Unlike InitWith, an empty user stamp on either side is compared as a real value
                // here.
                if (FiscalYearUs != _rhs.FiscalYearUs) return false;
                if (FiscalYearDt.AddMilliseconds(-FiscalYearDt.Millisecond) != _rhs.FiscalYearDt.AddMilliseconds(-_rhs.FiscalYearDt.Millisecond)) return false;
            }
            if (AccountancyId != _rhs.AccountancyId) return false;
            // Dates are compared without milliseconds, matching InitWith, so a value copied by
            // InitWith always passes this check.
            if (BeginDate.AddMilliseconds(-BeginDate.Millisecond) != _rhs.BeginDate.AddMilliseconds(-_rhs.BeginDate.Millisecond)) return false;
            if (EndDate.AddMilliseconds(-EndDate.Millisecond) != _rhs.EndDate.AddMilliseconds(-_rhs.EndDate.Millisecond)) return false;
            DateTime? closingDate = ClosingDate == null ? (DateTime?)null : ClosingDate.Value.AddMilliseconds(-ClosingDate.Value.Millisecond);
            DateTime? rhsClosingDate = _rhs.ClosingDate == null ? (DateTime?)null : _rhs.ClosingDate.Value.AddMilliseconds(-_rhs.ClosingDate.Value.Millisecond);
            if (closingDate != rhsClosingDate) return false;
            if (AssetGainTaxExempted != _rhs.AssetGainTaxExempted) return false;
            if ((int?)AgaJoinYear != (int?)_rhs.AgaJoinYear) return false;
            if ((int?)EmployeesCount != (int?)_rhs.EmployeesCount) return false;
            if ((int?)PartnersCount != (int?)_rhs.PartnersCount) return false;
            if (SalaryReceived != _rhs.SalaryReceived) return false;
            if (AgaNumber != _rhs.AgaNumber) return false;
            return true;
        }

        public System.Guid FiscalYearId { get; set; }
        public byte[] FiscalYearTs { get; set; }
        public System.Guid FiscalYearUs { get; set; }
        public System.DateTime FiscalYearDt { get; set; }
        public System.Guid AccountancyId { get; set; }
        public System.DateTime BeginDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public System.DateTime? ClosingDate { get; set; }
        public bool? AssetGainTaxExempted { get; set; }
        public short? AgaJoinYear { get; set; }
        public short? EmployeesCount { get; set; }
        public short? PartnersCount { get; set; }
        public int? SalaryReceived { get; set; }
        /// <summary>
        /// DataAnnotations keeps an empty AgaNumber as an empty string instead of converting it to
        /// null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AgaNumber { get; set; }
        /// <summary>
        /// Navigation properties are not SQLite columns. They only live in memory and are filled
        /// from related entities.
        /// </summary>
        [Ignore]
        public Accountancy Accountancy { get; set; }
        [Ignore]
        public ICollection<FiscalYearAccount> FiscalYearAccounts { get; private set; }
        [Ignore]
        public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }
        [Ignore]
        public ICollection<FiscalYearRevenueCreationHp> FiscalYearRevenueCreationHps { get; private set; }
        [Ignore]
        public ICollection<AccountancyWritingGuide> AccountancyWritingGuides { get; private set; }
        [Ignore]
        public ICollection<AssetDepreciation> AssetDepreciations { get; private set; }

        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
              // The returned array holds the current collection instances. After InitWith replaces
              // a collection, a new call returns the replacement.
              return new IEnumerable<IStructuredEntity>[]{FiscalYearAccounts, AccountancyWritings, FiscalYearRevenueCreationHps, AccountancyWritingGuides, AssetDepreciations};
            }
        }
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
              // The setter writes the related Accountancy, the getter reads it, and the id
              // callback updates AccountancyId so the foreign key follows the attached entity.
              return new NavigationProperty[]{new NavigationProperty(e => Accountancy = (Accountancy)e, () => Accountancy, (id) => AccountancyId = id)};
            }
        }
    }
}
