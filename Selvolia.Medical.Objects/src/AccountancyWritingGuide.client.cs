/*
 * Maps one row of the AccountancyWritingGuide SQLite table. The row holds a payer (kind, name and
 * optional links to one of several related records), a payment mode, a name, a check reference, a
 * voucher, a fiscal year and a set of line guides. The constructors build an empty instance or a
 * copy of another one. InitWith overwrites fields from another instance and reports whether
 * anything changed, Merge resolves a three-way edit field by field, and IsSame compares two
 * instances. Each of these calls its base version first, and InitWith and IsSame touch the id and
 * stamp columns only when medical properties are requested. The base class reaches the stored key
 * and stamps through the overridden Id, TimeStamp, TimeStampDatas and UserStamp properties, and
 * reaches related records through NavigationCollections and NavigationProperties.
 */
using System;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Properties without [Ignore] become columns of this table; the key and stamp overrides and
    /// all navigation members are ignored so they are neither stored twice nor stored as objects.
    /// </summary>
    [Table("AccountancyWritingGuide")]
    public class AccountancyWritingGuide : AlbusAirMobileObject<AccountancyWritingGuide>
    {
        /// <summary>
        /// GuideName starts as an empty string while the other strings stay null, and the
        /// line-guide set starts empty so callers can add to it without a null check.
        /// </summary>
        public AccountancyWritingGuide()
        {
            GuideName = "";

            // The setter is private, so only this class (here and in InitWith) can replace the
            // collection instance.
            AccountancyWritingLineGuides = new HashSet<AccountancyWritingLineGuide>();
        }

        /// <summary>
        /// Copies every stored column but no navigation reference; the line-guide set stays the new
        /// empty one from this(), not the source's lines.
        /// </summary>
        public AccountancyWritingGuide(AccountancyWritingGuide _rhs)
            :this()
        {
            AccountancyWritingGuideId = _rhs.AccountancyWritingGuideId;
            // After this() the local array is null, so this copies the source array whenever it is
            // non-null; only the reference is assigned, so both instances then share the same byte
            // array.
            if ((AccountancyWritingGuideTs == null && _rhs.AccountancyWritingGuideTs != null) || (AccountancyWritingGuideTs != null && _rhs.AccountancyWritingGuideTs == null))
            {
                AccountancyWritingGuideTs = _rhs.AccountancyWritingGuideTs;
            }
            else if (_rhs.AccountancyWritingGuideTs != null && AccountancyWritingGuideTs != null && !AccountancyWritingGuideTs.SequenceEqual(_rhs.AccountancyWritingGuideTs))
            {
                AccountancyWritingGuideTs = _rhs.AccountancyWritingGuideTs;
            }
            // The user stamp is copied even when it is Guid.Empty, unlike in InitWith.
            AccountancyWritingGuideUs = _rhs.AccountancyWritingGuideUs;
            AccountancyWritingGuideDt = _rhs.AccountancyWritingGuideDt;
            AccountancyWritingType = _rhs.AccountancyWritingType;
            PayerType = _rhs.PayerType;
            PayerName = _rhs.PayerName;
            PaymentMode = _rhs.PaymentMode;
            GuideName = _rhs.GuideName;
            CheckReference = _rhs.CheckReference;
            Voucher = _rhs.Voucher;
            FiscalYearId = _rhs.FiscalYearId;
            IsCustom = _rhs.IsCustom;
            PayerAmoId = _rhs.PayerAmoId;
            PayerAmcId = _rhs.PayerAmcId;
            PayerPatientId = _rhs.PayerPatientId;
            PayerPrescriberId = _rhs.PayerPrescriberId;
        }

        /// <summary>
        /// Returns true when anything was changed; the medical flag gates the id and stamp columns,
        /// the time-stamp flag decides whether a changed Ts counts as a change, and the navigation
        /// flag copies references.
        /// </summary>
        protected override bool InitWith(AccountancyWritingGuide _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds hasModified, so a change made by the base is reported even if
            // no field below differs.
            bool hasModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (AccountancyWritingGuideId != _rhs.AccountancyWritingGuideId)
                {
                    AccountancyWritingGuideId = _rhs.AccountancyWritingGuideId;
                    hasModified = true;
                }
                // Ts differs when exactly one side is null or when both arrays hold different
                // bytes; SequenceEqual compares contents, not references.
                if ((AccountancyWritingGuideTs == null && _rhs.AccountancyWritingGuideTs != null) || (AccountancyWritingGuideTs != null && _rhs.AccountancyWritingGuideTs == null))
                {
                    AccountancyWritingGuideTs = _rhs.AccountancyWritingGuideTs;
                    // The new bytes are stored either way, but with _includeTimeStampChanges false
                    // a Ts-only difference still returns false.
                    hasModified |= _includeTimeStampChanges;
                }
                else if (_rhs.AccountancyWritingGuideTs != null && AccountancyWritingGuideTs != null && !AccountancyWritingGuideTs.SequenceEqual(_rhs.AccountancyWritingGuideTs))
                {
                    AccountancyWritingGuideTs = _rhs.AccountancyWritingGuideTs;
                    hasModified |= _includeTimeStampChanges;
                }
                // An empty user stamp on the source never overwrites the local one and is not
                // counted as a change.
                if (AccountancyWritingGuideUs != _rhs.AccountancyWritingGuideUs && _rhs.AccountancyWritingGuideUs != Guid.Empty)
                {
                    AccountancyWritingGuideUs = _rhs.AccountancyWritingGuideUs;
                    hasModified = true;
                }
                // Both values lose their whole-millisecond part before comparing: 10:00:00.250 and
                // 10:00:00.900 both become 10:00:00.000, so nothing is copied and the local
                // millisecond value is kept; 10:00:01.000 against 10:00:00.900 still differs and
                // is copied.
                if (AccountancyWritingGuideDt.AddMilliseconds(-AccountancyWritingGuideDt.Millisecond) != _rhs.AccountancyWritingGuideDt.AddMilliseconds(-_rhs.AccountancyWritingGuideDt.Millisecond))
                {
                    AccountancyWritingGuideDt = _rhs.AccountancyWritingGuideDt;
                    hasModified = true;
                }
            }
            // The fields from here on are compared whatever the flags; for the nullable enums,
            // null equals null but differs from any value.
            if (AccountancyWritingType != _rhs.AccountancyWritingType)
            {
                AccountancyWritingType = _rhs.AccountancyWritingType;
                hasModified = true;
            }
            if (PayerType != _rhs.PayerType)
            {
                PayerType = _rhs.PayerType;
                hasModified = true;
            }
            // String inequality compares values ordinally, so null and "" count as different and a
            // switch between them reports a change.
            if (PayerName != _rhs.PayerName)
            {
                PayerName = _rhs.PayerName;
                hasModified = true;
            }
            if (PaymentMode != _rhs.PaymentMode)
            {
                PaymentMode = _rhs.PaymentMode;
                hasModified = true;
            }
            if (GuideName != _rhs.GuideName)
            {
                GuideName = _rhs.GuideName;
                hasModified = true;
            }
            if (CheckReference != _rhs.CheckReference)
            {
                CheckReference = _rhs.CheckReference;
                hasModified = true;
            }
            if (Voucher != _rhs.Voucher)
            {
                Voucher = _rhs.Voucher;
                hasModified = true;
            }
            if (FiscalYearId != _rhs.FiscalYearId)
            {
                FiscalYearId = _rhs.FiscalYearId;
                hasModified = true;
            }
            if (IsCustom != _rhs.IsCustom)
            {
                IsCustom = _rhs.IsCustom;
                hasModified = true;
            }
            if (PayerAmoId != _rhs.PayerAmoId)
            {
                PayerAmoId = _rhs.PayerAmoId;
                hasModified = true;
            }
            if (PayerAmcId != _rhs.PayerAmcId)
            {
                PayerAmcId = _rhs.PayerAmcId;
                hasModified = true;
            }
            if (PayerPatientId != _rhs.PayerPatientId)
            {
                PayerPatientId = _rhs.PayerPatientId;
                hasModified = true;
            }
            if (PayerPrescriberId != _rhs.PayerPrescriberId)
            {
                PayerPrescriberId = _rhs.PayerPrescriberId;
                hasModified = true;
            }

            // References are assigned without comparison, so setting this flag always reports a
            // change; the line-guide collection becomes the same instance the source holds.
            if (_includeNavigationProperties)
            {
                hasModified = true;
                AccountancyWritingLineGuides = _rhs.AccountancyWritingLineGuides;
                FiscalYear = _rhs.FiscalYear;
                PayerAmc = _rhs.PayerAmc;
                PayerAmo = _rhs.PayerAmo;
                PayerPatient = _rhs.PayerPatient;
                PayerPrescriber = _rhs.PayerPrescriber;
            }

            return hasModified;
        }

        /// <summary>
        /// Three-way merge into this instance: the historical entity is the common starting point,
        /// the updated entity is the incoming version and the edited entity is the local edit. For
        /// each field the edited value is kept only when it was changed and the updated value was
        /// not; in every other case, including both sides changing, the updated value wins. Ids,
        /// stamps and navigation members are not merged here.
        /// </summary>
        protected override void Merge(AccountancyWritingGuide _historycalEntity, AccountancyWritingGuide _updatedEntity, AccountancyWritingGuide _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example with PayerName historical "A": edited "B" and updated "A" gives "B"; edited
            // "B" and updated "C" gives "C"; edited "A" gives whatever updated holds.
            if (_historycalEntity.AccountancyWritingType != _editedEntity.AccountancyWritingType)
            {
                if (_historycalEntity.AccountancyWritingType == _updatedEntity.AccountancyWritingType)
                    AccountancyWritingType = _editedEntity.AccountancyWritingType;
                else
                    AccountancyWritingType = _updatedEntity.AccountancyWritingType;
            }
            else
                AccountancyWritingType = _updatedEntity.AccountancyWritingType;
            if (_historycalEntity.PayerType != _editedEntity.PayerType)
            {
                if (_historycalEntity.PayerType == _updatedEntity.PayerType)
                    PayerType = _editedEntity.PayerType;
                else
                    PayerType = _updatedEntity.PayerType;
            }
            else
                PayerType = _updatedEntity.PayerType;
            if (_historycalEntity.PayerName != _editedEntity.PayerName)
            {
                if (_historycalEntity.PayerName == _updatedEntity.PayerName)
                    PayerName = _editedEntity.PayerName;
                else
                    PayerName = _updatedEntity.PayerName;
            }
            else
                PayerName = _updatedEntity.PayerName;
            if (_historycalEntity.PaymentMode != _editedEntity.PaymentMode)
            {
                if (_historycalEntity.PaymentMode == _updatedEntity.PaymentMode)
                    PaymentMode = _editedEntity.PaymentMode;
                else
                    PaymentMode = _updatedEntity.PaymentMode;
            }
            else
                PaymentMode = _updatedEntity.PaymentMode;
            if (_historycalEntity.GuideName != _editedEntity.GuideName)
            {
                if (_historycalEntity.GuideName == _updatedEntity.GuideName)
                    GuideName = _editedEntity.GuideName;
                else
                    GuideName = _updatedEntity.GuideName;
            }
            else
                GuideName = _updatedEntity.GuideName;
            if (_historycalEntity.CheckReference != _editedEntity.CheckReference)
            {
                if (_historycalEntity.CheckReference == _updatedEntity.CheckReference)
                    CheckReference = _editedEntity.CheckReference;
                else
                    CheckReference = _updatedEntity.CheckReference;
            }
            else
                CheckReference = _updatedEntity.CheckReference;
            if (_historycalEntity.Voucher != _editedEntity.Voucher)
            {
                if (_historycalEntity.Voucher == _updatedEntity.Voucher)
                    Voucher = _editedEntity.Voucher;
                else
                    Voucher = _updatedEntity.Voucher;
            }
            else
                Voucher = _updatedEntity.Voucher;
            if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId)
            {
                if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId)
                    FiscalYearId = _editedEntity.FiscalYearId;
                else
                    FiscalYearId = _updatedEntity.FiscalYearId;
            }
            else
                FiscalYearId = _updatedEntity.FiscalYearId;
            if (_historycalEntity.IsCustom != _editedEntity.IsCustom)
            {
                if (_historycalEntity.IsCustom == _updatedEntity.IsCustom)
                    IsCustom = _editedEntity.IsCustom;
                else
                    IsCustom = _updatedEntity.IsCustom;
            }
            else
                IsCustom = _updatedEntity.IsCustom;
            if (_historycalEntity.PayerAmoId != _editedEntity.PayerAmoId)
            {
                if (_historycalEntity.PayerAmoId == _updatedEntity.PayerAmoId)
                    PayerAmoId = _editedEntity.PayerAmoId;
                else
                    PayerAmoId = _updatedEntity.PayerAmoId;
            }
            else
                PayerAmoId = _updatedEntity.PayerAmoId;
            if (_historycalEntity.PayerAmcId != _editedEntity.PayerAmcId)
            {
                if (_historycalEntity.PayerAmcId == _updatedEntity.PayerAmcId)
                    PayerAmcId = _editedEntity.PayerAmcId;
                else
                    PayerAmcId = _updatedEntity.PayerAmcId;
            }
            else
                PayerAmcId = _updatedEntity.PayerAmcId;
            if (_historycalEntity.PayerPatientId != _editedEntity.PayerPatientId)
            {
                if (_historycalEntity.PayerPatientId == _updatedEntity.PayerPatientId)
                    PayerPatientId = _editedEntity.PayerPatientId;
                else
                    PayerPatientId = _updatedEntity.PayerPatientId;
            }
            else
                PayerPatientId = _updatedEntity.PayerPatientId;
            if (_historycalEntity.PayerPrescriberId != _editedEntity.PayerPrescriberId)
            {
                if (_historycalEntity.PayerPrescriberId == _updatedEntity.PayerPrescriberId)
                    PayerPrescriberId = _editedEntity.PayerPrescriberId;
                else
                    PayerPrescriberId = _updatedEntity.PayerPrescriberId;
            }
            else
                PayerPrescriberId = _updatedEntity.PayerPrescriberId;
        }

        /// <summary>
        /// Returns false at the first difference, after the base check; navigation references and
        /// line guides are not compared.
        /// </summary>
        public override bool IsSame(AccountancyWritingGuide _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (AccountancyWritingGuideId != _rhs.AccountancyWritingGuideId)
                    return false;
                // Same rule as InitWith: a null on one side only, or differing bytes, makes the
                // instances different.
                if ((AccountancyWritingGuideTs == null && _rhs.AccountancyWritingGuideTs != null) || (AccountancyWritingGuideTs != null && _rhs.AccountancyWritingGuideTs == null) || (AccountancyWritingGuideTs != null && _rhs.AccountancyWritingGuideTs != null && !AccountancyWritingGuideTs.SequenceEqual(_rhs.AccountancyWritingGuideTs)))
                    return false;
                // Unlike InitWith, an empty user stamp is compared strictly, so after InitWith
                // skipped an empty source stamp this check can still return false.
                if (AccountancyWritingGuideUs != _rhs.AccountancyWritingGuideUs)
                    return false;
                // Uses the same millisecond stripping as InitWith, so a date InitWith left alone
                // is also treated as equal here.
                if (AccountancyWritingGuideDt.AddMilliseconds(-AccountancyWritingGuideDt.Millisecond) != _rhs.AccountancyWritingGuideDt.AddMilliseconds(-_rhs.AccountancyWritingGuideDt.Millisecond))
                    return false;
            }
            if (AccountancyWritingType != _rhs.AccountancyWritingType)
                return false;
            if (PayerType != _rhs.PayerType)
                return false;
            if (PayerName != _rhs.PayerName)
                return false;
            if (PaymentMode != _rhs.PaymentMode)
                return false;
            if (GuideName != _rhs.GuideName)
                return false;
            if (CheckReference != _rhs.CheckReference)
                return false;
            if (Voucher != _rhs.Voucher)
                return false;
            if (FiscalYearId != _rhs.FiscalYearId)
                return false;
            if (IsCustom != _rhs.IsCustom)
                return false;
            if (PayerAmoId != _rhs.PayerAmoId)
                return false;
            if (PayerAmcId != _rhs.PayerAmcId)
                return false;
            if (PayerPatientId != _rhs.PayerPatientId)
                return false;
            if (PayerPrescriberId != _rhs.PayerPrescriberId)
                return false;

            return true;
        }

        /// <summary>
        /// Primary key, also read and written through the Id override.
        /// </summary>
        public Guid AccountancyWritingGuideId
        {
            get;
            set;
        }

        /// <summary>
        /// Compared by content in InitWith and IsSame, never by reference.
        /// </summary>
        public byte[] AccountancyWritingGuideTs
        {
            get;
            set;
        }

        public Guid AccountancyWritingGuideUs
        {
            get;
            set;
        }

        /// <summary>
        /// Exposed to the base as TimeStamp; compared with its millisecond part removed.
        /// </summary>
        public DateTime AccountancyWritingGuideDt
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so null is a distinct state that compares unequal to every enum value.
        /// </summary>
        public eAccountancyWritingType? AccountancyWritingType
        {
            get;
            set;
        }

        public ePayerType? PayerType
        {
            get;
            set;
        }


        /// <summary>
        /// ConvertEmptyStringToNull = false asks data-annotation-aware binders to keep "" rather
        /// than turn it into null, which matters because the comparisons above treat the two as
        /// different.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PayerName
        {
            get;
            set;
        }

        public ePaymentMode? PaymentMode
        {
            get;
            set;
        }


        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string GuideName { get; set; }


        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CheckReference
        {
            get;
            set;
        }


        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Voucher
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the payer ids this key is not nullable and defaults to Guid.Empty.
        /// </summary>
        public Guid FiscalYearId
        {
            get;
            set;
        }

        public bool IsCustom
        {
            get;
            set;
        }

        /// <summary>
        /// Each payer id is nullable and is paired with a navigation property and an entry in
        /// NavigationProperties.
        /// </summary>
        public Guid? PayerAmoId
        {
            get;
            set;
        }

        public Guid? PayerAmcId
        {
            get;
            set;
        }

        public Guid? PayerPatientId
        {
            get;
            set;
        }

        public Guid? PayerPrescriberId
        {
            get;
            set;
        }

        /// <summary>
        /// Maps the base key onto the stored column; setting Id sets AccountancyWritingGuideId.
        /// </summary>
        [Ignore]
        public override System.Guid Id
        {
            get
            {
                return AccountancyWritingGuideId;
            }
            set
            {
                this.AccountancyWritingGuideId = value;
            }
        }

        /// <summary>
        /// Maps the base time stamp onto the stored date column.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return AccountancyWritingGuideDt;
            }
            set
            {
                this.AccountancyWritingGuideDt = value;
            }
        }

        /// <summary>
        /// Maps the base stamp bytes onto the stored Ts column.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return AccountancyWritingGuideTs;
            }
            set
            {
                this.AccountancyWritingGuideTs = value;
            }
        }

        /// <summary>
        /// Maps the base user stamp onto the stored Us column.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return AccountancyWritingGuideUs;
            }
            set
            {
                this.AccountancyWritingGuideUs = value;
            }
        }

        /// <summary>
        /// Fixed at false for this type.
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
        /// Fixed tag identifying this entity type to the base class.
        /// </summary>
        [Ignore]
        public override Selvolia.Medical.eMedicalType MedicalType
        {
            get
            {
                return Selvolia.Medical.eMedicalType.AccountancyWritingGuide;
            }
        }

        /// <summary>
        /// Not stored as a column; filled by adding to the set or replaced wholesale by InitWith.
        /// </summary>
        [Ignore]
        public ICollection<AccountancyWritingLineGuide> AccountancyWritingLineGuides
        {
            get;
            private set;
        }

        [Ignore]
        public FiscalYear FiscalYear
        {
            get;
            set;
        }

        [Ignore]
        public Amc PayerAmc
        {
            get;
            set;
        }

        [Ignore]
        public Amo PayerAmo
        {
            get;
            set;
        }

        [Ignore]
        public Patient PayerPatient
        {
            get;
            set;
        }

        [Ignore]
        public Prescriber PayerPrescriber
        {
            get;
            set;
        }

        /// <summary>
        /// The line-guide set is the only child collection given to the base; a new array is built
        /// on each read, wrapping whatever collection instance is current, so a replacement made by
        /// InitWith is seen on the next read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {AccountancyWritingLineGuides};
            }
        }

        /// <summary>
        /// Five entries, each a setter for a loaded entity, a getter, and a setter for the matching
        /// id, in the order FiscalYear, Amc, Amo, Patient, Prescriber. Each setter casts, so
        /// passing the wrong entity type throws InvalidCastException. The id delegate takes a
        /// non-nullable Guid, so it can set the payer ids but cannot clear them to null.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]{
                    new NavigationProperty(delegate(IStructuredEntity e) { this.FiscalYear = (FiscalYear)e; }, delegate { return this.FiscalYear; }, delegate(Guid id) { FiscalYearId = id; }),
                    new NavigationProperty(delegate(IStructuredEntity e) { PayerAmc = (Amc)e; }, delegate { return PayerAmc; }, delegate(Guid id) { PayerAmcId = id; }),
                    new NavigationProperty(delegate(IStructuredEntity e) { PayerAmo = (Amo)e; }, delegate { return PayerAmo; }, delegate(Guid id) { PayerAmoId = id; }),
                    new NavigationProperty(delegate(IStructuredEntity e) { PayerPatient = (Patient)e; }, delegate { return PayerPatient; }, delegate(Guid id) { PayerPatientId = id; }),
                    new NavigationProperty(delegate(IStructuredEntity e) { PayerPrescriber = (Prescriber)e; }, delegate { return PayerPrescriber; }, delegate(Guid id) { PayerPrescriberId = id; })};
            }
        }
    }
}
