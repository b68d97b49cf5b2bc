/*
 * Defines the stored record of an accountancy: its identity and stamp columns, the descriptive
 * fields of the structure and its holder, and five child collections that are not stored in the
 * table. Copying comes in two forms. The copy constructor takes every column but starts with empty
 * collections, while InitWith updates an existing instance field by field and reports whether
 * anything changed. Merge rebuilds the descriptive fields from a historical, an updated and an
 * edited copy. IsSame compares two instances using the same split between stamp fields and
 * descriptive fields as InitWith. The overridden Id and stamp members route the base class's
 * generic accessors onto the Accountancy-prefixed columns.
 */
using System;
using SQLite;
using Selvolia.Data.Entity;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;


namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Mapped by SQLite to the table named Accountancy; the generic base is closed over this class
    /// so its InitWith, Merge and IsSame overrides receive Accountancy arguments.
    /// </summary>
    [Table("Accountancy")]
    public class Accountancy : AlbusAirMobileObject<Accountancy>
    {
        /// <summary>
        /// Initials starts as an empty string while the other strings stay null, so a new instance
        /// and one read with null Initials compare as different. The collections start empty so
        /// NavigationCollections never yields null for a freshly built object.
        /// </summary>
        public Accountancy()
        {
            Initials = "";
            Assets = new HashSet<Asset>();
            FiscalYears = new HashSet<FiscalYear>();
            AccountancyHps = new HashSet<AccountancyHp>();
            AccountancyUserRights = new HashSet<AccountancyUserRight>();
            Accounts = new HashSet<Account>();
        }

        /// <summary>
        /// Chains to the default constructor, so the copy gets its own empty collections rather
        /// than the source's children. AccountancyTs is a reference assignment, so both objects
        /// share one byte array until either replaces it.
        /// </summary>
        public Accountancy(Accountancy _rhs) : this()
        {
            AccountancyId = _rhs.AccountancyId;
            AccountancyTs = _rhs.AccountancyTs;
            AccountancyUs = _rhs.AccountancyUs;
            AccountancyDt = _rhs.AccountancyDt;
            Initials = _rhs.Initials;
            StructureName = _rhs.StructureName;
            ActivityEntitled = _rhs.ActivityEntitled;
            SiretNumber = _rhs.SiretNumber;
            TaxReturnReportType = _rhs.TaxReturnReportType;
            KindType = _rhs.KindType;
            FirstName = _rhs.FirstName;
            LastName = _rhs.LastName;
            Address1 = _rhs.Address1;
            Address2 = _rhs.Address2;
            LocalityId = _rhs.LocalityId;
            AccountancyType = _rhs.AccountancyType;
        }

        /// <summary>
        /// Returns true when any field was overwritten. Identity and stamp fields are touched only
        /// when _includeMedicalProperties is set. A timestamp-only difference counts as a change
        /// only with _includeTimeStampChanges. Requesting navigation properties always reports a
        /// change.
        /// </summary>
        protected override bool InitWith(Accountancy _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds the flag, so a change found by the base is kept even if every
            // field here already matches.
            var changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (AccountancyId != _rhs.AccountancyId)
                {
                    AccountancyId = _rhs.AccountancyId;
                    changed = true;
                }
                // Handles the case where exactly one side is null before any content comparison.
                // SequenceEqual would throw on a null argument.
                if (AccountancyTs == null && _rhs.AccountancyTs != null
                  || AccountancyTs != null && _rhs.AccountancyTs == null)
                {
                    AccountancyTs = _rhs.AccountancyTs;
                    // The bytes are still copied when _includeTimeStampChanges is false; only the
                    // change report is suppressed.
                    changed |= _includeTimeStampChanges;
                }
                else if (_rhs.AccountancyTs != null && AccountancyTs != null)
                {
                    // Compares array contents, so two distinct arrays holding the same bytes leave
                    // the field and the flag untouched.
                    if (!AccountancyTs.SequenceEqual(_rhs.AccountancyTs))
                    {
                        AccountancyTs = _rhs.AccountancyTs;
                        changed |= _includeTimeStampChanges;
                    }
                }
                // An empty user stamp on _rhs never overwrites a known one, so a source without
                // user information keeps the current value.
                if (AccountancyUs != _rhs.AccountancyUs
                  && _rhs.AccountancyUs != Guid.Empty)
                {
                    AccountancyUs = _rhs.AccountancyUs;
                    changed = true;
                }
                // Both dates are truncated to whole seconds before comparing. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00, so no copy and no change;
                // 10:00:01.000 would differ and be copied with its milliseconds.
                if (AccountancyDt.AddMilliseconds(-AccountancyDt.Millisecond) != _rhs.AccountancyDt.AddMilliseconds(-_rhs.AccountancyDt.Millisecond))
                {
                    AccountancyDt = _rhs.AccountancyDt;
                    changed = true;
                }
            }
            // From here the descriptive fields are compared with ==, which is ordinal for strings,
            // lifted for the nullable KindType and LocalityId, and treats null and "" as
            // different.
            if (Initials != _rhs.Initials)
            {
                Initials = _rhs.Initials;
                changed = true;
            }
            if (StructureName != _rhs.StructureName)
            {
                StructureName = _rhs.StructureName;
                changed = true;
            }
            if (ActivityEntitled != _rhs.ActivityEntitled)
            {
                ActivityEntitled = _rhs.ActivityEntitled;
                changed = true;
            }
            if (SiretNumber != _rhs.SiretNumber)
            {
                SiretNumber = _rhs.SiretNumber;
                changed = true;
            }
            if (TaxReturnReportType != _rhs.TaxReturnReportType)
            {
                TaxReturnReportType = _rhs.TaxReturnReportType;
                changed = true;
            }
            if (KindType != _rhs.KindType)
            {
                KindType = _rhs.KindType;
                changed = true;
            }
            if (FirstName != _rhs.FirstName)
            {
                FirstName = _rhs.FirstName;
                changed = true;
            }
            if (LastName != _rhs.LastName)
            {
                LastName = _rhs.LastName;
                changed = true;
            }
            if (Address1 != _rhs.Address1)
            {
                Address1 = _rhs.Address1;
                changed = true;
            }
            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                changed = true;
            }
            if (LocalityId != _rhs.LocalityId)
            {
                LocalityId = _rhs.LocalityId;
                changed = true;
            }
            if (AccountancyType != _rhs.AccountancyType)
            {
                AccountancyType = _rhs.AccountancyType;
                changed = true;
            }

            // Assigns the source's collection references instead of copying items, so afterwards
            // both objects share the same collection instances.
            if (_includeNavigationProperties)
            {
                changed = true;
                Assets = _rhs.Assets;
                FiscalYears = _rhs.FiscalYears;
                AccountancyHps = _rhs.AccountancyHps;
                AccountancyUserRights = _rhs.AccountancyUserRights;
                Accounts = _rhs.Accounts;
            }
            return changed;
        }

        /// <summary>
        /// Three-way merge of the descriptive fields. The edited value wins only when it differs
        /// from the historical one and the updated copy still holds the historical value; in every
        /// other case the updated value is taken. Stamp fields and collections are not merged here.
        /// </summary>
        protected override void Merge(Accountancy _historycalEntity, Accountancy _updatedEntity, Accountancy _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example: historical "AB", edited "CD", updated "AB" gives "CD". With updated "EF"
            // the result is "EF", so on a conflict the updated copy wins.
            if (_historycalEntity.Initials != _editedEntity.Initials)
            {
                if (_historycalEntity.Initials == _updatedEntity.Initials)
                    Initials = _editedEntity.Initials;
                else
                    Initials = _updatedEntity.Initials;
            }
            else
                Initials = _updatedEntity.Initials;
            if (_historycalEntity.StructureName != _editedEntity.StructureName)
            {
                if (_historycalEntity.StructureName == _updatedEntity.StructureName)
                    StructureName = _editedEntity.StructureName;
                else
                    StructureName = _updatedEntity.StructureName;
            }
            else
                StructureName = _updatedEntity.StructureName;
            if (_historycalEntity.ActivityEntitled != _editedEntity.ActivityEntitled)
            {
                if (_historycalEntity.ActivityEntitled == _updatedEntity.ActivityEntitled)
                    ActivityEntitled = _editedEntity.ActivityEntitled;
                else
                    ActivityEntitled = _updatedEntity.ActivityEntitled;
            }
            else
                ActivityEntitled = _updatedEntity.ActivityEntitled;
            if (_historycalEntity.SiretNumber != _editedEntity.SiretNumber)
            {
                if (_historycalEntity.SiretNumber == _updatedEntity.SiretNumber)
                    SiretNumber = _editedEntity.SiretNumber;
                else
                    SiretNumber = _updatedEntity.SiretNumber;
            }
            else
                SiretNumber = _updatedEntity.SiretNumber;
            if (_historycalEntity.TaxReturnReportType != _editedEntity.TaxReturnReportType)
            {
                if (_historycalEntity.TaxReturnReportType == _updatedEntity.TaxReturnReportType)
                    TaxReturnReportType = _editedEntity.TaxReturnReportType;
                else
                    TaxReturnReportType = _updatedEntity.TaxReturnReportType;
            }
            else
                TaxReturnReportType = _updatedEntity.TaxReturnReportType;
            if (_historycalEntity.KindType != _editedEntity.KindType)
            {
                if (_historycalEntity.KindType == _updatedEntity.KindType)
                    KindType = _editedEntity.KindType;
                else
                    KindType = _updatedEntity.KindType;
            }
            else
                KindType = _updatedEntity.KindType;
            if (_historycalEntity.FirstName != _editedEntity.FirstName)
            {
                if (_historycalEntity.FirstName == _updatedEntity.FirstName)
                    FirstName = _editedEntity.FirstName;
                else
                    FirstName = _updatedEntity.FirstName;
            }
            else
                FirstName = _updatedEntity.FirstName;
            if (_historycalEntity.LastName != _editedEntity.LastName)
            {
                if (_historycalEntity.LastName == _updatedEntity.LastName)
                    LastName = _editedEntity.LastName;
                else
                    LastName = _updatedEntity.LastName;
            }
            else
                LastName = _updatedEntity.LastName;
            if (_historycalEntity.Address1 != _editedEntity.Address1)
            {
                if (_historycalEntity.Address1 == _updatedEntity.Address1)
                    Address1 = _editedEntity.Address1;
                else
                    Address1 = _updatedEntity.Address1;
            }
            else
                Address1 = _updatedEntity.Address1;
            if (_historycalEntity.Address2 != _editedEntity.Address2)
            {
                if (_historycalEntity.Address2 == _updatedEntity.Address2)
                    Address2 = _editedEntity.Address2;
                else
                    Address2 = _updatedEntity.Address2;
            }
            else
                Address2 = _updatedEntity.Address2;
            // LocalityId is nullable, so a null on one side and a value on the other counts as an
            // edit or update like any other difference.
            if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
            {
                if (_historycalEntity.LocalityId == _updatedEntity.LocalityId)
                    LocalityId = _editedEntity.LocalityId;
                else
                    LocalityId = _updatedEntity.LocalityId;
            }
            else
                LocalityId = _updatedEntity.LocalityId;
            if (_historycalEntity.AccountancyType != _editedEntity.AccountancyType)
            {
                if (_historycalEntity.AccountancyType == _updatedEntity.AccountancyType)
                    AccountancyType = _editedEntity.AccountancyType;
                else
                    AccountancyType = _updatedEntity.AccountancyType;
            }
            else
                AccountancyType = _updatedEntity.AccountancyType;
        }

        /// <summary>
        /// Returns false at the first difference, checking the base, then the optional stamp
        /// fields, then the descriptive fields. Collections are never compared.
        /// </summary>
        public override bool IsSame(Accountancy _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (AccountancyId != _rhs.AccountancyId)
                    return false;
                // Uses the same null handling as InitWith. With && binding tighter than ||, the
                // last two lines form one clause that runs SequenceEqual only when both arrays are
                // present.
                if (AccountancyTs == null && _rhs.AccountancyTs != null
                  || AccountancyTs != null && _rhs.AccountancyTs == null
                  || AccountancyTs != null && _rhs.AccountancyTs != null
                  && !AccountancyTs.SequenceEqual(_rhs.AccountancyTs))
                    return false;
                // Unlike InitWith, an empty user stamp on _rhs still counts as a difference here.
                if (AccountancyUs != _rhs.AccountancyUs)
                    return false;
                if (AccountancyDt.AddMilliseconds(-AccountancyDt.Millisecond) != _rhs.AccountancyDt.AddMilliseconds(-_rhs.AccountancyDt.Millisecond))
                    return false;
            }
            // The descriptive checks mirror the fields InitWith copies unconditionally, so after
            // InitWith these all match _rhs.
            if (Initials != _rhs.Initials)
                return false;
            else if (StructureName != _rhs.StructureName)
                return false;
            else if (ActivityEntitled != _rhs.ActivityEntitled)
                return false;
            else if (SiretNumber != _rhs.SiretNumber)
                return false;
            else if (TaxReturnReportType != _rhs.TaxReturnReportType)
                return false;
            else if (KindType != _rhs.KindType)
                return false;
            else if (FirstName != _rhs.FirstName)
                return false;
            else if (LastName != _rhs.LastName)
                return false;
            else if (Address1 != _rhs.Address1)
                return false;
            else if (Address2 != _rhs.Address2)
                return false;
            else if (LocalityId != _rhs.LocalityId)
                return false;
            else if (AccountancyType != _rhs.AccountancyType)
                return false;
            return true;
        }

        /// <summary>
        /// These four columns are the identity and stamps exposed to the base through Id,
        /// TimeStampDatas, UserStamp and TimeStamp.
        /// </summary>
        public System.Guid AccountancyId { get; set; }
        public byte[] AccountancyTs { get; set; }
        public System.Guid AccountancyUs { get; set; }
        public System.DateTime AccountancyDt { get; set; }
        /// <summary>
        /// Keeps empty strings as empty instead of turning them into null during data-annotation
        /// binding, which matters because == treats null and "" as different.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Initials { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StructureName { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ActivityEntitled { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SiretNumber { get; set; }
        public eAccountancyTaxReturnReportType TaxReturnReportType { get; set; }
        /// <summary>
        /// Nullable, so an accountancy may have no kind; comparisons treat null as a distinct
        /// value.
        /// </summary>
        public eKindType? KindType { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FirstName { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastName { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }
        public System.Guid? LocalityId { get; set; }
        public eAccountancyType AccountancyType { get; set; }

        /// <summary>
        /// [Ignore] keeps these collections out of the SQLite table. The private setters mean only
        /// this class, through the constructor and InitWith, can replace the collection instances.
        /// </summary>
        [Ignore]
        public ICollection<Asset> Assets { get; private set; }
        [Ignore]
        public ICollection<FiscalYear> FiscalYears { get; private set; }
        [Ignore]
        public ICollection<AccountancyHp> AccountancyHps { get; private set; }
        [Ignore]
        public ICollection<AccountancyUserRight> AccountancyUserRights { get; private set; }
        [Ignore]
        public ICollection<Account> Accounts { get; private set; }

        /// <summary>
        /// Builds a new array on each read, listing the five child collections in a fixed order for
        /// the base to walk.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
                    Assets,
                    FiscalYears,
                    AccountancyHps,
                    AccountancyUserRights,
                    Accounts,
                };
            }
        }

        /// <summary>
        /// Empty because this entity holds no references to a single parent; its relations are all
        /// collections.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                };
            }
        }

        /// <summary>
        /// Marked [Ignore] so the value is stored once, under AccountancyId, rather than also as an
        /// Id column.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return AccountancyId;
            }
            set
            {
                AccountancyId = value;
            }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return AccountancyDt;
            }
            set
            {
                AccountancyDt = value;
            }
        }

        /// <summary>
        /// Same mapping for the byte-array stamp, so reading or writing TimeStampDatas acts
        /// directly on AccountancyTs.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return AccountancyTs;
            }
            set
            {
                AccountancyTs = value;
            }
        }

        /// <summary>
        /// Base-level access to AccountancyUs; writing it here bypasses the Guid.Empty guard that
        /// InitWith applies.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return AccountancyUs;
            }
            set
            {
                AccountancyUs = value;
            }
        }

        /// <summary>
        /// Fixed at false for every instance, whatever the field values.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Identifies this entity type to callers working through the base class.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.Accountancy;
            }
        }
    }
}
