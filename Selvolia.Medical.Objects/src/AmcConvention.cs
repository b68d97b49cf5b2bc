/*
 * Holds one convention record as an SQLite-mapped entity and keeps it in step with other copies of
 * the same record. The default constructor starts every text field as an empty string, and the
 * copy constructor copies every field declared here. InitWith pulls values from another instance
 * and reports whether anything changed; IsSame runs the same comparisons and returns at the first
 * difference. Merge performs a three-way field merge between a historical, an updated and an
 * edited copy. The base-class identity and stamp accessors are routed to the prefixed columns
 * below, and GetCompositeKey builds a fixed-layout, upper-cased lookup key.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq.Expressions;

using Selvolia.Data.Entity;
using Selvolia.Medical.Http;
using Selvolia.Medical.Strings;
using Selvolia.Medical.Contract;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table("AmcConvention")]
    public class AmcConvention : AlbusAirMobileNormedFile<AmcConvention>, IAmcGroupingConvention
    {
        #region PUBLIC

        /// <summary>
        /// The accessor helpers compare ConventionType against this exact value. Any other value
        /// counts as separate management, including empty, null or lower-case "ro".
        /// </summary>
        public const string SingleManagementConventionType = "RO";

        public string SsvGroup1330_OperatorCode;

        public Guid AmcConventionId { get; set; }

        /// <summary>
        /// Raw timestamp bytes, also exposed as TimeStampDatas. InitWith and IsSame compare them by
        /// content with SequenceEqual, not by array reference.
        /// </summary>
        public byte[] AmcConventionTs { get; set; }

        public Guid AmcConventionUs { get; set; }

        /// <summary>
        /// Compared after the whole-millisecond part is removed, so values that differ only in
        /// milliseconds count as equal.
        /// </summary>
        public DateTime AmcConventionDt { get; set; }

        public eCategoryCode CategoryCode { get; set; }

        public eSpecialityCode SpecialityCode { get; set; }

        /// <summary>
        /// With ConvertEmptyStringToNull set to false, data-annotation-aware binding keeps an empty
        /// string as "" instead of turning it into null. This matches the empty-string defaults set
        /// in the constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SignatoryCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SignatoryName { get; set; }

        public short ConventionGrouped { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ConventionType { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ConventionDesignation { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SecondaryEndPoint { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AgreementType { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcDesignation { get; set; }

        public short PaperAttestationUse { get; set; }

        public bool StsDeactivated { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StsSwitchCode { get; set; }

        public bool CancellationDreAllowed { get; set; }

        public bool CorrectionDreAllowed { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string OperatorCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RoutingCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string HostIdentifier { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string DomaineName { get; set; }

        public bool ChoiceConfirmationRequired { get; set; }

        public bool CsvImported { get; set; }

        #endregion // PUBLIC

        #region INIT

        /// <summary>
        /// Starting the text fields at "" rather than null keeps the string comparisons in
        /// InitWith, Merge and IsSame on a single "nothing" value for new instances.
        /// </summary>
        public AmcConvention()
            : base()
        {
            SignatoryCode = "";
            SignatoryName = "";

            ConventionType = "";
            ConventionDesignation = "";
            SecondaryEndPoint = "";
            AgreementType = "";
            AmcCode = "";
            AmcDesignation = "";

            StsSwitchCode = "";

            OperatorCode = "";
            RoutingCode = "";
            HostIdentifier = "";
            DomaineName = "";
        }


        /// <summary>
        /// Copies only the fields declared in this class. Base-class state comes from the this()
        /// and base() chain, not from _rhs.
        /// </summary>
        public AmcConvention(AmcConvention _rhs)
            : this()
        {
            AmcConventionId = _rhs.AmcConventionId;

            // The timestamp is taken from _rhs when exactly one side is null or when both are
            // non-null with different bytes. When both are null, or the bytes are equal, the
            // instance keeps its current array.
            if ((AmcConventionTs == null && _rhs.AmcConventionTs != null) || (AmcConventionTs != null && _rhs.AmcConventionTs == null))
            {
                AmcConventionTs = _rhs.AmcConventionTs;
            }
            else if (_rhs.AmcConventionTs != null && AmcConventionTs != null && AmcConventionTs.SequenceEqual(_rhs.AmcConventionTs) == false)
            {
                AmcConventionTs = _rhs.AmcConventionTs;
            }

            AmcConventionUs = _rhs.AmcConventionUs;
            AmcConventionDt = _rhs.AmcConventionDt;

            CategoryCode = _rhs.CategoryCode;
            SpecialityCode = _rhs.SpecialityCode;
            SignatoryCode = _rhs.SignatoryCode;
            SignatoryName = _rhs.SignatoryName;

            ConventionGrouped = _rhs.ConventionGrouped;
            ConventionType = _rhs.ConventionType;
            ConventionDesignation = _rhs.ConventionDesignation;
            SecondaryEndPoint = _rhs.SecondaryEndPoint;
            AgreementType = _rhs.AgreementType;
            AmcCode = _rhs.AmcCode;
            AmcDesignation = _rhs.AmcDesignation;
            PaperAttestationUse = _rhs.PaperAttestationUse;

            StsDeactivated = _rhs.StsDeactivated;
            StsSwitchCode = _rhs.StsSwitchCode;

            CancellationDreAllowed = _rhs.CancellationDreAllowed;
            CorrectionDreAllowed = _rhs.CorrectionDreAllowed;

            OperatorCode = _rhs.OperatorCode;
            RoutingCode = _rhs.RoutingCode;
            HostIdentifier = _rhs.HostIdentifier;
            DomaineName = _rhs.DomaineName;

            ChoiceConfirmationRequired = _rhs.ChoiceConfirmationRequired;
            CsvImported = _rhs.CsvImported;
        }

        /// <summary>
        /// Copies each field that differs from _rhs and returns true if any copy, the base call or
        /// the navigation flag marks a change. The identity, timestamp, user and date fields are
        /// touched only when _includeMedicalProperties is true; every other field is always
        /// compared and copied.
        /// </summary>
        protected override bool InitWith(AmcConvention _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (AmcConventionId != _rhs.AmcConventionId)
                {
                    AmcConventionId = _rhs.AmcConventionId;
                    isChanged = true;
                }

                // A timestamp change is applied in every case, but it only counts as a change when
                // _includeTimeStampChanges is true. A new row version alone therefore need not
                // mark the entity as changed.
                if ((AmcConventionTs == null && _rhs.AmcConventionTs != null) || (AmcConventionTs != null && _rhs.AmcConventionTs == null))
                {
                    AmcConventionTs = _rhs.AmcConventionTs;
                    isChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.AmcConventionTs != null && AmcConventionTs != null && AmcConventionTs.SequenceEqual(_rhs.AmcConventionTs) == false)
                {
                    AmcConventionTs = _rhs.AmcConventionTs;
                    isChanged |= _includeTimeStampChanges;
                }

                // An empty Guid from _rhs never overwrites a stored user stamp. Non-empty values
                // are copied when they differ.
                if (AmcConventionUs != _rhs.AmcConventionUs && _rhs.AmcConventionUs != Guid.Empty)
                {
                    AmcConventionUs = _rhs.AmcConventionUs;
                    isChanged = true;
                }

                // Both dates are shifted back by their own Millisecond value before comparing. For
                // example, 10:15:30.250 and 10:15:30.900 both become 10:15:30.000, so nothing is
                // copied. DateTime equality compares ticks only, so the Local kind set here does
                // not affect the test.
                DateTime normalizedDateTime = new DateTime(AmcConventionDt.AddMilliseconds(-AmcConventionDt.Millisecond).Ticks, DateTimeKind.Local);
                DateTime _rhsNormalizedDateTime = new DateTime(_rhs.AmcConventionDt.AddMilliseconds(-_rhs.AmcConventionDt.Millisecond).Ticks, DateTimeKind.Local);
                if (normalizedDateTime != _rhsNormalizedDateTime)
                {
                    // The stored value keeps _rhs's milliseconds; only the comparison uses the
                    // trimmed value.
                    AmcConventionDt = _rhs.AmcConventionDt;
                    isChanged = true;
                }
            }

            // From here on, each field is compared with != and copied when different. The strings
            // use ordinal, case-sensitive equality, so "ro" and "RO" count as a change.
            if (CategoryCode != _rhs.CategoryCode)
            {
                CategoryCode = _rhs.CategoryCode;
                isChanged = true;
            }

            if (SpecialityCode != _rhs.SpecialityCode)
            {
                SpecialityCode = _rhs.SpecialityCode;
                isChanged = true;
            }

            if (SignatoryCode != _rhs.SignatoryCode)
            {
                SignatoryCode = _rhs.SignatoryCode;
                isChanged = true;
            }

            if (SignatoryName != _rhs.SignatoryName)
            {
                SignatoryName = _rhs.SignatoryName;
                isChanged = true;
            }

            if (ConventionGrouped != _rhs.ConventionGrouped)
            {
                ConventionGrouped = _rhs.ConventionGrouped;
                isChanged = true;
            }
            if (ConventionType != _rhs.ConventionType)
            {
                ConventionType = _rhs.ConventionType;
                isChanged = true;
            }
            if (ConventionDesignation != _rhs.ConventionDesignation)
            {
                ConventionDesignation = _rhs.ConventionDesignation;
                isChanged = true;
            }
            if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
            {
                SecondaryEndPoint = _rhs.SecondaryEndPoint;
                isChanged = true;
            }
            if (AgreementType != _rhs.AgreementType)
            {
                AgreementType = _rhs.AgreementType;
                isChanged = true;
            }
            if (AmcCode != _rhs.AmcCode)
            {
                AmcCode = _rhs.AmcCode;
                isChanged = true;
            }
            if (AmcDesignation != _rhs.AmcDesignation)
            {
                AmcDesignation = _rhs.AmcDesignation;
                isChanged = true;
            }
            if (PaperAttestationUse != _rhs.PaperAttestationUse)
            {
                PaperAttestationUse = _rhs.PaperAttestationUse;
                isChanged = true;
            }

            if (StsDeactivated != _rhs.StsDeactivated)
            {
                StsDeactivated = _rhs.StsDeactivated;
                isChanged = true;
            }
            if (StsSwitchCode != _rhs.StsSwitchCode)
            {
                StsSwitchCode = _rhs.StsSwitchCode;
                isChanged = true;
            }

            if (CancellationDreAllowed != _rhs.CancellationDreAllowed)
            {
                CancellationDreAllowed = _rhs.CancellationDreAllowed;
                isChanged = true;
            }
            if (CorrectionDreAllowed != _rhs.CorrectionDreAllowed)
            {
                CorrectionDreAllowed = _rhs.CorrectionDreAllowed;
                isChanged = true;
            }

            if (OperatorCode != _rhs.OperatorCode)
            {
                OperatorCode = _rhs.OperatorCode;
                isChanged = true;
            }
            if (RoutingCode != _rhs.RoutingCode)
            {
                RoutingCode = _rhs.RoutingCode;
                isChanged = true;
            }
            if (HostIdentifier != _rhs.HostIdentifier)
            {
                HostIdentifier = _rhs.HostIdentifier;
                isChanged = true;
            }
            if (DomaineName != _rhs.DomaineName)
            {
                DomaineName = _rhs.DomaineName;
                isChanged = true;
            }

            if (ChoiceConfirmationRequired != _rhs.ChoiceConfirmationRequired)
            {
                ChoiceConfirmationRequired = _rhs.ChoiceConfirmationRequired;
                isChanged = true;
            }
            if (CsvImported != _rhs.CsvImported)
            {
                CsvImported = _rhs.CsvImported;
                isChanged = true;
            }

            // Asking for navigation properties always reports a change, even though this entity
            // exposes no navigation collections or properties.
            if (_includeNavigationProperties)
            {
                isChanged = true;
            }

            return isChanged;
        }

        /// <summary>
        /// Three-way merge of the fields declared here, applied after the base merge. A field takes
        /// the edited value only when the edit changed it and the update left it as in the
        /// historical copy. In every other case the updated value wins.
        /// </summary>
        protected override void Merge(AmcConvention _historycalEntity, AmcConvention _updatedEntity, AmcConvention _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Worked case: historical "A", edited "B", updated "A" gives "B". Historical "A",
            // edited "B", updated "C" gives "C", because updated wins a conflict. Historical "A",
            // edited "A", updated "C" gives "C".
            if (_historycalEntity.CategoryCode != _editedEntity.CategoryCode)
                CategoryCode = (_historycalEntity.CategoryCode == _updatedEntity.CategoryCode) ? _editedEntity.CategoryCode : _updatedEntity.CategoryCode;
            else
                CategoryCode = _updatedEntity.CategoryCode;
            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
                SpecialityCode = (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode) ? _editedEntity.SpecialityCode : _updatedEntity.SpecialityCode;
            else
                SpecialityCode = _updatedEntity.SpecialityCode;

            if (_historycalEntity.SignatoryCode != _editedEntity.SignatoryCode)
                SignatoryCode = (_historycalEntity.SignatoryCode == _updatedEntity.SignatoryCode) ? _editedEntity.SignatoryCode : _updatedEntity.SignatoryCode;
            else
                SignatoryCode = _updatedEntity.SignatoryCode;
            if (_historycalEntity.SignatoryName != _editedEntity.SignatoryName)
                SignatoryName = (_historycalEntity.SignatoryName == _updatedEntity.SignatoryName) ? _editedEntity.SignatoryName : _updatedEntity.SignatoryName;
            else
                SignatoryName = _updatedEntity.SignatoryName;

            if (_historycalEntity.ConventionGrouped != _editedEntity.ConventionGrouped)
                ConventionGrouped = (_historycalEntity.ConventionGrouped == _updatedEntity.ConventionGrouped) ? _editedEntity.ConventionGrouped : _updatedEntity.ConventionGrouped;
            else
                ConventionGrouped = _updatedEntity.ConventionGrouped;
            if (_historycalEntity.ConventionType != _editedEntity.ConventionType)
                ConventionType = (_historycalEntity.ConventionType == _updatedEntity.ConventionType) ? _editedEntity.ConventionType : _updatedEntity.ConventionType;
            else
                ConventionType = _updatedEntity.ConventionType;
            if (_historycalEntity.ConventionDesignation != _editedEntity.ConventionDesignation)
                ConventionDesignation = (_historycalEntity.ConventionDesignation == _updatedEntity.ConventionDesignation) ? _editedEntity.ConventionDesignation : _updatedEntity.ConventionDesignation;
            else
                ConventionDesignation = _updatedEntity.ConventionDesignation;
            if (_historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint)
                SecondaryEndPoint = (_historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint) ? _editedEntity.SecondaryEndPoint : _updatedEntity.SecondaryEndPoint;
            else
                SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            if (_historycalEntity.AgreementType != _editedEntity.AgreementType)
                AgreementType = (_historycalEntity.AgreementType == _updatedEntity.AgreementType) ? _editedEntity.AgreementType : _updatedEntity.AgreementType;
            else
                AgreementType = _updatedEntity.AgreementType;
            if (_historycalEntity.AmcCode != _editedEntity.AmcCode)
                AmcCode = (_historycalEntity.AmcCode == _updatedEntity.AmcCode) ? _editedEntity.AmcCode : _updatedEntity.AmcCode;
            else
                AmcCode = _updatedEntity.AmcCode;
            if (_historycalEntity.AmcDesignation != _editedEntity.AmcDesignation)
                AmcDesignation = (_historycalEntity.AmcDesignation == _updatedEntity.AmcDesignation) ? _editedEntity.AmcDesignation : _updatedEntity.AmcDesignation;
            else
                AmcDesignation = _updatedEntity.AmcDesignation;
            if (_historycalEntity.PaperAttestationUse != _editedEntity.PaperAttestationUse)
                PaperAttestationUse = (_historycalEntity.PaperAttestationUse == _updatedEntity.PaperAttestationUse) ? _editedEntity.PaperAttestationUse : _updatedEntity.PaperAttestationUse;
            else
                PaperAttestationUse = _updatedEntity.PaperAttestationUse;

            if (_historycalEntity.StsDeactivated != _editedEntity.StsDeactivated)
                StsDeactivated = (_historycalEntity.StsDeactivated == _updatedEntity.StsDeactivated) ? _editedEntity.StsDeactivated : _updatedEntity.StsDeactivated;
            else
                StsDeactivated = _updatedEntity.StsDeactivated;
            if (_historycalEntity.StsSwitchCode != _editedEntity.StsSwitchCode)
                StsSwitchCode = (_historycalEntity.StsSwitchCode == _updatedEntity.StsSwitchCode) ? _editedEntity.StsSwitchCode : _updatedEntity.StsSwitchCode;
            else
                StsSwitchCode = _updatedEntity.StsSwitchCode;

            if (_historycalEntity.CancellationDreAllowed != _editedEntity.CancellationDreAllowed)
                CancellationDreAllowed = (_historycalEntity.CancellationDreAllowed == _updatedEntity.CancellationDreAllowed) ? _editedEntity.CancellationDreAllowed : _updatedEntity.CancellationDreAllowed;
            else
                CancellationDreAllowed = _updatedEntity.CancellationDreAllowed;
            if (_historycalEntity.CorrectionDreAllowed != _editedEntity.CorrectionDreAllowed)
                CorrectionDreAllowed = (_historycalEntity.CorrectionDreAllowed == _updatedEntity.CorrectionDreAllowed) ? _editedEntity.CorrectionDreAllowed : _updatedEntity.CorrectionDreAllowed;
            else
                CorrectionDreAllowed = _updatedEntity.CorrectionDreAllowed;

            if (_historycalEntity.OperatorCode != _editedEntity.OperatorCode)
                OperatorCode = (_historycalEntity.OperatorCode == _updatedEntity.OperatorCode) ? _editedEntity.OperatorCode : _updatedEntity.OperatorCode;
            else
                OperatorCode = _updatedEntity.OperatorCode;
            if (_historycalEntity.RoutingCode != _editedEntity.RoutingCode)
                RoutingCode = (_historycalEntity.RoutingCode == _updatedEntity.RoutingCode) ? _editedEntity.RoutingCode : _updatedEntity.RoutingCode;
            else
                RoutingCode = _updatedEntity.RoutingCode;
            if (_historycalEntity.HostIdentifier != _editedEntity.HostIdentifier)
                HostIdentifier = (_historycalEntity.HostIdentifier == _updatedEntity.HostIdentifier) ? _editedEntity.HostIdentifier : _updatedEntity.HostIdentifier;
            else
                HostIdentifier = _updatedEntity.HostIdentifier;
            if (_historycalEntity.DomaineName != _editedEntity.DomaineName)
                DomaineName = (_historycalEntity.DomaineName == _updatedEntity.DomaineName) ? _editedEntity.DomaineName : _updatedEntity.DomaineName;
            else
                DomaineName = _updatedEntity.DomaineName;

            if (_historycalEntity.ChoiceConfirmationRequired != _editedEntity.ChoiceConfirmationRequired)
                ChoiceConfirmationRequired = (_historycalEntity.ChoiceConfirmationRequired == _updatedEntity.ChoiceConfirmationRequired) ? _editedEntity.ChoiceConfirmationRequired : _updatedEntity.ChoiceConfirmationRequired;
            else
                ChoiceConfirmationRequired = _updatedEntity.ChoiceConfirmationRequired;
            if (_historycalEntity.CsvImported != _editedEntity.CsvImported)
                CsvImported = (_historycalEntity.CsvImported == _updatedEntity.CsvImported) ? _editedEntity.CsvImported : _updatedEntity.CsvImported;
            else
                CsvImported = _updatedEntity.CsvImported;
        }

        /// <summary>
        /// Returns false at the first field that differs, in the same order as InitWith. The
        /// identity, timestamp, user and date fields are checked only when
        /// _includeMedicalProperties is true.
        /// </summary>
        public override bool IsSame(AmcConvention _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (AmcConventionId != _rhs.AmcConventionId)
                    return false;
                // Differs when exactly one side is null, or when both arrays exist with different
                // bytes. Two null arrays count as the same.
                bool timeStampDiffers = false;
                if ((AmcConventionTs == null && _rhs.AmcConventionTs != null) || (AmcConventionTs != null && _rhs.AmcConventionTs == null))
                    timeStampDiffers = true;
                if (AmcConventionTs != null && _rhs.AmcConventionTs != null && AmcConventionTs.SequenceEqual(_rhs.AmcConventionTs) == false)
                    timeStampDiffers = true;
                if (timeStampDiffers)
                    return false;
                // Unlike InitWith, an empty Guid on _rhs is not ignored here. After InitWith has
                // skipped an empty user stamp, this comparison can still report a difference.
                if (AmcConventionUs != _rhs.AmcConventionUs)
                    return false;

                // Same millisecond trimming as InitWith but without re-creating the values as
                // Local. Kind plays no part in DateTime equality, so the result is the same.
                if (AmcConventionDt.AddMilliseconds(-AmcConventionDt.Millisecond) != _rhs.AmcConventionDt.AddMilliseconds(-_rhs.AmcConventionDt.Millisecond))
                    return false;
            }

            if (CategoryCode != _rhs.CategoryCode)
                return false;
            if (SpecialityCode != _rhs.SpecialityCode)
                return false;
            if (SignatoryCode != _rhs.SignatoryCode)
                return false;
            if (SignatoryName != _rhs.SignatoryName)
                return false;
            if (ConventionGrouped != _rhs.ConventionGrouped)
                return false;
            if (ConventionType != _rhs.ConventionType)
                return false;
            if (ConventionDesignation != _rhs.ConventionDesignation)
                return false;
            if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
                return false;
            if (AgreementType != _rhs.AgreementType)
                return false;
            if (AmcCode != _rhs.AmcCode)
                return false;
            if (AmcDesignation != _rhs.AmcDesignation)
                return false;
            if (PaperAttestationUse != _rhs.PaperAttestationUse)
                return false;

            if (StsDeactivated != _rhs.StsDeactivated)
                return false;
            if (StsSwitchCode != _rhs.StsSwitchCode)
                return false;

            if (CancellationDreAllowed != _rhs.CancellationDreAllowed)
                return false;
            if (CorrectionDreAllowed != _rhs.CorrectionDreAllowed)
                return false;

            if (OperatorCode != _rhs.OperatorCode)
                return false;
            if (RoutingCode != _rhs.RoutingCode)
                return false;
            if (HostIdentifier != _rhs.HostIdentifier)
                return false;
            if (DomaineName != _rhs.DomaineName)
                return false;

            if (ChoiceConfirmationRequired != _rhs.ChoiceConfirmationRequired)
                return false;
            if (CsvImported != _rhs.CsvImported)
                return false;

            return true;
        }

        #endregion // INIT

        #region NAVIGATION

        /// <summary>
        /// No child collections exist, so base-class code that walks navigation collections finds
        /// nothing here.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[0];
            }
        }

        /// <summary>
        /// Empty as well. The entity has no navigation properties of its own.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new NavigationProperty[0]; } }

        /// <summary>
        /// Base-class code reads and writes the identity through Id, which is backed by
        /// AmcConventionId. SQLite.Ignore stops it from being mapped as a second column.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return AmcConventionId; }
            set { AmcConventionId = value; }
        }

        /// <summary>
        /// Backed by AmcConventionTs. Writing either name changes the same array reference.
        /// </summary>
        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return AmcConventionTs; }
            set { AmcConventionTs = value; }
        }

        /// <summary>
        /// Backed by AmcConventionDt, so the millisecond-trimmed comparisons above apply to this
        /// stamp.
        /// </summary>
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return AmcConventionDt; }
            set { AmcConventionDt = value; }
        }

        /// <summary>
        /// Backed by AmcConventionUs. InitWith does not let an empty Guid overwrite it.
        /// </summary>
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return AmcConventionUs; }
            set { AmcConventionUs = value; }
        }

        /// <summary>
        /// Fixed type tag that identifies this entity kind to shared code working through the base
        /// class.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.AmcConvention; } }

        /// <summary>
        /// Always false for this entity.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData { get { return false; } }

        #endregion // NAVIGATION

        #region ACCESSORIES

        /// <summary>
        /// Expression form, so a LINQ provider can turn the test into a query filter; the string
        /// overload below is the in-memory version.
        /// </summary>
        public static Expression<Func<AmcConvention, bool>> IsSingleManagementConventionType()
        {
            return ac => ac.ConventionType == SingleManagementConventionType;
        }

        /// <summary>
        /// Plain ordinal comparison with the constant. Null and "" both return false.
        /// </summary>
        public static bool IsSingleManagementConventionType(string _conventionType)
        {
            return _conventionType == SingleManagementConventionType;
        }

        /// <summary>
        /// The exact negation of the single-management test, so null or empty ConventionType values
        /// match here.
        /// </summary>
        public static Expression<Func<AmcConvention, bool>> IsSeparateManagementConventionType()
        {
            return ac => ac.ConventionType != SingleManagementConventionType;
        }

        /// <summary>
        /// Returns true for null or empty input, because neither equals the constant.
        /// </summary>
        public static bool IsSeparateManagementConventionType(string _conventionType)
        {
            return _conventionType != SingleManagementConventionType;
        }

        /// <summary>
        /// Builds the key by concatenating the category and speciality codes (through PadLeft0 with
        /// widths 1 and 2) and the five text fields padded in turn, then upper-casing the result.
        /// Null text fields are treated as "". Example: SignatoryCode "12345" becomes "0000012345",
        /// ConventionType "RO" stays "RO", and AmcCode "abc" becomes "0000000abc" and then
        /// "0000000ABC" after ToUpper.
        /// </summary>
        public override string GetCompositeKey()
        {
            // PadLeft and PadRight never truncate, so a value longer than its width makes the key
            // longer and shifts every later segment. ToUpper follows the current culture.
            return (((int)CategoryCode).PadLeft0(1, true)
                    + ((int)SpecialityCode).PadLeft0(2, true)
                    + (SignatoryCode ?? "").PadLeft(10, '0')
                    + (ConventionType ?? "").PadRight(2)
                    + (SecondaryEndPoint ?? "").PadRight(AmcHelper.SecondaryEndPointLength)
                    + (AmcCode ?? "").PadLeft(10, '0')
                    + (AgreementType ?? "").PadRight(1)
                    ).ToUpper();
        }

        #endregion ACCESSORIES
    }

}
